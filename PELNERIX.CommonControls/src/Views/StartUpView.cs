/*
 * Fills a start page that has a title bar and three group boxes. The statistics label is rebuilt
 * from the assigned usage collection when the control becomes visible or when ShowStatistics is
 * called. Setting StatCollection does not redraw anything, so the collection must be assigned
 * before the page is shown for any figures to appear.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.Common.DataObjects;

namespace PELNERIX.CommonControls.Views
{
    /// <summary>
    /// The start page: StartUpWorkItem writes the search and watch counts, and the usage
    /// statistics are shown from StatCollection each time StartUpWorkItem shows the page or it becomes visible.
    /// </summary>
    [SmartPart]
    public partial class StartUpView : UserControl
    {
        private UsageStatsCollection _statCollection;

        public StartUpView()
        {
            InitializeComponent();
        }

        public UsageStatsCollection StatCollection
        {
            get { return _statCollection; }
            set { _statCollection = value; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A rebuild happens only when the control turns visible. Figures recorded while the
            // page is hidden therefore appear the next time it is shown.
            if (Visible) ShowStatistics();
        }

        internal void ShowStatistics()
        {
            // With no collection assigned, the label keeps its previous text, which is empty at
            // first.
            if (_statCollection == null) return;
            // totals include this session, whose own counts follow in brackets
            UsageStats total = _statCollection.GetTotalStats();
            UsageStats session = _statCollection.CurrentSessionStats;
            // Each entry pairs the all-time figure with the session figure. For example, 12 search
            // requests in total with 3 this session renders as "Search Requests: 12 (3 this
            // session)". The doubled newlines leave a blank line between entries.
            lblStatistics.Text = "Sessions: " + total.Sessions.ToString()
                + "\n\nSearch Requests: " + total.GetSearchResults.ToString() + " (" + session.GetSearchResults.ToString() + " this session)"
                + "\n\nItem Requests: " + total.GetItem.ToString() + " (" + session.GetItem.ToString() + " this session)"
                + "\n\nSeller List Requests: " + total.GetSellerList.ToString() + " (" + session.GetSellerList.ToString() + " this session)"
                + "\n\nSeller Event Requests: " + total.GetSellerEvents.ToString() + " (" + session.GetSellerEvents.ToString() + " this session)"
                + "\n\nCategory Requests: " + total.GetCategories.ToString() + " (" + session.GetCategories.ToString() + " this session)"
                + "\n\nOfficial Time Requests: " + total.GetEbayOfficialTime.ToString() + " (" + session.GetEbayOfficialTime.ToString() + " this session)"
                + "\n\nEmails Sent: " + total.EmailsSent.ToString() + " (" + session.EmailsSent.ToString() + " this session)";
        }
    }
}
