/*
 * Turns the typed text into a new search on the configured default site, triggered by the button
 * or by the Return key. The search is appended to the Searches state list, published on the
 * SearchAdded topic and queued for the web service, in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;

namespace PELNERIX.SearchModule.Views
{
    /// <summary>
    /// A term typed here becomes a saved search on the default site that runs at once.
    /// </summary>
    [SmartPart]
    public partial class QuickSearchView : UserControl
    {
        public QuickSearchView()
        {
            InitializeComponent();
        }

        [State("Searches")]
        public List<Search> Searches { get; set; }

        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService { get; set; }

        [EventPublication("topic://PELNERIX/SearchAdded")]
        public event EventHandler<DataEventArgs<Search>> SearchAdded;

        private void QuickSearch()
        {
            // An empty box shows a message and creates nothing. A term made only of spaces is not
            // empty and passes this check.
            if (String.IsNullOrEmpty(txtSearchTerm.Text))
            {
                MessageBox.Show("Please specify a search term.", "No Search Term Specified", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Search search = new Search();
            search.Site = Settings.Default.DefaultSite;
            search.Term = txtSearchTerm.Text;
            // The title joins term and site. For example, the term lamp on a site whose text is US
            // gives "lamp - US".
            search.Title = search.Term + " - " + search.Site;
            Searches.Add(search);

            if (SearchAdded != null)
            {
                SearchAdded(this, new DataEventArgs<Search>(search));
            }

            EbayWebQueueService.Enqueue(search);
            // The box is cleared only after queueing, so an exception above leaves the term in
            // place for another try.
            txtSearchTerm.Text = string.Empty;
        }

        private void butSearch_Click(object sender, EventArgs e)
        {
            QuickSearch();
        }

        private void txtSearchTerm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                QuickSearch();
            }
        }
    }
}
