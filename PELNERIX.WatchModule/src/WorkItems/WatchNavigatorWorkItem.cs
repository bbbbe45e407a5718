/*
 * Shows one cached navigator view in the given workspace, wiring two root commands to its controls
 * only when first created, and refreshes its list when the watch list update topic fires on the UI
 * thread.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.WatchModule.Views;

namespace PELNERIX.WatchModule.WorkItems
{
    public class WatchNavigatorWorkItem : WorkItem
    {
        private const string ViewName = "WatchNavigatorView";

        public void Run(IWorkspace workSpace)
        {
            WatchNavigator view = Items.Get<WatchNavigator>(ViewName);
            // Null means first run, so command invokers are added once, not on every call.
            if (view == null)
            {
                view = Items.AddNew<WatchNavigator>(ViewName);
                // Creates a link between the parts (WatchNavigator's link to seller) with the commands
                RootWorkItem.Commands["ShowImportBySellerView"].AddInvoker(view.llbImportBySellerId, "Click");
                RootWorkItem.Commands["ClearAllWatchedItems"].AddInvoker(view.lbClearWatches, "Click");

            }
            // Refreshed before showing so a reused view reflects current data.
            view.PopulateListView();
            workSpace.Show(view);
        }

        // EventSubscriptionAttribute identifies a method as an event handler  
        [EventSubscription("topic://PELNERIX/WatchListUpdated", ThreadOption.UserInterface)]
        public void OnWatchListUpdated(object sender, EventArgs e)
        {
            WatchNavigator view = Items.Get<WatchNavigator>(ViewName);
            // Nothing to refresh before Run has created the view.
            if (view != null)
            {
                view.PopulateListView();
            }
        }
        
    }
}
