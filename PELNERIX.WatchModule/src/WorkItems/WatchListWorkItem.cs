/*
 * Manages one watch list view per watch group inside a workspace. The selected group name lives in
 * the root work item's state under SelectedWatchGroup. Run reads it, reuses or creates the view
 * stored under the name prefix plus that group, and shows it. Handlers for selection, deletion,
 * smart part activation and watch data updates find views by the same prefix-plus-name key.
 * Workspace is set only by Run, so Run must have been called before the selection and activation
 * handlers can act.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;
using PELNERIX.WatchModule.Interfaces;
using PELNERIX.WatchModule.Views;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Services;
using PELNERIX.Common.Helpers;



namespace PELNERIX.WatchModule.WorkItems
{
    public class WatchListWorkItem : WorkItem
    {      
        #region constants
        /// <summary>
        /// Views are keyed as this prefix followed by the group name. An empty or null group name
        /// gives the bare prefix, which OnWatchListUpdated fills with the empty group's auctions.
        /// </summary>
        private const string ViewName = "WatchListItem_";

        private const string TabViewName = "TabbedWatchList";

        #endregion
        #region members


        private Microsoft.Practices.CompositeUI.SmartParts.IWorkspace _workspace;
        private string _watchList;
        private WatchedAuctionsService _watchedAuctionsService;

        #endregion
        #region properties
        private Microsoft.Practices.CompositeUI.SmartParts.IWorkspace Workspace
        {
            get{ return _workspace;}
            set { _workspace = value; }
        }

        public string SelectedWatchList
        {
            get { return _watchList; }
            set { _watchList = value; }
        }

        [ServiceDependency]
        public WatchedAuctionsService WatchedAuctionsService
        {
            get { return _watchedAuctionsService; }
            set { _watchedAuctionsService = value; }
        }

        #endregion
        #region event subscriptions


        /// <summary>
        /// Only activations from this work item's workspace count; before Run sets Workspace, the
        /// comparison is false and nothing happens. Each group view's ListVisible becomes true only
        /// if it is the activated smart part, and false otherwise.
        /// </summary>
        [EventSubscription("topic://PELNERIX/SmartPartActivated")]
        public void OnSmartPartActivated(object sender, DataEventArgs<Microsoft.Practices.CompositeUI.SmartParts.WorkspaceEventArgs> e)
        {
            if (!sender.Equals(this.Workspace)) return;
            IWatchListView view;
            foreach (string watchGroup in WatchedAuctionsService.WatchGroups)
            {
                view = Items.Get<IWatchListView>(ViewName + watchGroup);
                if (view != null)
                {
                    view.ListVisible = view.Equals(e.Data.SmartPart);
                }

            }
      }

        [EventSubscription("topic://PELNERIX/WatchListSelected")]
        public void OnWatchListSelected(object sender, DataEventArgs<string> e)
        {
            // The selection is stored first because Run reads it from root state, not from the
            // event. Run then reuses the Workspace from an earlier call.
            this.RootWorkItem.State["SelectedWatchGroup"] = e.Data;
            Run(this.Workspace);

        }

        /// <summary>
        /// Tears down the view in order: it is closed in the workspace, removed from the work item,
        /// hidden, and then disposed as a Windows Forms control. Any exception, including a failed
        /// cast, is swallowed, so none leaves this handler.
        /// </summary>
        [EventSubscription("topic://PELNERIX/WatchGroupDeleted")]
        public void OnWatchGroupDeleted(object sender, DataEventArgs<string> e)
        {
            try{
           
                    IWatchListView view = Items.Get<IWatchListView>(ViewName + e.Data);
                    if (view != null)
                    {
                        this.Workspace.Close(view);
                        Items.Remove(view);
                        view.ListVisible = false;
                        ((System.Windows.Forms.Control)view).Dispose();
                        view = null;
                    }
                    // A deleted group must not be reopened by the next Run.
                    if (e.Data.Equals(RootWorkItem.State["SelectedWatchGroup"]))
                        RootWorkItem.State["SelectedWatchGroup"] = string.Empty;
                
            }
            catch (Exception) { }
        }

        #endregion
        #region public
        /// <summary>
        /// A missing view is created with the group's auctions and added under its key. An existing
        /// view is shown as it is.
        /// </summary>
        public void Run(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspace)
        {
            try
            {
                Workspace = workspace;
                // A null state value casts to null, and concatenation still forms the bare-prefix
                // key from it.
                SelectedWatchList = (string)RootWorkItem.State["SelectedWatchGroup"];
                IWatchListView view = Items.Get<IWatchListView>(ViewName + SelectedWatchList);
                bool isnew = view == null;
                if (isnew)
                {
                    view = new Views.WatchListView();
                    view.WatchListName = SelectedWatchList;
                    view.ParentWorkItem = this;
                    view.Auctions = WatchedAuctionsService.GetAuctionsByGroup(SelectedWatchList);
                    
                    Items.Add(view, ViewName + SelectedWatchList);
                }
                Workspace.Show(view);
                // Only a view created in this call is told to populate, and only after Show.
                // Reused views keep their list until OnWatchListUpdated refreshes them.
                if (isnew)
                {
                    view.PopulateListView = true;
                }

            }
            catch (Exception ex)
            {
                // Failures are passed on to the error handler at Fatal rather than thrown to
                // the event broker.
                ErrorHandler.OnError(new Exception("Error: Method 'WatchModule.WorkItems.WatchListWorkItem.Run' has failed.", ex), Enums.ErrorLevel.Fatal);
            }
        }

        /// <summary>
        /// Runs on the UI thread and refreshes each view that exists: first the bare-prefix view
        /// with the empty group's auctions, then the view of each group in WatchGroups. Groups
        /// without a view are skipped, because Run loads a view's auctions when it creates it.
        /// </summary>
        [EventSubscription("topic://PELNERIX/WatchListUpdated", ThreadOption.UserInterface)]
        public void OnWatchListUpdated(object sender, EventArgs e)
        {
            IWatchListView view = Items.Get<IWatchListView>(ViewName);
            if (view != null)
            {
                view.Auctions = WatchedAuctionsService.GetAuctionsByGroup(string.Empty);
                view.PopulateListView = true;
            }
            foreach (string watchGroup in WatchedAuctionsService.WatchGroups)
            {
                view = Items.Get<IWatchListView>(ViewName + watchGroup);
                if (view != null)
                {
                    view.Auctions = WatchedAuctionsService.GetAuctionsByGroup(watchGroup);
                    view.PopulateListView = true;
                }

            }
        }
        #endregion
    }
}
