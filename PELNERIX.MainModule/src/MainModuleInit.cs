/*
 * Loads the main module at startup. A licence and trial check runs first; if it fails, Load
 * returns and no services, state or menus are set up. Otherwise it registers the shared services
 * in the root work item, fills state from .bin files in the startup folder, gives the scheduler
 * the search list, adds MainModuleController and the menu items, and posts a Ready status. The
 * order matters: services must be registered before state is loaded through FileIO and before the
 * controller, whose FileIO dependency is injected from them. A splash form registered as "Splash"
 * shows progress text along the way.
 */
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common;
using PELNERIX.Common.Services;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using Microsoft.Practices.CompositeUI.Collections;
using System.Threading;
using System.Net.Sockets;

namespace PELNERIX.MainModule
{
    public class MainModuleInit : ModuleInit
    {
        #region Fields (1) 

        private WorkItem _rootWorkItem;

        #endregion Fields 

        #region Properties (1) 

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        #endregion Properties 

        #region Methods (1) 


		// Public Methods (1) 

        public override void Load()
        {
            // Example: TrialDaysRemaining 0 with IsAuthenticated false hits the first clause and
            // returns; an authenticated user with an empty LicenseKey hits the second; 5 trial
            // days while unauthenticated passes and the module loads.
            if ((ConnectivityAndAuthentication.TrialDaysRemaining < 1 &&
                !ConnectivityAndAuthentication.IsAuthenticated) ||
                (ConnectivityAndAuthentication.IsAuthenticated &&
                string.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey)))
                return;

            base.Load();

            // The splash form must already be in Items under "Splash" before Load runs.
            frmSplash _splash = RootWorkItem.Items.Get<frmSplash>("Splash");
            _splash.ShowDisplayText("Loading Services. Please Wait...");

            // This one instance goes to EbayWebQueueService and is later appended to the loaded
            // statistics collection, so this session's counts are kept in what OnSaveState writes.
            UsageStats _usageStats = new UsageStats();

            //Add Remaining Services
            RootWorkItem.Services.Add<FileIO>(new FileIO());
            // AlerterService keeps the root work item, and ErrorHandler gets it through a static
            // property further down.
            RootWorkItem.Services.Add<AlerterService>(new AlerterService(RootWorkItem));
            RootWorkItem.Services.Add<WebQueueService>(new
                    WebQueueService(Common.Settings.Default.ConnectionLimit));
            RootWorkItem.Services.Add<EbayWebQueueService>(new EbayWebQueueService(
                Common.Settings.Default.EbayApiConnectionLimit, _usageStats));

            RootWorkItem.Services.Add<CategoryService>(new CategoryService());
            RootWorkItem.Services.Add<ImageService>(new ImageService());
            RootWorkItem.Services.Add<WatchedAuctionsService>(new WatchedAuctionsService());
            RootWorkItem.Services.Add<Scheduler>(new Scheduler());
            ErrorHandler.RootWorkItem = RootWorkItem;

            _splash.ShowDisplayText("Loading State Data. Please Wait...");
            //Get Searches from savefile or create NEW
            RootWorkItem.State["Searches"] = 
                RootWorkItem.Services.Get<FileIO>().LoadSearches(Application.StartupPath +
                "\\Searches.bin") ?? new List<Search>();

            //Load Watches onto WatchList
            RootWorkItem.Services.Get<WatchedAuctionsService>().AddAuctionsToWatch(
                RootWorkItem.Services.Get<FileIO>().LoadWatches(Application.StartupPath + 
                "\\WatchedItems.bin").ToArray());

            RootWorkItem.Services.Get<CategoryService>().ImportCategoryList(
                RootWorkItem.Services.Get<FileIO>().LoadCategories(Application.StartupPath + 
                "\\Categories.bin"));

            // OnSaveState casts this state entry back to UsageStatsCollection and saves it to the
            // same file.
            RootWorkItem.State["UsageStatistics"] =
                RootWorkItem.Services.Get<FileIO>().LoadUsageStats(Application.StartupPath +
                "\\UsageStatistics.bin");

            ((UsageStatsCollection)RootWorkItem.State["UsageStatistics"]).Add(_usageStats);

            _splash.ShowDisplayText("Setting Up Scheduler Service. Please Wait...");

            //start scheduler: passing in the list reference handles the scheduling
            //independency of the list
            RootWorkItem.Services.Get<Scheduler>().Searches =
                (List<Search>)RootWorkItem.State["Searches"];

            //Add Main Module Controller to Work Item
            RootWorkItem.Items.AddNew<MainModuleController>("MainController");

            // The menu commands are wired last, after everything they rely on exists;
            // "OpenHelpPage" is handled by the controller's OnOpenHelpPage.
            AddMenuItems();

            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Ready");
        }

        #endregion Methods 
        #region Methods (2) 

        // Private Methods (2) 

        private void AddMenuItems()
        {
            // One variable is reused for four items: Exit under the file menu and three under the
            // help menu, each raising its named command on Click.
            ToolStripMenuItem SiteItem = null;

            SiteItem = new ToolStripMenuItem("Exit");
            RootWorkItem.UIExtensionSites["fileToolStripMenuItem"].Add(SiteItem);
            RootWorkItem.Commands["Exit"].AddInvoker(SiteItem, "Click");

            SiteItem = new ToolStripMenuItem("About");
            RootWorkItem.UIExtensionSites["helpToolStripMenuItem"].Add(SiteItem);
            RootWorkItem.Commands["ShowAboutForm"].AddInvoker(SiteItem, "Click");

            SiteItem = new ToolStripMenuItem("Validate License Key");
            RootWorkItem.UIExtensionSites["helpToolStripMenuItem"].Add(SiteItem);
            RootWorkItem.Commands["ShowValidationForm"].AddInvoker(SiteItem, "Click");

            SiteItem = new ToolStripMenuItem("Browse Help");
            RootWorkItem.UIExtensionSites["helpToolStripMenuItem"].Add(SiteItem);
            RootWorkItem.Commands["OpenHelpPage"].AddInvoker(SiteItem, "Click");
        }

        private void CloseSplash()
        {
            Thread.Sleep(2000);
            frmSplash _splash = RootWorkItem.Items.Get<frmSplash>("Splash");

            if (_splash != null)
                _splash.CloseSplash();
        }

        #endregion Methods 


		/// <summary>
		/// The root work item is injected as a service dependency and stored for Load and
		/// AddMenuItems.
		/// </summary>
		[InjectionConstructor]
		public MainModuleInit([ServiceDependency]WorkItem rootWorkItem)
        {
			RootWorkItem = rootWorkItem;
        }
    }
}
