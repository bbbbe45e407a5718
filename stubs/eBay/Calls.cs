// Stands in for the eBay .NET SDK (eBay.Service.Call): the calls the program makes, each answered
// from the local marketplace file according to the request.
using System;
using System.Collections.Generic;
using System.Linq;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;

namespace eBay.Service.Call
{
    public class GeteBayOfficialTimeCall : ApiCall
    {
        public GeteBayOfficialTimeCall(ApiContext apiContext) : base(apiContext) { }

        /// <summary>The current time in UTC.</summary>
        public DateTime GeteBayOfficialTime()
        {
            Open();
            // The time comes from this machine's clock, unlike the real call, which returns the
            // time kept by eBay's servers; the Open call before it only reads the marketplace file
            // and applies its latency or timeout.
            return DateTime.UtcNow;
        }
    }

    public class GetItemCall : ApiCall
    {
        public GetItemCall(ApiContext apiContext) : base(apiContext) { }

        public ItemType GetItem(string itemID)
        {
            ItemType item = Open().Items.FirstOrDefault(i => i.ItemID == itemID);
            if (item == null)
                throw new ApiException("Item " + itemID + " is invalid, not activated, or no longer in the database.", "17");
            return item;
        }
    }

    public class GetCategoriesCall : ApiCall
    {
        public GetCategoriesCall(ApiContext apiContext) : base(apiContext) { }

        public bool ViewAllNodes { get; set; }
        /// <summary>Deepest level returned (top level is 1); 0 for all.</summary>
        public int LevelLimit { get; set; }
        public StringCollection CategoryParent { get; set; }
        public string CategoryVersionResponse { get; private set; }

        /// <summary>
        /// The site's categories (the parents given and their descendants) down to LevelLimit;
        /// leaves only unless ViewAllNodes; none without DetailLevel ReturnAll (version only).
        /// </summary>
        public CategoryTypeCollection GetCategories()
        {
            Marketplace market = Open();
            CategoryVersionResponse = market.CategoryVersion;
            CategoryTypeCollection result = new CategoryTypeCollection();
            if (!DetailLevelList.Contains(DetailLevelCodeType.ReturnAll))
                return result;

            HashSet<string> within = null;
            if (CategoryParent != null && CategoryParent.Count > 0)
            {
                within = new HashSet<string>();
                foreach (string id in CategoryParent)
                    within.UnionWith(market.CategoryTree(ApiContext.Site, id));
            }
            result.AddRange(market.Categories(ApiContext.Site).Where(c => (within == null || within.Contains(c.CategoryID))
                && (LevelLimit <= 0 || c.CategoryLevel <= LevelLimit) && (ViewAllNodes || c.LeafCategory)));
            return result;
        }
    }

    public class GetSearchResultsCall : ApiCall
    {
        public GetSearchResultsCall(ApiContext apiContext) : base(apiContext) { }

        public SearchFlagsCodeTypeCollection SearchFlagsList { get; set; }
        public SearchStoreFilterType StoreSearchFilter { get; set; }
        public PriceRangeFilterType PriceRangeFilter { get; set; }
        public SearchLocationFilterType SearchLocationFilter { get; set; }
        public UserIdFilterType UserIdFilter { get; set; }
        public string CategoryID { get; set; }
        public SearchSortOrderCodeType Order { get; set; }
        public PaginationType Pagination { get; set; }
        public PaginationResultType PaginationResult { get; private set; }

        /// <summary>Active listings of the context's site that match the query and every filter set.</summary>
        public SearchResultItemTypeCollection GetSearchResults(string query)
        {
            Marketplace market = Open();
            SiteCodeType site = ApiContext.Site;
            bool inDescription = SearchFlagsList != null && SearchFlagsList.Contains(SearchFlagsCodeType.SearchInDescription);
            bool payPal = SearchFlagsList != null && SearchFlagsList.Contains(SearchFlagsCodeType.PayPalBuyerPaymentOption);
            HashSet<string> categories = string.IsNullOrEmpty(CategoryID) || CategoryID == "0" ? null : market.CategoryTree(site, CategoryID);
            double min = PriceRangeFilter != null && PriceRangeFilter.MinPrice != null ? PriceRangeFilter.MinPrice.Value : 0;
            double max = PriceRangeFilter != null && PriceRangeFilter.MaxPrice != null ? PriceRangeFilter.MaxPrice.Value : 0;
            SearchLocationFilterType location = SearchLocationFilter;
            bool byCountry = location != null && location.CountryCodeSpecified && (!location.ItemLocationSpecified || location.ItemLocation == ItemLocationCodeType.ItemLocatedIn);
            string store = StoreSearchFilter == null ? null : StoreSearchFilter.StoreName;
            StringCollection included = UserIdFilter == null ? null : UserIdFilter.IncludeSellers;
            StringCollection excluded = UserIdFilter == null ? null : UserIdFilter.ExcludeSellers;
            Func<StringCollection, string, bool> listed = (list, seller) => list.Any(s => string.Equals(s, seller, StringComparison.OrdinalIgnoreCase));

            IEnumerable<ItemType> found = market.Items.Where(i => i.Site == site && market.IsActive(i)
                && Marketplace.Matches(query, inDescription ? i.Title + " " + i.Description : i.Title)
                && (categories == null || categories.Contains(i.PrimaryCategory.CategoryID))
                && (!payPal || i.PayPal)
                && (min <= 0 || i.SellingStatus.CurrentPrice.Value >= min)
                && (max <= 0 || i.SellingStatus.CurrentPrice.Value <= max)
                && (!byCountry || (i.CountrySpecified && i.Country == location.CountryCode))
                && (string.IsNullOrEmpty(store) || string.Equals(i.StoreName, store, StringComparison.OrdinalIgnoreCase))
                && (included == null || included.Count == 0 || listed(included, i.Seller.UserID))
                && (excluded == null || !listed(excluded, i.Seller.UserID)));

            switch (Order)
            {
                case SearchSortOrderCodeType.SortByStartDate: found = found.OrderByDescending(i => i.ListingDetails.StartTime); break;
                case SearchSortOrderCodeType.SortByCurrentBidAsc: found = found.OrderBy(i => i.SellingStatus.CurrentPrice.Value); break;
                case SearchSortOrderCodeType.SortByCurrentBidDesc: found = found.OrderByDescending(i => i.SellingStatus.CurrentPrice.Value); break;
                case SearchSortOrderCodeType.SortByBidCountAsc: found = found.OrderBy(i => i.SellingStatus.BidCount); break;
                case SearchSortOrderCodeType.SortByBidCountDesc: found = found.OrderByDescending(i => i.SellingStatus.BidCount); break;
                case SearchSortOrderCodeType.CustomCode: break;
                default: found = found.OrderBy(i => i.ListingDetails.EndTime); break;
            }

            PaginationResultType pages;
            SearchResultItemTypeCollection result = new SearchResultItemTypeCollection();
            result.AddRange(Marketplace.Page(found.ToList(), Pagination, out pages).Select(i => new SearchResultItemType { Item = i }));
            PaginationResult = pages;
            return result;
        }
    }

    public class GetSellerListCall : ApiCall
    {
        public GetSellerListCall(ApiContext apiContext) : base(apiContext) { }

        public string UserID { get; set; }
        public DateTime EndTimeFrom { get; set; }
        public DateTime EndTimeTo { get; set; }
        /// <summary>1: by end time ascending; 2: descending; else file order.</summary>
        public int Sort { get; set; }
        public PaginationType Pagination { get; set; }
        public PaginationResultType PaginationResult { get; private set; }

        /// <summary>One page of the seller's listings ending in the window; an unknown seller fails with 21.</summary>
        public ItemTypeCollection GetSellerList()
        {
            DateTime from = Marketplace.Utc(EndTimeFrom), to = Marketplace.Utc(EndTimeTo);
            IEnumerable<ItemType> found = Open().SellerItems(UserID, "21").Where(i =>
                (EndTimeFrom == default(DateTime) || i.ListingDetails.EndTime >= from)
                && (EndTimeTo == default(DateTime) || i.ListingDetails.EndTime <= to));
            if (Sort == 1)
                found = found.OrderBy(i => i.ListingDetails.EndTime);
            else if (Sort == 2)
                found = found.OrderByDescending(i => i.ListingDetails.EndTime);

            PaginationResultType pages;
            ItemTypeCollection result = new ItemTypeCollection();
            result.AddRange(Marketplace.Page(found.ToList(), Pagination, out pages));
            PaginationResult = pages;
            return result;
        }
    }

    public class GetSellerEventsCall : ApiCall
    {
        public GetSellerEventsCall(ApiContext apiContext) : base(apiContext) { }

        public string UserID { get; set; }

        /// <summary>The seller's listings last changed in the window; an unknown seller fails with 904.</summary>
        public ItemTypeCollection GetSellerEvents(TimeFilter modTimeFilter)
        {
            DateTime from = Marketplace.Utc(modTimeFilter.TimeFrom), to = Marketplace.Utc(modTimeFilter.TimeTo);
            ItemTypeCollection result = new ItemTypeCollection();
            result.AddRange(Open().SellerItems(UserID, "904").Where(i => i.LastChange >= from && i.LastChange <= to));
            return result;
        }
    }
}
