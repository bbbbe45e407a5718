/*
 * Holds one eBay listing as the application sees it: its detail fields, the user's chosen alert
 * bits and the alert bits that have fired. The constructor or PopulateItem passes an eBay ItemType
 * to Transform.MergeAuctionDetails, which assigns through the public setters. Six of those setters
 * compare the incoming value with the stored one and, when HasFullDetail is true and the matching
 * bit is set in AlertFlags, OR that bit into both AlertsTriggered and AlertsPendingNotification.
 * AlertSet and AlertHasTriggered test single bits of those fields.
 */
using eBay.Service.Core.Soap;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Helpers;
using System;
using System.Xml.Serialization;

namespace PELNERIX.Common.DataObjects
{
    [Serializable()]
    public class AuctionItem
    {
        private string _title;
        private string _id;
        private string _currentPrice;
        private string _startPrice;
        private string _shippingCost;
        private int _bidCount;
        private DateTime _startDate;
        private DateTime _endDate;
        private string _itemURL;
        private string _imageURL;
        private string _watchGroup;
        /// <summary>
        /// Starts from the configured default site; a populate overwrites it with the listing's own
        /// site.
        /// </summary>
        private SiteCodeType _site = Settings.Default.DefaultSite;
        private DateTime _lastUpdate;
        private string _highBidder;
        private string _seller;
        private string _buyItNow;
        private int _quantitySold;
        private int _quantity;
        private string _itemLocation;
        private string _auctionDuration;
        /// <summary>
        /// Bit set of Enums.AuctionAlerts values the user wants watched; read by AlertSet.
        /// </summary>
        private int _alertFlags;
        /// <summary>
        /// False unless set through HasFullDetail; while false, none of the change setters record
        /// alerts, so a populate only fills in values.
        /// </summary>
        private bool _hasFullDetail;
        /// <summary>
        /// Bits that have fired; AlertsPendingNotification receives the same bits in a separate
        /// field, so either can be cleared without touching the other.
        /// </summary>
        private int _alertsTriggered;
        private int _alertsPendingNotification;
        private bool _hadFinalScheduledRefresh;
        private long _hitCount;
        /// <summary>
        /// Defaults to Ready; nothing in this class changes it.
        /// </summary>
        private Enums.AuctionRefreshStatus _refreshStatus = Enums.AuctionRefreshStatus.Ready;

        public long HitCount
        {
            get { return _hitCount; }
            set 
            {
                // Example: AlertFlags 64, HasFullDetail true, stored 10, new 12: bit 64 is ORed
                // into both alert fields, then 12 is stored. The value is stored whether or not an
                // alert fires.
                if (this._hasFullDetail && this._hitCount != value && this.AlertSet(Enums.AuctionAlerts.HitCountChanged))
                {
                   this.AlertsTriggered = this.AlertsTriggered | (int)Enums.AuctionAlerts.HitCountChanged;
                   this.AlertsPendingNotification = this.AlertsPendingNotification | (int)Enums.AuctionAlerts.HitCountChanged;
                }
                _hitCount = value; 
            }
        }

        public string HighBidder
        {
            get { return _highBidder; }
            set
            {
                // Plain string comparison, so a change from null to a user ID counts as a change.
                if (this._hasFullDetail && this._highBidder != value && this.AlertSet(Enums.AuctionAlerts.HighBidderChanged))
                {
                    this.AlertsTriggered = this.AlertsTriggered | (int)Enums.AuctionAlerts.HighBidderChanged;
                    this.AlertsPendingNotification = this.AlertsPendingNotification | (int)Enums.AuctionAlerts.HighBidderChanged;
                }
                _highBidder = value; 
            }
        }

        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // Unlike the other setters, this records an alert only when the quantity moves to
                // zero from a different value; a change from 5 to 3 records nothing.
                if (value == 0 && this._hasFullDetail && this._quantity != value && this.AlertSet(Enums.AuctionAlerts.QuantityEqualsZero))
                {
                    this.AlertsTriggered = this.AlertsTriggered | (int)Enums.AuctionAlerts.QuantityEqualsZero;
                    this.AlertsPendingNotification = this.AlertsPendingNotification | (int)Enums.AuctionAlerts.QuantityEqualsZero;
                }
                _quantity = value; 
            }
        }
        public int QuantitySold
        {
            get { return _quantitySold; }
            set
            {
                if (this._hasFullDetail && this._quantitySold != value && this.AlertSet(Enums.AuctionAlerts.QuantitySoldChanged))
                {
                    this.AlertsTriggered = this.AlertsTriggered | (int)Enums.AuctionAlerts.QuantitySoldChanged;
                    this.AlertsPendingNotification = this.AlertsPendingNotification | (int)Enums.AuctionAlerts.QuantitySoldChanged;
                }
                _quantitySold = value; 
            }
        }

        public string CurrentPrice
        {
            get { return _currentPrice; }
            set
            {
                // Compared as formatted text, so any difference in the currency code or amount
                // text counts as a price change.
                if (this._hasFullDetail && this._currentPrice != value && this.AlertSet(Enums.AuctionAlerts.PriceChanged))
                {
                    this.AlertsTriggered = this.AlertsTriggered | (int)Enums.AuctionAlerts.PriceChanged;
                    this.AlertsPendingNotification = this.AlertsPendingNotification | (int)Enums.AuctionAlerts.PriceChanged;
                }
                _currentPrice = value; 
            }
        }
        public int BidCount
        {
            get { return _bidCount; }
            set
            {
                if (this._hasFullDetail && this._bidCount != value && this.AlertSet(Enums.AuctionAlerts.BidCountChanged))
                {
                    this.AlertsTriggered = this.AlertsTriggered | (int)Enums.AuctionAlerts.BidCountChanged;
                    this.AlertsPendingNotification = this.AlertsPendingNotification | (int)Enums.AuctionAlerts.BidCountChanged;
                }
                _bidCount = value; 
            }
        }

        public Enums.AuctionRefreshStatus RefreshStatus
        {
            get { return _refreshStatus; }
            set { _refreshStatus = value; }
        }

        /// <summary>
        /// Computed on each read from EndDate and the local clock, so it shrinks over time and goes
        /// negative once the end has passed.
        /// </summary>
        public TimeSpan TimeLeft
        {
            get { return this.EndDate.Subtract(DateTime.Now); }
        }
        public int AlertsPendingNotification
        {
            get { return _alertsPendingNotification; }
            set { _alertsPendingNotification = value; }
        }

        public bool HadFinalScheduledRefresh
        {
            get { return _hadFinalScheduledRefresh; }
            set { _hadFinalScheduledRefresh = value; }
        }

        public bool HasFullDetail
        {
            get { return _hasFullDetail; }
            set { _hasFullDetail = value; }
        }

        public int AlertsTriggered
        {
            get { return _alertsTriggered; }
            set { _alertsTriggered = value; }
        }

        public int AlertFlags
        {
            get { return _alertFlags; }
            set { _alertFlags = value; }
        }

        public string StartPrice
        {
            get { return _startPrice; }
            set { _startPrice = value; }
        }

        public string AuctionDuration
        {
            get { return _auctionDuration; }
            set { _auctionDuration = value; }
        }

        public string ItemLocation
        {
            get { return _itemLocation; }
            set { _itemLocation = value; }
        }
        public string Seller
        {
            get { return _seller; }
            set { _seller = value; }
        }
        public string BuyItNow
        {
            get { return _buyItNow; }
            set { _buyItNow = value; }
        }
        public SiteCodeType Site
        {
            get { return _site; }
            set { _site = value; }
        }
        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
        public string WatchGroup
        {
            get { return _watchGroup; }
            set { _watchGroup = value; }
        }
        public string ShippingCost
        {
            get { return _shippingCost; }
            set { _shippingCost = value; }
        }
        public string ImageURL
        {
            get { return _imageURL; }
            set { _imageURL = value; }
        }
        public string ItemURL
        {
            get { return _itemURL; }
            set { _itemURL = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        #region Constructors

        public AuctionItem() { }
        /// <summary>
        /// Builds and fills an item straight from an eBay result; a populate failure is reported,
        /// not thrown, so the object is still returned.
        /// </summary>
        public AuctionItem(ItemType ebayItem)
            : this()
        {
            PopulateItem(ebayItem);
        }
        #endregion

        #region Constructor Logic

        /// <summary>
        /// Merges the listing into this instance and stamps LastUpdate only on success; on failure
        /// the error is reported at Display level, and fields assigned before the failure keep
        /// their new values.
        /// </summary>
        public void PopulateItem(ItemType ebayItem)
        {
            try
            {
                Transform.MergeAuctionDetails(this, ebayItem);
                this._lastUpdate = DateTime.Now;
                
            }
            catch (Exception err)
            {
                ErrorHandler.OnError(new Exception("Error: Unable to populate auction item.", err), Enums.ErrorLevel.Display);
            }
        }
        /// <summary>
        /// Example: AlertFlags 3 holds PriceChanged (1) and BidCountChanged (2); BidCountChanged
        /// gives 2 &amp; 3 = 2, true, while HighBidderChanged gives 4 &amp; 3 = 0, false. Passing
        /// None returns true for any flags, since 0 &amp; x is 0.
        /// </summary>
        public bool AlertSet(Enums.AuctionAlerts alert)
        {
            return (int)alert == ((int)alert & this.AlertFlags);
        }

        /// <summary>
        /// Same bit test as AlertSet, applied to AlertsTriggered.
        /// </summary>
        public bool AlertHasTriggered(Enums.AuctionAlerts alert)
        {
            return (int)alert == ((int)alert & this.AlertsTriggered);
        }

        #endregion

    }
}
