/*
 * A view that shows watched auctions. Once ParentWorkItem is set, it hosts an AuctionList under
 * its title. Its other setters forward the auctions, the visibility and a populate request to that
 * list, and title the view from the watch list name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.Common.Constants;
using PELNERIX.Common.DataObjects;
using PELNERIX.CommonControls.Views;
using PELNERIX.WatchModule.Interfaces;

namespace PELNERIX.WatchModule.Views
{
    [SmartPart]
    public partial class WatchListView : UserControl, IWatchListView
    {
        #region members
        private AuctionList _auctionList;
        #endregion
        #region Constructors
        public WatchListView()
        {
            InitializeComponent();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Builds the list in the parent work item, so its menu controller, services and topics are wired.
        /// </summary>
        public WorkItem ParentWorkItem
        {
            set
            {
                // ParentWorkItem must be set before Auctions, ListVisible or PopulateListView,
                // which use _auctionList and would throw on null. Setting it again adds a second
                // list.
                _auctionList = value.Items.AddNew<AuctionList>();
                _auctionList.ListViewType = Enums.ListViewTypes.WatchList;
                _auctionList.Dock = DockStyle.Fill;
                this.Controls.Add(_auctionList);
                // Docking follows z-order from the back, so putting the list in front makes it
                // dock last and fill only the space left below the top-docked title.
                _auctionList.BringToFront();
            }
        }
        public string WatchListName
        {
            // Null or "" gives "All Watched Auctions"; "Work" gives "Watch Group: Work".
            set { this.titleControl1.TitleText = string.IsNullOrEmpty(value) ? "All Watched Auctions" : "Watch Group: " + value; }
        }
        public List<AuctionItem> Auctions
        {
            set { _auctionList.Auctions = value; }
        }
        public bool ListVisible
        {
            set { _auctionList.Visible = value; }
        }
        public bool PopulateListView
        {
            // False does nothing here; it does not stop a population already begun.
            set { if (value) _auctionList.BeginPopulateListView(); }
        }
        #endregion
    }
}
