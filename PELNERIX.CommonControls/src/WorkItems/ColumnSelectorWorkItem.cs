/*
 * Shows column selector views, keeping one view per list view type under a name built from the
 * type. Run reuses or creates that view, sets its type, fills its lists and shows it in the given
 * workspace. The view is closed when a ColumnSequenceChanged or ColumnSelectCancelled event
 * arrives for the same type.
 */
using System;
using PELNERIX.CommonControls.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.Constants;

namespace PELNERIX.CommonControls.WorkItems
{
    public class ColumnSelectorWorkItem : WorkItem
    {
        /// <summary>
        /// Only the workspace from the most recent Run is kept, and both handlers close views in
        /// it.
        /// </summary>
        private IWorkspace _workspace;
        private const string ViewName = "ColumnSelectorView";

        public void Run(IWorkspace workspace, Enums.ListViewTypes listViewType)
        {
            string viewName = GetViewName(listViewType);

            // A repeated Run for the same type reuses the existing view, and PopulateListViews
            // refills it each time.
            ColumnSelector view = this.Items.Get<ColumnSelector>(viewName) ?? this.Items.AddNew<ColumnSelector>(viewName);

            view.ListViewType = listViewType;

            view.PopulateListViews();

            _workspace = workspace;

            workspace.Show(view);
        }

        [EventSubscription("topic://PELNERIX/ColumnSequenceChanged")]
        public void OnColumnSequenceChanged(Object sender, DataEventArgs<Enums.ListViewTypes> e)
        {
            ColumnSelector cs =  this.Items.Get<ColumnSelector>(GetViewName(e.Data));

            // An event that arrives before any Run, or for a type never shown, finds nothing and
            // does nothing.
            if (cs != null && _workspace != null)
            {
                _workspace.Close(cs);
            }
        }

        [EventSubscription("topic://PELNERIX/ColumnSelectCancelled")]
        public void OnColumnSelectCancelled(Object sender, DataEventArgs<Enums.ListViewTypes> e)
        {
            ColumnSelector cs = this.Items.Get<ColumnSelector>(GetViewName(e.Data));

            if (cs != null && _workspace != null)
            {
                _workspace.Close(cs);
            }
        }

        private string GetViewName(Enums.ListViewTypes listViewType)
        {
            // A type value X gives the name ColumnSelectorView_X, so each type maps to its own
            // view.
            return "ColumnSelectorView_" + listViewType.ToString();
        }
    }
}
