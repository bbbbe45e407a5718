/*
 * Builds and refreshes a start page that summarises saved searches and watched auctions. Run
 * remembers the workspace, reuses or creates the single StartUpView, gives it the usage statistics
 * from the root work item's state on the first run, fills its labels and shows it. Event
 * subscriptions for watch-list and search changes refill the labels on the UI thread. Another
 * subscription keeps the view visible only while it is the activated smart part. The counts come
 * from the root state entry "Searches" and from the injected WatchedAuctionsService.
 */
using System;
using System.Collections.Generic;
using PELNERIX.CommonControls.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using PELNERIX.Common.Services;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Helpers;

namespace PELNERIX.CommonControls.WorkItems
{
    public class StartUpWorkItem : WorkItem
    {
        #region declarations
                    
        private IWorkspace _targetWorkSpace;
        private const string ViewName = "StartUpView";
        private WatchedAuctionsService _watchService;
        
        #endregion

        #region properties

        public IWorkspace TargetWorkSpace
        {
             get
            {
                return _targetWorkSpace;
            }
            set
            {
                _targetWorkSpace = value;
            }
        }

        /// <summary>
        /// The service is injected when the work item is built, and UpdateControls relies on it
        /// being present.
        /// </summary>
        [ServiceDependency]
        public WatchedAuctionsService WatchService
        {
            get
            {
                return _watchService;
            }
            set
            {
                _watchService = value;
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// UserInterface threading marshals these refreshes onto the UI thread, where the view's
        /// labels can be changed.
        /// </summary>
        [EventSubscription("topic://PELNERIX/WatchListUpdated", ThreadOption = ThreadOption.UserInterface)]
        public void OnWatchListUpdated(Object sender, EventArgs e)
        {
            UpdateControls();
        }

        [EventSubscription("topic://PELNERIX/SearchAdded", ThreadOption = ThreadOption.UserInterface)]
        public void OnSearchAdded(Object sender, DataEventArgs<Search> e)
        {
            UpdateControls();
        }
            
        
        [EventSubscription("topic://PELNERIX/SearchRemoved", ThreadOption = ThreadOption.UserInterface)]
        public void OnSearchRemoved(Object sender, DataEventArgs<Search> e)
        {
            UpdateControls();
        }

        [EventSubscription("topic://PELNERIX/SearchDetailChanged", ThreadOption = ThreadOption.UserInterface)]
        public void OnSearchDetailChanged(Object sender, DataEventArgs<Search> e)
        {
            UpdateControls();
        }

        //try to prevent this view from coming up when the workspace is actived, it only needs to be initiated when user activates it through the menu or toolbar button
        [EventSubscription("topic://PELNERIX/SmartPartActivated")]
        public void OnSmartPartActivated(Object sender, DataEventArgs<WorkspaceEventArgs> e)
        {
           // Activating any other smart part hides this view, and activating the view itself makes
           // it visible again.
           StartUpView view = this.Items.Get<StartUpView>(ViewName);

           // Parts shown before the first run (the browser) find no view yet.
           if (view != null)
               view.Visible = view.Equals(e.Data.SmartPart);
        }

        #endregion

        #region methods

        public void Run(IWorkspace workSpace)
        {
            //assign the target workspace (mdi window)
            TargetWorkSpace = workSpace;

            //create view
            StartUpView view = this.Items.Get<StartUpView>(ViewName) ?? this.Items.AddNew<StartUpView>(ViewName);

            // The statistics are assigned only while the view has none, so later runs keep the
            // first collection. The state entry must hold a UsageStatsCollection for the cast to
            // succeed.
            if (view.StatCollection == null)
                view.StatCollection = (UsageStatsCollection)RootWorkItem.State["UsageStatistics"];

            // The view is already registered at this point, so UpdateControls finds it and fills
            // the labels before the view is shown.
            UpdateControls();
            view.ShowStatistics();

            //show newly created view in busiess layout block (target workspace above)
            workSpace.Show(view);
        }

        private void UpdateControls()
        {
            StartUpView view = this.Items.Get<StartUpView>(ViewName);

            // Change events that arrive before the first Run find no view and return here.
            if (view == null)
                return;

            int scheduledSearches = 0;
            int searchResults = 0;
            int alertWatches = 0;

            // The "Searches" state entry must already hold a List<Search>, because Count and the
            // loop use it directly.
            List<Search> searches = (List<Search>)RootWorkItem.State["Searches"];
            List<AuctionItem> watches = WatchService.GetAuctionsByGroup(String.Empty);
            view.lblSearches.Text = "Searches: " + searches.Count.ToString();

            foreach (Search search in searches)
            {
                // For example, three searches with two scheduled and result counts of 4, none and
                // 6 give 2 scheduled and 10 total results. A search with null Results adds
                // nothing.
                scheduledSearches = search.IsScheduled ? scheduledSearches + 1 : scheduledSearches;
                searchResults = search.Results != null ? searchResults + search.Results.Count : searchResults;
            }

            // Each "\n\n" puts a blank line between the entries in the label.
            view.lblSearches.Text += "\n\nScheduled To Repeat: " + scheduledSearches.ToString();
            view.lblSearches.Text += "\n\nTotal Results: " + searchResults.ToString();

            view.lblWatches.Text = "Total Watches: " + watches.Count.ToString();
            view.lblWatches.Text += "\n\nWatch Groups: " + WatchService.WatchGroups.Count.ToString();

            foreach (AuctionItem watch in watches)
            {
                // Any non-zero AlertFlags value counts the watch once, however many flags are set.
                // For example, flags of 0, 3 and 1 give 2.
                alertWatches = watch.AlertFlags == 0 ? alertWatches : alertWatches + 1;
            }

            view.lblWatches.Text += "\n\nWith Alert Triggers: " + alertWatches.ToString();
        }
        #endregion
    }
}
