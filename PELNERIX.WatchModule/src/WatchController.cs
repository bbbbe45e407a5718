/*
 * Handles the watch module's commands and the watch-list-selected event against the root WorkItem.
 * Each view command looks up its child WorkItem by a fixed string key, creates it only on first
 * use, and runs it in the named left or right workspace, so later commands reuse the same
 * instance. Watch data goes through the injected watched-auctions service: clear removes what it
 * returns for a null group, and refresh puts each watched auction on the web queue service.
 * MyToolStripButton must be assigned before the selection and show handlers run, because both set
 * it checked without a null check.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using PELNERIX.Common.Constants;
using PELNERIX.CommonControls;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls.WorkItems;
using PELNERIX.WatchModule.WorkItems;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
#endregion

namespace PELNERIX.WatchModule
{
    public class WatchController  : Controller
    {
        /// <summary>
        /// Toolbar button this controller marks checked when watch views are shown or a watch list
        /// is selected; it is assigned from outside through MyToolStripButton.
        /// </summary>
        private ToolStripButton _myToolStripButton;

        /// <summary>
        /// ObjectBuilder builds the controller through this constructor with the root WorkItem as a
        /// service; the three service properties below are filled after construction through their
        /// ServiceDependency attributes.
        /// </summary>
        [InjectionConstructor]
        public WatchController([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        #region Data Members

        private WorkItem _rootWorkItem;

        private WatchedAuctionsService _watchService;
        private AlerterService _alerterService;
        private EbayWebQueueService _ebayWebQueueService;

        #endregion


        #region Data Members & Properties
        internal ToolStripButton MyToolStripButton
        {
            get { return _myToolStripButton; }
            set { _myToolStripButton = value; }
        }

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }
        [ServiceDependency]
        public WatchedAuctionsService WatchService
        {
            get { return _watchService; }
            set { _watchService = value; }
        }

        [ServiceDependency]
        public AlerterService AlerterService
        {
            get { return _alerterService; }
            set { _alerterService = value; }
        }

        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return _ebayWebQueueService; }
            set { _ebayWebQueueService = value; }
        }
        #endregion


        #region Event Handlers
        [EventSubscription("topic://PELNERIX/WatchListSelected")]
        public void OnWatchListSelected(object sender, DataEventArgs<string> e)
        {
            // Looks up the shared controller by its string key; when it is absent the forwarding
            // is skipped, but the button is still checked.
            CommonControlsController commonControlsController = RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController");
            if (commonControlsController != null)
            {
                // Tell WorkItem to exectute ToolBarButtonClick method
                commonControlsController.OnToolBarButtonClick(sender, e);
            }
            // Actiave Button
            MyToolStripButton.Checked = true;
        }

        [CommandHandler("SelectWatchListColumns")]
        public void OnSelectWatchListColumns(object sender, EventArgs e)
        {
            // Start The ColumnSelectorWorkItem

            ColumnSelectorWorkItem w = RootWorkItem.WorkItems.Get<ColumnSelectorWorkItem>("ColumnSelector") ?? RootWorkItem.WorkItems.AddNew<ColumnSelectorWorkItem>("ColumnSelector");
            w.Run(RootWorkItem.Workspaces["RightWorkSpace"], PELNERIX.Common.Constants.Enums.ListViewTypes.WatchList);

            // Fetches the alerter from the root WorkItem's services rather than through the
            // injected AlerterService property.
            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Watched Auction List View Column Selector - (Actived)");
        }

        [CommandHandler("ShowWatchViews")]
        public void OnShowWatchViews(object sender, EventArgs e)
        {
            // Start The WatchListWorkItem
            WatchNavigatorWorkItem wni = RootWorkItem.WorkItems.Get<WatchNavigatorWorkItem>("WatchNavigation") ?? RootWorkItem.WorkItems.AddNew<WatchNavigatorWorkItem>("WatchNavigation");
            // Both WorkItems are obtained before either runs; the navigator fills the left
            // workspace and the list fills the right one.
            WatchListWorkItem w = RootWorkItem.WorkItems.Get<WatchListWorkItem>("WatchList") ?? RootWorkItem.WorkItems.AddNew<WatchListWorkItem>("WatchList");
          
            wni.Run(RootWorkItem.Workspaces["LeftWorkSpace"]);
            w.Run(RootWorkItem.Workspaces["RightWorkSpace"]);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Watched Auction Views - (Actived)");
            // Actiave Button
            MyToolStripButton.Checked = true;
        }

        [CommandHandler("ClearAllWatchedItems")]
        public void OnClearAllWatchedItems(object sender, EventArgs e)
        {
            // Only a Cancel result returns early; OK goes on to remove every watched auction.
            if(MessageBox.Show("Are you sure you wish to clear all your watched auctions?", "Confirm Clear All Watched Auctions", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)== DialogResult.Cancel)
            {
                return;
            }
            // Passes a null group to GetAuctionsByGroup and removes the returned auctions as one
            // array; the status alert follows whether or not any auctions were removed.
            WatchService.RemoveAuctionsFromWatch(WatchService.GetAuctionsByGroup(null).ToArray());
            AlerterService.StatusAlert("All Watched Items - (Removed)");
        }

        [CommandHandler("RefreshAllWatchedItems")]
        public void OnRefreshAllWatchedItems(object sender, EventArgs e)
        {
            // Queues each watched auction in turn; an empty watch list queues nothing, and unlike
            // clear this handler shows no status alert.
            foreach (PELNERIX.Common.DataObjects.AuctionItem auction in WatchService.WatchedAuctions)
            {
                EbayWebQueueService.Enqueue(auction);
            }
        }


        [CommandHandler("ShowImportBySellerView")]
        public void OnShowImportBySellerView(object sender, EventArgs e)
        {
            // Start The ImportBySellerView
            ImportSellerAuctionsWorkItem w = RootWorkItem.WorkItems.Get<ImportSellerAuctionsWorkItem>("ImportAuctionsBySellerName") ?? RootWorkItem.WorkItems.AddNew<ImportSellerAuctionsWorkItem>("ImportAuctionsBySellerName");
            // Reuses the WorkItem stored under its key, so reopening the view runs the existing
            // instance again in the right workspace.
            w.Run(RootWorkItem.Workspaces["RightWorkSpace"]);
        }
        #endregion
    }
}
