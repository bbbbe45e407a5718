/*
 * Holds the settings and latest results of one saved search: term, category, site, price range,
 * sort order, location, store and seller filters, scheduling and alert options. Each instance gets
 * its own Id from a new GUID when constructed, and Id has no setter. Results is created on first
 * read, while the seller and excluded-auction lists stay null until assigned. Most members are
 * plain get/set pairs with no validation.
 */
using System;
using System.Collections.Generic;
using eBay.Service.Core.Soap;
using PELNERIX.Common.Helpers;

namespace PELNERIX.Common.DataObjects
{
    /// <summary>
    /// Serializable lets the runtime serialize every field, so serializing a Search also serializes
    /// the category, result items and string lists it references.
    /// </summary>
    [Serializable]
    public class Search
    {
        #region Private Members

        private string _id;
        private string _term;
        private string _title;
        private DateTime _lastRan;
        private Category _category;
        private List<AuctionItem> _results;

        private SiteCodeType _site;
        /// <summary>
        /// A new search repeats every five minutes unless RepeatDuration is assigned; the setter
        /// accepts any TimeSpan, zero and negative included.
        /// </summary>
        private TimeSpan _repeatDuration = new TimeSpan(0, 5, 0);
        private bool _searchDescription;
        private bool _aceptsPayPal;
        /// <summary>
        /// Both price bounds start at 0, and nothing here requires PriceFrom to be at most PriceTo.
        /// </summary>
        private double _priceFrom;
        private double _priceTo;
        private SearchSortOrderCodeType _sortOrder;
        private bool _isScheduled;
        private CountryCodeType _locationFilter;
        private bool _useLocationFilter;
        private bool _alertOnSearchComplete;
        private bool _alertOnlyWithResults;
        private string _storeFilter;
        /// <summary>
        /// These three lists start null and, unlike Results, are never created on demand, so
        /// readers must handle null.
        /// </summary>
        private  List<string> _sellersExcluded = null;
        private List<string> _sellersIncluded = null;
        private List<string> _excludedAuctions = null;
        #endregion

        #region Consturctors

        public Search()
        {
            // The only place the id is set; with no setter it stays fixed for the object's
            // lifetime.
            _id = Guid.NewGuid().ToString();
        }
        #endregion

        #region Properties

        public List<string> ExcludedAuctions
        {
            get { return _excludedAuctions; }
            set { _excludedAuctions = value; }
        }
        public List<string> SellersIncluded
        {
            get { return _sellersIncluded; }
            set { _sellersIncluded = value; }
        }
        public List<string> SellersExcluded
        {
            get { return _sellersExcluded; }
            set { _sellersExcluded = value; }
        }
        public string StoreFilter
        {
            get { return _storeFilter; }
            set { _storeFilter = value; }
        }

        public bool AlertOnSearchComplete
        {
            get { return _alertOnSearchComplete; }
            set { _alertOnSearchComplete = value; }
        }

        public bool AlertOnlyWithResults
        {
            get { return _alertOnlyWithResults; }
            set { _alertOnlyWithResults = value; }
        }


        public bool UseLocationFilter
        {
            get { return _useLocationFilter; }
            set { _useLocationFilter = value; }
        }

        public CountryCodeType LocationFilter
        {
            get { return _locationFilter; }
            set { _locationFilter = value; }
        }

        public bool IsScheduled
        {
            get { return _isScheduled; }
            set { _isScheduled = value; }
        }

        public TimeSpan RepeatDuration
        {
            get { return _repeatDuration; }
            set { _repeatDuration = value; }
        }

        public SearchSortOrderCodeType SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public double PriceFrom
        {
            get { return _priceFrom; }
            set { _priceFrom = value; }
        }

        public double PriceTo
        {
            get { return _priceTo; }
            set { _priceTo = value; }
        }

        public bool AcceptsPayPal
        {
            get { return _aceptsPayPal; }
            set { _aceptsPayPal = value; }
        }

        public bool SearchDescription
        {
            get { return _searchDescription; }
            set { _searchDescription = value; }
        }

        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Holds DateTime.MinValue until a value is assigned.
        /// </summary>
        public DateTime LastRan
        {
            get { return _lastRan; }
            set { _lastRan = value; }
        }
        public SiteCodeType Site
        {
            get { return _site; }
            set { _site = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string Term
        {
            get { return _term; }
            set { _term = value; }
        }
        public Category Category
        {
            get { return _category; }
            set { _category = value; }
        }
        public List<AuctionItem> Results
        {
            get 
            {
                // Assigning null and then reading yields a fresh empty list, so this getter never
                // returns null.
                this._results ??= new List<AuctionItem>();

                return _results; 
            }
            set { _results = value; }
        }



        #endregion
    }
}
