/*
 * Shows a tab workspace whose title follows the current Search. The title is set on load and
 * refreshed whenever that search's details change. Search must be assigned before load.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI;

using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;

namespace PELNERIX.SearchModule.Views
{
    [SmartPart]
    public partial class SearchTabs : UserControl
    {
        private Search _search;

        [State]
        public Search Search
        {
            get { return _search; }
            set { _search = value; }
        }

        public SearchTabs()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            titleControl1.TitleText = "Search: - " + this.Search.Title;
        }
        #region EventBroker
        
        [EventSubscription("topic://PELNERIX/SearchDetailChanged")]
        public void OnSearchDetailChanged(object sender, DataEventArgs<Search> e)
        {
            // Events for other searches are ignored, and Search.Equals decides the match. The
            // title is read again from this control's own Search.
            if (!e.Data.Equals(this.Search)) { return; }
            titleControl1.TitleText = "Search: - " + this.Search.Title;
        }
        #endregion
    }
}
