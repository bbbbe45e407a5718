/*
 * Shows the search term builder view for the search stored in root state under "SelectedSearch".
 * When the view reports it is finished, the work item hides the view and applies any new term to
 * that search. It then publishes change and selection events. Run must come before the completion
 * event, because the handler hides the view in the workspace that Run stores.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using SmartParts = Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.SearchModule.Views;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;



namespace PELNERIX.SearchModule.WorkItems
{
    public partial class SearchTermBuilderWorkItem : WorkItem
    {
        #region Private Variables
        /// <summary>
        /// Key under which Run and the completion handler find the same view instance in Items.
        /// </summary>
        private const string ViewName = "SearchTermBuilder";
        /// <summary>
        /// Set by Run and used by the completion handler to hide the view.
        /// </summary>
        private SmartParts.IWorkspace _workSpace;
        #endregion

        #region Run
        public void Run(SmartParts.IWorkspace workSpace)
        {
            try
            {
                // save workspace
                _workSpace = workSpace;
                // The state entry must be a Search or null, or the cast throws and is caught
                // below.
                Search searchDetail = (Search)RootWorkItem.State["SelectedSearch"];

                // With no selected search, nothing is shown.
                if (searchDetail == null)
                {
                    return;
                }
                //Check to see if the view exist in the workitem controls
                //Add the view if it does not exist or get the view is if it already exist
                //Sets view properties and loads data
                SearchTermBuilder view = (
                    this.Items.Get<SearchTermBuilder>(ViewName)
                    ??
                    this.Items.AddNew<SearchTermBuilder>(ViewName));

                // Show in window
                view.titleControl1.TitleText = "Search Term Builder - " + searchDetail.Title;
                // The view's title carries the selected search's title.
                workSpace.Show(view);
            }
            catch (Exception ex)
            {
                // Failures are wrapped with the method name and reported at Display level, not
                // rethrown.
                ErrorHandler.OnError(new Exception("Error: Method 'SearchModule.WorkItems.SearchTermBuilderWorkItem.Run' has failed.",
                    ex), Common.Constants.Enums.ErrorLevel.Display);
            }
        }
        #endregion
        #region Events Handlers
        /// <summary>
        /// This function handes "SearchTermBuilderComplete" event
        /// </summary>
        /// <param name="sender">The object that raised this event</param>
        /// <param name="e">The data object that was sent with the call to raise the event</param>
        [EventSubscription("topic://PELNERIX/SearchTermBuilderComplete")]
        public void OnSearchTermBuilderComplete(object sender, DataEventArgs<string> e)
        {
            // Gets the existing view, or adds one if none is registered, so there is always a view
            // to hide.
            SearchTermBuilder view = (
                this.Items.Get<SearchTermBuilder>(ViewName)
                ??
                this.Items.AddNew<SearchTermBuilder>(ViewName));
            // Throws if Run has not stored a workspace first.
            _workSpace.Hide(view);

            Search searchDetail = (Search)RootWorkItem.State["SelectedSearch"];

            if (searchDetail == null)
            {
                return;
            }
            // Empty or unchanged terms are skipped; for example, term "abc" with data "abcd" sets
            // the term to "abcd" and the title to "abcd " followed by the site.
            if (!e.Data.Equals(string.Empty) && !e.Data.Equals(searchDetail.Term))
            {
                // The search is changed only when something subscribes to SearchDetailChanged.
                if (SearchDetailChanged != null)
                {

                    searchDetail.Term = e.Data;
                    searchDetail.Title = e.Data + " " + searchDetail.Site.ToString();
                    this.SearchDetailChanged(this, new DataEventArgs<Search>(searchDetail));
                }
            }

            // SearchSelected is raised whether or not the term changed.
            if (this.SearchSelected != null)
                this.SearchSelected(this, new DataEventArgs<Search>(searchDetail));
        }
        #endregion Events Handlers
    }
    #region Event Publications
    partial class SearchTermBuilderWorkItem
    {
        /// <summary>
        /// Both events are published through the event broker under these topic names.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchDetailChanged")]
        public event EventHandler<DataEventArgs<Search>> SearchDetailChanged;

        [EventPublication("topic://PELNERIX/SearchSelected")]
        public event EventHandler<DataEventArgs<Search>> SearchSelected;
    }
    #endregion
}
