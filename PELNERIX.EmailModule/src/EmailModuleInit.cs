/*
 * Loads the email module. Load returns without registering anything unless the licence check
 * passes. It then shows progress on the splash screen if one is registered, creates the
 * controller, and adds a toolbar button and a View menu item that both invoke ShowEmailView. The
 * controller must be added before the toolbar button is built, because the button is handed to it
 * at the end.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls;

namespace PELNERIX.EmailModule
{
    /// <summary>
    /// Registers the email controller, its toolbar button and View menu entry, but only when the
    /// user may use the module.
    /// </summary>
    public class EmailModuleInit : ModuleInit
    {
        #region private and public fields

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }
        private WorkItem _rootWorkItem = null;

        #endregion

        #region constructor

        [InjectionConstructor]
        public EmailModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        #endregion

        #region public methods

        public override void Load()
        {
            // The module is skipped for an unauthenticated user with no trial days left and for an
            // authenticated user without a licence key. An unauthenticated user still within the
            // trial gets the module.
            if ((!ConnectivityAndAuthentication.IsAuthenticated && ConnectivityAndAuthentication.TrialDaysRemaining < 1) || (ConnectivityAndAuthentication.IsAuthenticated && String.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey)))
                return;

            frmSplash mySplashScreen = RootWorkItem.Items.Get<frmSplash>("Splash");
            if (mySplashScreen != null)
                mySplashScreen.ShowDisplayText("Loading Email Module. Please Wait...");

            base.Load();

            // Adding through Items lets the container build the controller, injecting the root
            // work item and wiring its command handlers and event subscriptions.
            RootWorkItem.Items.AddNew<EmailModuleController>("EmailController");

            AddToolBarButtons();
            AddMainMenuItems();
        }

        #endregion

        #region private-local methods

        private void AddToolBarButtons()
        {
            ToolStripButton toolBarButton = new ToolStripButton("Email");
            toolBarButton.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Email16x16.bmp");
            toolBarButton.ToolTipText = "View the email notifications control panel.";
            RootWorkItem.Commands["ShowEmailView"].AddInvoker(toolBarButton, "Click");
            RootWorkItem.UIExtensionSites["ShellToolStrip"].Add<ToolStripButton>(toolBarButton);
            // Besides invoking the command, each click also goes to the common controls
            // controller, which must already be registered under that key.
            toolBarButton.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            // Hands the button to the controller, which sets it checked when the email view is
            // shown.
            RootWorkItem.Items.Get<EmailModuleController>("EmailController").MyToolStripButton = toolBarButton;
        }

        private void AddMainMenuItems()
        {
            // The menu item gets the same image, the same extra click handler and the same command
            // as the toolbar button, so both open the same view.
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("Email Notifications");
            toolStripMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Email16x16.bmp");
            RootWorkItem.UIExtensionSites["viewToolStripMenuItem"].Add<ToolStripMenuItem>(toolStripMenuItem);
            toolStripMenuItem.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            RootWorkItem.Commands["ShowEmailView"].AddInvoker(toolStripMenuItem, "Click");
        }

        #endregion
    }
}
