/*
 * Drives the search part of a Composite UI application through event subscriptions and command
 * handlers that act on searches kept in the root work item's State, where "Searches" holds a
 * List<Search> and "SelectedSearch" holds the current one. Views are child work items looked up by
 * string key, created on first use and reused afterwards, then run in the "RightWorkSpace" or
 * "LeftWorkSpace". Changes are announced through three published event topics and reported as
 * AlerterService status messages. Commands acting on the selected search do nothing until
 * OnSearchSelected has stored one.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Constants;
using Microsoft.Practices.CompositeUI.Utility;
using System.Windows.Forms;
using PELNERIX.CommonControls;
using PELNERIX.CommonControls.WorkItems;
using PELNERIX.SearchModule.WorkItems;
using PELNERIX.Common.Services;
using Microsoft.Practices.CompositeUI.Services;
using PELNERIX.Common;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace PELNERIX.SearchModule
{
    /// <summary>
    /// Built by ObjectBuilder through the injection constructor; the root work item it receives
    /// supplies all state, services, workspaces and child work items used below.
    /// </summary>
    public class SearchController : Controller
    {
        #region Private Fields

        /// <summary>
        /// Nothing in this class assigns this button, so it must be set from outside before
        /// OnSearchSelected or OnShowSearchViews run, since both set its Checked flag.
        /// </summary>
        private ToolStripButton _myToolStripButton;
        private WorkItem _rootWorkItem;

        #endregion Private Fields

        #region Public Properties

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

        #endregion Public Properties

        #region Constructors

        [InjectionConstructor]
        public SearchController([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        #endregion Constructors

        #region Event Handlers

        /// <summary>
        /// Display and select the task item for the clicked search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("topic://PELNERIX/SearchSelected")]
        public void OnSearchSelected(object sender, DataEventArgs<Search> e)
        {
            // Stored first so that later commands such as SearchSelectedNow,
            // ClearSelectedSearchResults and RemoveSearh act on this search.
            RootWorkItem.State["SelectedSearch"] = e.Data;

            // Each search gets its own work item keyed by "SelectedSearch" plus its Id, so a
            // search with Id 7 uses "SelectedSearch7" and selecting it again reuses the views
            // built the first time.
            SearchWorkItem currentSearch = RootWorkItem.WorkItems.Get<SearchWorkItem>("SelectedSearch" + e.Data.Id);

            if (currentSearch == null)
            {
                // The Search is handed over only when the work item is first created; a reused
                // work item keeps the Search object it was given then.
                currentSearch = new SearchWorkItem();
                RootWorkItem.WorkItems.Add(currentSearch, "SelectedSearch" + e.Data.Id);
                // Inject objects.
                currentSearch.Search = e.Data;
            }
            currentSearch.Run(RootWorkItem.Workspaces["RightWorkSpace"]);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert(e.Data.Title + " Search (Activated)");

            // The common controls controller is optional; when one is registered under this key,
            // its toolbar click handler runs with this call's sender and arguments.
            CommonControlsController controlsController = RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController");
            if (controlsController != null)
            {
                controlsController.OnToolBarButtonClick(sender, e);
            }

            MyToolStripButton.Checked = true;
        }

        [EventSubscription("topic://PELNERIX/ShowCategorySelector")]
        public void OnChangeSearchCategory(object sender, DataEventArgs<Search> e)
        {
            // One category selector, keyed "CategorySelector", serves every search; its Search is
            // replaced on each call, so it always works on the search carried by the event.
            CategorySelectorWorkItem selector = RootWorkItem.WorkItems.Get<CategorySelectorWorkItem>("CategorySelector");

            if (selector == null)
            {
                selector = new CategorySelectorWorkItem();
                RootWorkItem.WorkItems.Add(selector, "CategorySelector");
            }

            selector.Search = e.Data;

            selector.Run(RootWorkItem.Workspaces["RightWorkSpace"]);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert(e.Data.Site + " - Category Selector (Activated)");
        }

        [EventSubscription("topic://PELNERIX/ExcludeAuctionsFromSearch")]
        public void OnExcludeAuctionsFromSearch(object sender, DataEventArgs<AuctionItem[]> e)
        {
            bool modified = false;
            // Exclusions go to whichever search is currently selected in State; with no selection
            // the request is ignored.
            Search currSearch = (Search)RootWorkItem.State["SelectedSearch"];

            if (currSearch == null)
                return;

            string exclusionString;
            foreach (AuctionItem auction in e.Data)
            {
                // An exclusion is stored as text built from Id and Title, so Id 42 with Title
                // "Camera" gives "42 - Camera"; an auction whose text is already listed is skipped
                // and is not removed from Results again.
                exclusionString = string.Format("{0} - {1}", auction.Id, auction.Title);
                // The list is created on the first auction processed, so a search that never had
                // exclusions keeps a null list.
                currSearch.ExcludedAuctions = (currSearch.ExcludedAuctions ?? new List<string>());

                if (!currSearch.ExcludedAuctions.Contains(exclusionString))
                {
                    modified = true;
                    currSearch.ExcludedAuctions.Add(exclusionString);
                    currSearch.Results.Remove(auction);
                }
            }

            // Listeners get a single SearchDetailChanged after the whole batch, and none when the
            // array was empty or every auction was already excluded.
            if (modified && this.SearchDetailChanged != null)
            {
                this.SearchDetailChanged(this, new DataEventArgs<Search>(currSearch));
            }
        }
        #endregion Event Handlers

        #region Command Handlers
        /// <summary>
        /// Select the list result columns to display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("SelectSearchListColumns")]
        public void OnSelectListColumnsCommand(object sender, EventArgs e)
        {
            // The ?? operator reuses the column selector registered under "ColumnSelector" and
            // adds a new one only when none exists.
            ColumnSelectorWorkItem currentItem = RootWorkItem.WorkItems.Get<ColumnSelectorWorkItem>("ColumnSelector") ??
                RootWorkItem.WorkItems.AddNew<ColumnSelectorWorkItem>("ColumnSelector");

            currentItem.Run(RootWorkItem.Workspaces["RightWorkSpace"],
                Enums.ListViewTypes.SearchResults);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert(@"Select the Search Results List display columns.");
        }

        [CommandHandler("ShowSearchViews")]
        public void OnShowSearchViews(object sender, EventArgs e)
        {

            // Unlike the other child work items here, the navigator is kept in Items rather than
            // WorkItems, so it is looked up and added there.
            SearchNavigatorWorkItem navigator = RootWorkItem.Items.Get<SearchNavigatorWorkItem>("SearchNavigator") ??
                RootWorkItem.Items.AddNew<SearchNavigatorWorkItem>("SearchNavigator");

            navigator.Run(RootWorkItem.Workspaces["LeftWorkSpace"]);

            // The as cast yields null when no search is selected, which switches to the start-up
            // views below.
            Search selectedSearch = RootWorkItem.State["SelectedSearch"] as Search;

            if (selectedSearch == null)
            {
                RootWorkItem.Commands["ShowStartUpViews"].Execute();
            }
            else
            {
                // Relies on OnSearchSelected having created this search's work item under the same
                // key, because the result is run directly.
                SearchWorkItem currentSearch = RootWorkItem.WorkItems.Get<SearchWorkItem>("SelectedSearch" + selectedSearch.Id);
                currentSearch.Run(RootWorkItem.Workspaces["RightWorkSpace"]);
            }

            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Search Views - (Actived)");

            MyToolStripButton.Checked = true;
        }

        [CommandHandler("SearchSelectedNow")]
        public void OnSearchNowCommand(object sender, EventArgs e)
        {
            Search currSearch = (Search)RootWorkItem.State["SelectedSearch"];

            if (currSearch == null)
                return;

            // Only queues the search with EbayWebQueueService; this handler does not wait for
            // results.
            RootWorkItem.Services.Get<EbayWebQueueService>().Enqueue(currSearch);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert(currSearch.Title + " Searching...");
        }

        [CommandHandler("ClearSelectedSearchResults")]
        public void OnClearResultsCommand(object sender, EventArgs e)
        {
            Search currSearch = (Search)RootWorkItem.State["SelectedSearch"];

            if (currSearch == null)
                return;

            // Results becomes null rather than an empty list, and listeners learn of it through
            // SearchDetailChanged.
            currSearch.Results = null;
            if (SearchDetailChanged != null)
            {
                SearchDetailChanged(this, new DataEventArgs<Search>(currSearch));
            }

            RootWorkItem.Services.Get<AlerterService>().StatusAlert(currSearch.Title + " Results Cleared.");
        }

        /// <summary>
        /// Remove the current (SelectedSearch) search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("RemoveSearh")]
        public void OnRemoveSearchCommand(object sender, EventArgs e)
        {
            Search currSearch = (Search)RootWorkItem.State["SelectedSearch"];

            if (currSearch == null)
                return;

            DialogResult result;
            // Removal goes ahead unless the user answers Cancel.
            result = MessageBox.Show("Deleting search items can not be undone.\nAre you sure you wish to delete search: '"
                + currSearch.Title + "'?" ,"Confirm Delete Search", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Cancel)
                return;

            ((List<Search>)RootWorkItem.State["Searches"]).Remove(currSearch);
            // Clearing the selection makes commands that read SelectedSearch do nothing until
            // another search is selected; the removed search's work item stays registered under
            // its key.
            RootWorkItem.State["SelectedSearch"] = null;
            
            // Subscribers are told only after the search has left the shared list and the
            // selection.
            if (SearchRemovedEvent != null)
            {
                SearchRemovedEvent(this, new DataEventArgs<Search>(currSearch));
            }
        }

        /// <summary>
        /// Create a new empty search and display it for editing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("NewSearh")]
        public void OnNewSearchCommand(object sender, EventArgs e)
        {
            Search newSearch = new Search();
            // A new search starts on the default site from the common settings and with no results
            // or exclusions set here.
            newSearch.Site = Common.Settings.Default.DefaultSite;

            ((List<Search>)RootWorkItem.State["Searches"]).Add(newSearch);
            // The number comes from the list count after adding, padded to three digits, so with
            // two searches already present the new one is titled "New Search 003".
            newSearch.Title = "New Search " + ((List<Search>)RootWorkItem.State["Searches"]).Count.ToString("000");
            // Raised after the title is set, so subscribers see the final title.
            if (SearchAddedEvent != null)
            {
                SearchAddedEvent(this, new DataEventArgs<Search>(newSearch));
            }
        }

        [CommandHandler("ClearAllSearchResults")]
        public void OnClearAllSearchResults(object sender, EventArgs e)
        {
            // One SearchDetailChanged is raised per search, each right after that search's Results
            // is cleared.
            foreach (Search currSearch in (List<Search>)RootWorkItem.State["Searches"])
            {
                currSearch.Results = null;
                if (SearchDetailChanged != null)
                {
                    SearchDetailChanged(this, new DataEventArgs<Search>(currSearch));
                }
            }
            
            RootWorkItem.Services.Get<AlerterService>().StatusAlert("All Search Results Cleared.");
        }

        [CommandHandler("SearchAllNow")]
        public void OnSearchAllNow(object sender, EventArgs e)
        {
            // Every search in the shared list is queued in list order; the status message follows
            // once all are queued.
            foreach (Search currSearch in (List<Search>)RootWorkItem.State["Searches"])
            {
                RootWorkItem.Services.Get<EbayWebQueueService>().Enqueue(currSearch);
            }

            RootWorkItem.Services.Get<AlerterService>().StatusAlert(@"Executing All Searches.");
        }

        [CommandHandler("ShowSearchTermBuilder")]
        public void OnShowSearchTermBuilder(object sender, EventArgs e)
        {
            // Same reuse pattern as the column selector: the term builder under "BuildSearchTerm"
            // is created once and run again on later calls.
            SearchTermBuilderWorkItem currentItem = RootWorkItem.WorkItems.Get<SearchTermBuilderWorkItem>("BuildSearchTerm") ??
                RootWorkItem.WorkItems.AddNew<SearchTermBuilderWorkItem>("BuildSearchTerm");

            currentItem.Run(RootWorkItem.Workspaces["RightWorkSpace"]);
        }


        #endregion Command Handlers

        #region Event Publishers
        /// <summary>
        /// Publishes when a search is added.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchAdded")]
        public event EventHandler<DataEventArgs<Search>> SearchAddedEvent;

        /// <summary>
        /// Publishes when a search is removed.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchRemoved")]
        public event EventHandler<DataEventArgs<Search>> SearchRemovedEvent;

        /// <summary>
        /// Publishes when a search detail is changed.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchDetailChanged")]
        public event EventHandler<DataEventArgs<Search>> SearchDetailChanged;

        #endregion Event Publishers
    }
}
