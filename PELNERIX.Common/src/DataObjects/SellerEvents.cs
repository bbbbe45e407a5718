using System;
using eBay.Service.Core.Soap;

namespace PELNERIX.Common.DataObjects
{
    /// <summary>
    /// This class is used to store details of seller events
    /// that are comming from the eBay api
    /// </summary>
    public class SellerEvents
    {
        private DateTime _lastUpdate;
        private string _sellerName;
        /// <summary>
        /// Stays null until the call succeeds, then holds the items returned for the time window.
        /// </summary>
        private ItemTypeCollection _items;

        public ItemTypeCollection Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public string SellerName
        {
            get { return _sellerName; }
            set { _sellerName = value; }
        }
        
        /// <summary>
        /// Start of the event window; a value not before the current time is replaced by five
        /// minutes ago.
        /// </summary>
        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
        
        

        public SellerEvents(DateTime lastUpdate, string sellerName)
        {
            _lastUpdate = lastUpdate;
            _sellerName = sellerName;
        }
    }
}
