/*
 * Builds a tabbed search navigator and shows it in a given workspace, with a quick-search tab and
 * an advanced tab that share the root Searches list. Run creates the views and wires commands only
 * on its first call, then shows the stored tab view each time. Toolbar buttons for running and
 * clearing searches are cached and re-added to the shell tool strip.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using PELNERIX.SearchModule.Views;
using PELNERIX.Common.DataObjects;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;

namespace PELNERIX.SearchModule.WorkItems
{
    public class SearchNavigatorWorkItem:WorkItem
    {
        private const string NavViewName = "SearchesNavigatorView";
        private const string QuickViewName = "QuickSearchView";
        private const string NavTabViewName = "NavTabView";

        /// <summary>
        /// Created once and reused, so each button gets its command invoker only once.
        /// </summary>
        List<ToolStripButton> _buttons;
        public void Run(IWorkspace workSpace)
        {
            // Copies the root list into this work item's State through the setter, so a null root
            // value leaves State unchanged.
            Searches = (List<Search>)RootWorkItem.State["Searches"];
            NavTabsView tabView = Items.Get<NavTabsView>(NavTabViewName);
            // The view is null only on the first run, so the view setup and command invokers below
            // are added once and not duplicated by later calls.
            if (tabView == null)
            {
                tabView = Items.AddNew<NavTabsView>(NavTabViewName);

                QuickSearchView quickSearchView = Items.Get<QuickSearchView>(QuickViewName) ?? Items.AddNew<QuickSearchView>(QuickViewName);

                SearchNavigator navigatorView = Items.Get<SearchNavigator>(NavViewName) ?? Items.AddNew<SearchNavigator>(NavViewName);

                RootWorkItem.Commands["NewSearh"].AddInvoker(navigatorView.lbAddnew, "Click");
                RootWorkItem.Commands["RemoveSearh"].AddInvoker(navigatorView.lbRemove, "Click");
                RootWorkItem.Commands["RemoveSearh"].AddInvoker(navigatorView.deleteSearchToolStripMenuItem, "Click");

                // This must come before the two lookups below, which find the workspace by this
                // name.
                Workspaces.Add(tabView.tabWorkspace1, "SearchNavTabbedWorkSpace");
                Workspaces["SearchNavTabbedWorkSpace"].Show(quickSearchView, new SmartPartInfo("Quick Search",string.Empty));
                Workspaces["SearchNavTabbedWorkSpace"].Show(navigatorView, new SmartPartInfo("Advanced", string.Empty));
                // Index 0 is the Quick Search tab, which was shown first.
                tabView.tabWorkspace1.SelectedIndex = 0;

            }

            workSpace.Show(tabView);
        }

        //Required State Variables
        [State("Searches")]
        public List<Search> Searches
        {
            get { return (List<Search>)State["Searches"];}
            set
            {
                // A null value is ignored, so the previous list stays in State.
                if (State != null && value!=null)
                {
                    State["Searches"] = value;
                }
            }
        }

        private void AddSearchToolStripButtons()
        {
            // Clearing first stops the cached buttons from being added twice when this runs again.
            RootWorkItem.UIExtensionSites["ShellToolStrip"].Clear();
            if (_buttons == null)
            {
                ToolStripButton button = null;
                _buttons = new List<ToolStripButton>();
                button = new ToolStripButton("Search Now");
                RootWorkItem.Commands["SearchSelectedNow"].AddInvoker(button, "Click");
                _buttons.Add(button);
                button = new ToolStripButton("Clear Results");
                RootWorkItem.Commands["ClearSelectedSearchResults"].AddInvoker(button, "Click");
                _buttons.Add(button);
                
            }
            foreach (ToolStripButton button in _buttons)
            {
                RootWorkItem.UIExtensionSites["ShellToolStrip"].Add(button);
            }
        }
    }




}
