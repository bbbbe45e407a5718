/*
 * Builds a search's tabbed view the first time it is run and shows it again on later runs, keeping
 * the details and results views in the work item's Items under fixed names. The results list is
 * refilled from Search.Results when the view is built, when the results tab is activated, and when
 * a changed-detail event arrives for this work item's own search.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.CommonControls.Views;
using PELNERIX.Common.DataObjects;
using PELNERIX.SearchModule.Views;

namespace PELNERIX.SearchModule.WorkItems
{
    /// <summary>
    /// One per search: its tabs hold the search details and the list of its results.
    /// </summary>
    public class SearchWorkItem : WorkItem
    {
        #region Private Variables
        /// <summary>
        /// Keys for the views in Items and for the tab workspace in Workspaces; Run and ShowResults
        /// must use the same names.
        /// </summary>
        private const string TabsViewName = "SearchTabs";
        private const string DetailsViewName = "SearchDetails";
        private const string ResultsViewName = "SearchResults";
        private const string TabsWorkSpaceName = "SearchTabbedWorkSpace";
        #endregion

        public Search Search
        {
            get { return (Search)State["Search"]; }
            set { State["Search"] = value; }
        }

        #region Run
        public void Run(IWorkspace workSpace)
        {
            SearchTabs tabView = Items.Get<SearchTabs>(TabsViewName);
            // Whether the tabs view exists decides the whole setup, so commands and handlers are
            // wired only once per work item.
            if (tabView == null)
            {
                tabView = Items.AddNew<SearchTabs>(TabsViewName);
                SearchDetails detailsView = Items.AddNew<SearchDetails>(DetailsViewName);
                AuctionList resultsView = Items.AddNew<AuctionList>(ResultsViewName);

                RootWorkItem.Commands["RemoveSearh"].AddInvoker(detailsView.butDelete, "Click");
                RootWorkItem.Commands["ClearSelectedSearchResults"].AddInvoker(detailsView.butClearResults, "Click");
                RootWorkItem.Commands["ShowSearchTermBuilder"].AddInvoker(detailsView.butShowSearchTermBuilder, "Click");

                Workspaces.Add(tabView.tabWorkspace1, TabsWorkSpaceName);
                Workspaces[TabsWorkSpaceName].Show(detailsView, new SmartPartInfo("Details", string.Empty));
                Workspaces[TabsWorkSpaceName].Show(resultsView, new SmartPartInfo("Results", string.Empty));
                // The details view was shown first, so index 0 opens on the Details tab.
                tabView.tabWorkspace1.SelectedIndex = 0;
                // Mono drops the list's column headers when they are rebuilt on a hidden tab, so
                // the results are listed again when their tab is opened.
                tabView.tabWorkspace1.SmartPartActivated += delegate(object sender, WorkspaceEventArgs e)
                {
                    if (e.SmartPart == resultsView) { ShowResults(); }
                };

                ShowResults();
            }

            workSpace.Show(tabView);
        }
        #endregion

        #region Events Handlers
        [EventSubscription("topic://PELNERIX/SearchDetailChanged", ThreadOption.UserInterface)]
        public void OnSearchDetailChanged(object sender, DataEventArgs<Search> e)
        {
            // Every subscribed work item receives this topic, so changes to other searches are
            // ignored.
            if (e.Data != Search) { return; }
            ShowResults();
        }
        #endregion

        private void ShowResults()
        {
            // Relies on Run having added the results view under this name.
            AuctionList resultsView = Items.Get<AuctionList>(ResultsViewName);
            resultsView.Auctions = Search.Results;
            resultsView.BeginPopulateListView();
        }
    }
}
