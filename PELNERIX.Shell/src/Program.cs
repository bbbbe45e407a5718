using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PELNERIX.Common;
using PELNERIX.Common.Helpers;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;

namespace PELNERIX.Shell
{
    internal class Program : FormShellApplication<WorkItem, frmShell>
    {
        private frmSplash _splash;

        protected override void BeforeShellCreated()
        {
            try
            {
                // An empty stored key skips authentication, leaving IsAuthenticated as it was so
                // the licence prompt below is shown.
                if (!string.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey))
                {
                    ConnectivityAndAuthentication.Authenticate(ConnectivityAndAuthentication.LicenseKey);
                }
                //Check if the application is authenticated
                if (!ConnectivityAndAuthentication.IsAuthenticated)
                {
                    //If not authenticated then prompt for license key
                    var dlg = new frmGetLicenseKey();
                    // Any exception from authentication or the dialog is swallowed; startup
                    // continues and the trial check below decides what loads.
                    dlg.ShowDialog();
                    dlg.Dispose();
                }
            }
            catch (Exception)
            {
            }
            //We will only show the splash screen if the application is either authenticated or it's still in trial mode
            if (ConnectivityAndAuthentication.IsAuthenticated || ConnectivityAndAuthentication.TrialDaysRemaining > 0)
            {

                //Create the splash screen
                _splash = new frmSplash();
                //Create a thread to show it so that the main thread can continue to load 
                //in the background
                var showSplashThread = new Thread(ShowSplash);
                //Start the thread 
                showSplashThread.Start();
                //Interim Tasks complete. Control in AfterShellCreated()
            }
            base.BeforeShellCreated();
        }

        [STAThread]
        private static void Main(string[] args)
        {
            //Check command line for uninstall
            foreach (string s in args)
            {
                // Only arguments of the form "/u=<id>" trigger uninstall; "/u" alone or other keys
                // fall through to normal startup. With "/u=X=Y", only "X" is passed as the product
                // id.
                if (s.Contains("="))
                {
                    if (s.Split('=')[0].Equals("/u"))
                    {
                        string id = s.Split('=')[1];
                        string sysFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
                        // Runs msiexec from the system folder with "/x <id>", then returns without
                        // creating the shell, so the running program never holds the install open.
                        var runMsi = new ProcessStartInfo(sysFolder + @"\msiexec.exe", "/x " + id);
                        Process.Start(runMsi);
                        Application.Exit();
                        return;
                    }
                }
            }
            // Must be set before Run creates any window for visual styles to apply to the shell.
            Application.VisualStyleState = VisualStyleState.ClientAndNonClientAreasEnabled;
            var program = new Program();
            program.Run();
        }

        /// <summary>
        /// This function shows the splash screen. To be called from a separate thread
        /// </summary>
        private void ShowSplash()
        {
            _splash.StartPosition = FormStartPosition.CenterScreen;
            // ShowDialog runs a message loop on this worker thread, so the splash lives on its own
            // thread and stays responsive while the shell loads; it stays open until CloseSplash
            // is called.
            _splash.ShowDialog();
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();
            // register window tool bars, menu bars, status bar, and window menus.
            RootWorkItem.UIExtensionSites.RegisterSite("ShellMenuStrip", Shell.menuStrip1);
            RootWorkItem.UIExtensionSites.RegisterSite("ShellToolStrip", Shell.toolStrip1);
            RootWorkItem.UIExtensionSites.RegisterSite("ShellStatus", Shell.statusStrip1);

            RootWorkItem.UIExtensionSites.RegisterSite("fileToolStripMenuItem", Shell.fileToolStripMenuItem.DropDownItems);
            RootWorkItem.UIExtensionSites.RegisterSite("actionToolStripMenuItem", Shell.actionToolStripMenuItem.DropDownItems);
            RootWorkItem.UIExtensionSites.RegisterSite("helpToolStripMenuItem", Shell.helpToolStripMenuItem.DropDownItems);
            RootWorkItem.UIExtensionSites.RegisterSite("viewToolStripMenuItem", Shell.viewToolStripMenuItem.DropDownItems);
            //Check if the splashscreen was successfully created
            if (_splash != null)
            {
                _splash.ShowDisplayText("Base Components Loaded. Initialising main application window.");
                // Adding the splash to the root work item lets modules look it up as "Splash"
                // while they load.
                RootWorkItem.Items.Add(_splash, "Splash");
            }
        }

        protected override void Start()
        {
            if (_splash != null)
            {
                // The splash is closed before modules load, including when loading is refused
                // below, so it never outlives startup.
                _splash.CloseSplash();
            }
            //Load modules only if we are authenticated or if we are still in trial
            if (!ConnectivityAndAuthentication.IsAuthenticated && ConnectivityAndAuthentication.TrialDaysRemaining < 1)
            {
                // With no licence and no trial days left, base.Start is skipped and no modules
                // load.
                return;
            }
            base.Start();
        }

        public override void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (_splash != null)
            {
                // Closes the splash first so it does not stay on screen after a crash.
                _splash.CloseSplash();
            }
            base.OnUnhandledException(sender, e);
        }
    }
}
