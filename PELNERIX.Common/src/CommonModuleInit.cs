/*
 * Runs the common module's startup checks and setup. Load returns at once, without calling the
 * base Load, when the trial has run out without authentication or when the user is authenticated
 * but has no license key. Otherwise it updates the splash screen at each step, loads the eBay API
 * keys and builds the shared API context, applies the connection limit and proxy settings, and
 * then tests internet access. The splash form must already be registered in the root work item
 * under the id "Splash".
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using System.Net;
using eBay.Service.Call;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;

namespace PELNERIX.Common
{
    public class CommonModuleInit : ModuleInit
    {
        #region Attributes

        /// <summary>
        /// Root work item that ObjectBuilder injects through the Dependency attribute. Load reads
        /// the splash form from it.
        /// </summary>
        private WorkItem _rootWorkItem;

        #endregion

        #region Properties

        [Dependency]
        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        #endregion

        #region Methods

        public override void Load()
        {
            // Stop loading when the trial has run out without authentication,
            // or when authenticated without a license key.
            if ((ConnectivityAndAuthentication.TrialDaysRemaining < 1 &&
                   !ConnectivityAndAuthentication.IsAuthenticated) ||
                (ConnectivityAndAuthentication.IsAuthenticated &&
                   string.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey)))
            {
                return;
            }

            // The base Load runs only after the license checks have passed.
            base.Load();

            frmSplash splash = RootWorkItem.Items.Get<frmSplash>("Splash");

            splash.ShowDisplayText("Setting environment variables. Please wait...");

            // Runs before any network setting is changed, so a missing or unreadable keys file is
            // reported fatally before the connectivity test.
            LoadApiContext();

            // The limit is written only when it differs from the configured value.
            if (ServicePointManager.DefaultConnectionLimit != Settings.Default.ConnectionLimit)
            {
                ServicePointManager.DefaultConnectionLimit = Settings.Default.ConnectionLimit;
            }

            ProxyServer.ApplyProxyServerSettings();
            
            // Pauses for 500 milliseconds before the next splash message replaces the current one.
            System.Threading.Thread.Sleep(500);

            splash.ShowDisplayText("Testing Internet Connection. Please wait...");

            if (!ConnectivityAndAuthentication.HasInternetAccess())
            {
                splash.ShowDisplayText("Internet Connectivity Test Failed.");
                // Top-level is switched off on the splash while the fatal error is reported and
                // switched back on once the report returns. Load then ends normally.
                splash.ChangeTopLevel(false);
                ErrorHandler.OnError(new Exception("Unable to access the internet. This application required internet access to function correctly."), ErrorLevel.Fatal);
                splash.ChangeTopLevel(true);
            }
        }

        /// <summary>
        /// Reads the keys from eBayKeys.xml in the startup folder into EbayApiContext, then reads
        /// Context, which builds the context on first use. For example, if the file is missing,
        /// LoadKeys reports a fatal error and returns null, so the Context getter throws and the
        /// catch below reports a second fatal error.
        /// </summary>
        private void LoadApiContext()
        {
            try
            {
                FileIO io = new FileIO();

                //Load our api keys and get the api context
                EbayApiContext.Keys = io.LoadKeys(Application.StartupPath + "\\eBayKeys.xml");
                // Reading Context builds and caches the context. If no keys are loaded it throws
                // instead, and the catch below handles that.
                if (EbayApiContext.Context == null)
                {
                    ErrorHandler.OnError(new Exception("Unable to create eBay API context"), ErrorLevel.Fatal);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'CommonModuleInit.LoadApiContext' has failed.", ex), ErrorLevel.Fatal);
            }


        }

        #endregion    
    }
}
