/*
 * Shows the saved searches as a list, labeling each with its title and result count, and links the
 * list to other views through CompositeUI event topics. The injected Searches list is read into
 * the list view on load and read again whenever a search is added or removed. A detail change
 * rewrites only the matching item's label. Each item keeps its Search object in Tag, which every
 * handler casts back. The context menu either queues the selected search on the injected queue
 * service or clears its results and publishes a detail change.
 */
using System;
using System.Collections.Generic;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using System.Windows.Forms;

namespace PELNERIX.SearchModule.Views
{
    [SmartPart]
    public partial class SearchNavigator : UserControl
    {
        /// <summary>
        /// Read by PopulateListView, so it must be set before OnLoad runs.
        /// </summary>
        private List<Search> _searches = null;
        private EbayWebQueueService _ebayWebQueueService;

        public SearchNavigator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marked State, so CompositeUI fills it from the work item's state rather than this
        /// control creating it.
        /// </summary>
        [State]
        public List<Search> Searches
        {
            get { return _searches; }
            set { _searches = value; }
        }

        // Initialize listview after SmartPart has been sited and initialized
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PopulateListView();
        }

        /// <summary>
        /// Injected by CompositeUI as a service dependency. The Search Now menu item queues
        /// searches through it.
        /// </summary>
        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return _ebayWebQueueService; }
            set { _ebayWebQueueService = value; }
        }
        
        // Publish event when search selected in listview
        [EventPublication("topic://PELNERIX/SearchSelected")]
        public event EventHandler<DataEventArgs<Search>> SearchSelected;

        /// <summary>
        /// This control also subscribes to this topic, so a change it publishes updates its own
        /// label as well.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchDetailChanged")]
        public event EventHandler<DataEventArgs<Search>> SearchDetailChanged;
        
        /// <summary>
        /// Finds the item whose tagged Search Equals the changed one and rewrites only that first
        /// match. For example, title "Cameras" with 3 results becomes "Cameras (3)". The
        /// UserInterface thread option has the handler run on the UI thread.
        /// </summary>
        [EventSubscription("topic://PELNERIX/SearchDetailChanged", ThreadOption.UserInterface)]
        public void OnSearchDetailChanged(object sender, DataEventArgs<Search> e)
        {
            foreach (ListViewItem item in lvSearches.Items)
            {
                if (  ((Search)(item.Tag)).Equals(e.Data))
                {
                    item.Text = e.Data.Title + " (" + e.Data.Results.Count.ToString() + ")";
                    // Lays the list out again, so that a longer label is not cut off (Mono).
                    lvSearches.BeginUpdate(); lvSearches.EndUpdate();
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole list so the new search appears, selects its item, and then
        /// republishes it as selected so other views can show it.
        /// </summary>
        [EventSubscription("topic://PELNERIX/SearchAdded", ThreadOption.UserInterface)]
        public void OnSearchAdded(object sender, DataEventArgs<Search> e)
        {
            //also refresh  the list
            PopulateListView();
            //then select the newly added searh
            foreach (ListViewItem item in lvSearches.Items)
            {
                if (((Search)(item.Tag)).Equals(e.Data))
                {
                    item.Selected = true;
                    break;
                }
            }
            // A null event means no subscribers are attached.
            if (SearchSelected != null)
            {
                SearchSelected(this, new DataEventArgs<Search>(e.Data));
            }
        }

        [EventSubscription("topic://PELNERIX/SearchRemoved", ThreadOption.UserInterface)]
        public void OnSearchRemoved(object sender, DataEventArgs<Search> e)
        {
            PopulateListView();
        }

        /// <summary>
        /// Clears and recreates every item. Image index 0 is the only key set in imageList1.
        /// </summary>
        private void PopulateListView()
        {
            lvSearches.Items.Clear();
            ListViewItem listviewitem;
            foreach (Search search in Searches)
            {
                listviewitem = new ListViewItem( search.Title + " (" + search.Results.Count.ToString() + ")", 0);
                listviewitem.Tag = search;
                lvSearches.Items.Add(listviewitem);
            }
        }

        
        private void lvSearches_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no search to announce. Otherwise only the first
            // selected item is used.
            if (lvSearches.SelectedItems.Count == 0)
                return;

            ListViewItem listviewitem;
            listviewitem = lvSearches.SelectedItems[0];
            Search search = ((Search)(listviewitem.Tag));
            if (SearchSelected != null)
            {
                SearchSelected(this, new DataEventArgs<Search>(search));
            }
        }

    
        private void searchNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvSearches.SelectedItems.Count == 0)
                return;

            ListViewItem listviewitem;
            listviewitem = lvSearches.SelectedItems[0];
            Search search = ((Search)(listviewitem.Tag));
            // Queues the search for fetching, then announces it as selected so the results view
            // shows it.
            EbayWebQueueService.Enqueue(search);
            if (SearchSelected != null)
            {
                SearchSelected(this, new DataEventArgs<Search>(search));
            }

        }
        
        private void clearResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvSearches.SelectedItems.Count == 0)
                return;

            ListViewItem listviewitem;
            listviewitem = lvSearches.SelectedItems[0];
            Search search = ((Search)(listviewitem.Tag));

            // Drops the stored results, then publishes the change so subscribers refresh their
            // display of this search.
            search.Results = null;
            if (SearchDetailChanged != null)
            {
                SearchDetailChanged(this, new DataEventArgs<Search>(search));
            }
        }
    }
}
