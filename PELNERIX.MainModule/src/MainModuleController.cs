/*
 * Handles application-wide commands and event-broker topics for the main module. On SaveState it
 * writes searches, watched auctions, categories and usage statistics to .bin files in the startup
 * folder, then records the session end time in settings. It starts and stops the background
 * services, routes column-selector requests to named commands, publishes the help URL and offers a
 * new-version download. Every handler reads services and state through the root work item given to
 * the constructor, so those entries must already exist when a topic fires; MainModuleInit
 * registers them before it creates this controller.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.EventBroker;
using EventBroker = Microsoft.Practices.CompositeUI.EventBroker;
using Commands = Microsoft.Practices.CompositeUI.Commands;
using PELNERIX.Common;
using System.Windows.Forms;
using System.Net.Mail;
using PELNERIX.Common.Services;
using Microsoft.Practices.CompositeUI.Utility;
using System.Collections.Generic;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Helpers;
using System.Diagnostics;

namespace PELNERIX.MainModule
{
    public class MainModuleController : Controller
    {
        #region Fields (3) 

        private WorkItem _rootWorkItem;
        private FileIO _fileIO;
        /// <summary>
        /// Raising this through the event broker hands the URL to whichever subscribers listen on
        /// the topic; the controller does not open the URL itself.
        /// </summary>
        [EventBroker.EventPublication("topic://PELNERIX/URLSelected")]
        public event EventHandler<DataEventArgs<string>> URLSelected;

        #endregion Fields 

        #region Properties (2) 

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        /// <summary>
        /// ObjectBuilder fills this from the FileIO registered in the root work item's services
        /// when the controller is built, which MainModuleInit does before
        /// AddNew&lt;MainModuleController&gt;.
        /// </summary>
        [ServiceDependency]
        public FileIO FileIO
        {
            get { return _fileIO; }
            set { _fileIO = value; }
        }

        #endregion Properties 

        #region Methods (7) 


		// Public Methods (6) 

        [Commands.CommandHandler("OpenHelpPage")]
        public void OnOpenHelpPage(object sender, EventArgs e)
        {
            // With no subscribers the delegate is null, and the help command then does nothing.
            if (URLSelected != null)
                URLSelected(this, new DataEventArgs<string>(Common.Settings.Default.HelpPage_URL));
        }

        [EventBroker.EventSubscription("topic://PELNERIX/SaveState")]
        public void OnSaveState(object sender, EventArgs e)
        {
            // The file names match the ones MainModuleInit loads from, so one session's save is
            // the next session's load; the cast requires State["Searches"] to hold a List<Search>.
            FileIO.SaveSearches(Application.StartupPath + @"\Searches.bin",
                                (List<Search>)RootWorkItem.State["Searches"]);

            FileIO.SaveWatches(Application.StartupPath + @"\WatchedItems.bin",
                               RootWorkItem.Services.Get<WatchedAuctionsService>().WatchedAuctions);

            FileIO.SaveCategories(Application.StartupPath + @"\Categories.bin",
                                  RootWorkItem.Services.Get<CategoryService>().GetCategoryList());

            FileIO.SaveUsageStats(Application.StartupPath + @"\UsageStatistics.bin", 
                (UsageStatsCollection)RootWorkItem.State["UsageStatistics"]);

            // The end time is stored as DateTime ticks after all four files are written, and Save
            // persists it with the other settings.
            Common.Settings.Default.Last_Session_End_Ticks = DateTime.Now.Ticks;
            Common.Settings.Default.Save();
        }

        [EventBroker.EventSubscription("topic://PELNERIX/ColumnSelectorRequested")]
        public void OnColumnSelectorRequested(object sender,
            DataEventArgs<Enums.ListViewTypes> e)
        {
            // Only the two list view types shown map to a command; any other value falls through
            // and executes nothing.
            switch (e.Data)
            {
                case Enums.ListViewTypes.SearchResults :
                    RootWorkItem.Commands["SelectSearchListColumns"].Execute();
                    break;
                case Enums.ListViewTypes.WatchList :
                    RootWorkItem.Commands["SelectWatchListColumns"].Execute();
                    break;
            }            
        }

        [EventBroker.EventSubscription("topic://PELNERIX/StopServices")]
        public void OnStopServices(object sender, EventArgs e)
        {
            // Stops the scheduler and both web queue services; OnStartServices starts only the
            // Scheduler.
            RootWorkItem.Services.Get<Scheduler>().Stop();
            RootWorkItem.Services.Get<WebQueueService>().Stop();
            RootWorkItem.Services.Get<EbayWebQueueService>().Stop();
        }

        [EventBroker.EventSubscription("topic://PELNERIX/StartServices")]
        public void OnStartServices(object sender, EventArgs e)
        {
            RootWorkItem.Services.Get<Scheduler>().Start();

            // The Ticker child work item runs, and the welcome alert is raised, only when the
            // setting is on and a work item named "Ticker" is present.
            if (Common.Settings.Default.Ticker_Enabled)
            {
                WorkItem tickerWorkItem = RootWorkItem.WorkItems["Ticker"];

                if (tickerWorkItem != null)
                {
                    tickerWorkItem.Run();
                    RootWorkItem.Services.Get<AlerterService>().RaiseAlert(
                        new Alert(Enums.AlertTypes.NotificationAlert, "PELNERIX - Ready", "Welcome to the PELNERIX - Auction Watcher", null));
                }
            }
        }

        /// <summary>
        /// UserInterface makes the broker deliver this on the UI thread, which MessageBox.Show
        /// needs when the topic is raised from a background thread.
        /// </summary>
        [EventBroker.EventSubscription("topic://PELNERIX/NewVersionAvailable",
            ThreadOption.UserInterface)]
        public void OnNewVersionAvailable(object sender, EventArgs e)
        {
            try
            {
                DialogResult dlgResult = MessageBox.Show(
                 "A new version of this application is available for download." +
                 "\n\nWould you like to download the latest version now?",
                 "New Version Available", MessageBoxButtons.OKCancel,
                 MessageBoxIcon.Question);


                if (dlgResult == DialogResult.OK)
                {
                    // Starting a process with a URL hands it to the shell's default handler; any
                    // exception from the dialog or the launch is caught and ignored, so the user
                    // sees nothing.
                    Process.Start(new ProcessStartInfo(Common.Settings.Default.Download_URL));
                    return;
                }
            }
            catch (Exception) { }
        }


		// Constructors (1) 

        [InjectionConstructor]
        public MainModuleController(WorkItem rootWorkItem)
        {
            // Every handler resolves services and state through this work item.
            RootWorkItem = rootWorkItem;
        }


        #endregion Methods 
    }
}
