/*
 * Keeps one browser view under a fixed key, created on the first Run and reused afterwards. It
 * steers that view to each URL published on the event broker.
 */
using System;
using PELNERIX.CommonControls.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

namespace PELNERIX.CommonControls.WorkItems
{
    /// <summary>
    /// Holds the web browser view and opens in it every URL published on URLSelected.
    /// </summary>
    public class BrowserWorkItem : WorkItem
    {
        private const string ViewName = "BrowserView";

        public void Run(IWorkspace workspace)
        {
            BrowserView view = this.Items.Get<BrowserView>(ViewName) ?? this.Items.AddNew<BrowserView>(ViewName);

            workspace.Show(view);
        }

        [EventSubscription("topic://PELNERIX/URLSelected", ThreadOption = ThreadOption.UserInterface)]
        public void OnURLSelected(Object sender, DataEventArgs<string> e)
        {
            // The view is looked up under the same key that Run registers it with, so Run must
            // have executed before the first URL arrives.
            this.Items.Get<BrowserView>(ViewName).Navigate(e.Data);
        }
    }
}
