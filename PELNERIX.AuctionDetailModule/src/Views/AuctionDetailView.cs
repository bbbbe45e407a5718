/*
 * A smart part that shows one auction. Assigning AuctionItem refills the title, the picture and
 * the detail rows, then starts a one-second timer that keeps only the Time Left row current. The
 * picture is first taken from the injected ImageService, and a later image from the event broker
 * replaces it only when its URL matches the shown item. The link and the Close button publish the
 * item's URL and Id as broker topics and do nothing else themselves.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;

namespace PELNERIX.AuctionDetailModule.Views
{
    [SmartPart]
    public partial class AuctionDetailView : UserControl
    {
        #region fields
        private AuctionItem _auctionItem;
        private ImageService _imageService;
        private ListViewItem _timeLeftItem;
        #endregion fields

        #region properties
        /// <summary>
        /// Injected by CAB. ShowAuction uses it for any item with an ImageURL, so it must be set
        /// before AuctionItem is assigned.
        /// </summary>
        [ServiceDependency]
        public ImageService ImageService
        {
            get { return _imageService; }
            set { _imageService = value; }
        }

        public AuctionItem AuctionItem
        {
            get { return _auctionItem; }
            set
            {
                // The value must not be null, because ShowAuction reads its members straight away.
                _auctionItem = value;
                ShowAuction();
            }
        }
        #endregion properties

        #region events
        [EventPublication("topic://PELNERIX/CloseDetailView")]
        public event EventHandler<DataEventArgs<string>> CloseDetailView;

        [EventPublication("topic://PELNERIX/URLSelected")]
        public event EventHandler<DataEventArgs<string>> URLSelected;

        /// <summary>
        /// The broker delivers this on the UI thread. Comparing URLs means that an image arriving
        /// late for an item shown earlier does not overwrite the current picture.
        /// </summary>
        [EventSubscription("topic://PELNERIX/ImageRetreived", ThreadOption.UserInterface)]
        public void OnImageRetrieved(object sender, DataEventArgs<ImageUrlPair> e)
        {
            if (_auctionItem != null && e.Data.Url == _auctionItem.ImageURL)
                picAuction.Image = e.Data.Image;
        }
        #endregion events

        public AuctionDetailView()
        {
            InitializeComponent();
        }

        #region private methods
        private void ShowAuction()
        {
            lblTitle.Text = _auctionItem.Title;
            // A null or empty ImageURL clears the picture without calling the service.
            picAuction.Image = String.IsNullOrEmpty(_auctionItem.ImageURL) ? null : ImageService.GetImage(_auctionItem.ImageURL);
            // Clearing first makes a second assignment replace the rows rather than append to
            // them.
            lvDetails.Items.Clear();
            AddDetail("Auction Id", _auctionItem.Id);
            AddDetail("Current Price", _auctionItem.CurrentPrice);
            AddDetail("Start Price", _auctionItem.StartPrice);
            AddDetail("Buy It Now", _auctionItem.BuyItNow);
            AddDetail("Bids", _auctionItem.BidCount.ToString());
            AddDetail("High Bidder", _auctionItem.HighBidder);
            AddDetail("Seller", _auctionItem.Seller);
            AddDetail("Start", Transform.DateToString(_auctionItem.StartDate));
            AddDetail("End", Transform.DateToString(_auctionItem.EndDate));
            // The row is kept so that each tick can rewrite its value cell, SubItems[1], without
            // rebuilding the list. It stays empty until the first tick.
            _timeLeftItem = AddDetail("Time Left", String.Empty);
            AddDetail("Quantity", _auctionItem.Quantity.ToString());
            AddDetail("Shipping", _auctionItem.ShippingCost);
            AddDetail("Location", _auctionItem.ItemLocation);
            AddDetail("Hit Count", _auctionItem.HitCount.ToString());
            // Calling the handler directly fills Time Left at once instead of after the first 1000
            // ms interval.
            timer1_Tick(this, EventArgs.Empty);
            timer1.Start();
        }

        /// <summary>
        /// The two strings become the Detail and Value cells. The added item is returned for rows
        /// that are updated later.
        /// </summary>
        private ListViewItem AddDetail(string name, string value)
        {
            return lvDetails.Items.Add(new ListViewItem(new string[] { name, value }));
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Zero or negative time shows "Auction Ended". For example, a TimeLeft of -5 s fails
            // TotalSeconds > 0. The timer keeps ticking afterwards.
            _timeLeftItem.SubItems[1].Text = _auctionItem.TimeLeft.TotalSeconds > 0 ? Transform.TimeSpanToString(_auctionItem.TimeLeft) : "Auction Ended";
        }

        private void llbItemURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (URLSelected != null)
                URLSelected(this, new DataEventArgs<string>(_auctionItem.ItemURL));
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            // The Id tells subscribers which detail view to close.
            if (CloseDetailView != null)
                CloseDetailView(this, new DataEventArgs<string>(_auctionItem.Id));
        }
        #endregion private methods
    }
}
