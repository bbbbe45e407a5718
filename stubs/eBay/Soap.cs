// Stands in for the eBay .NET SDK (eBay.Service.Core.Soap): the data types the program reads and
// builds, written from its callers.
using System;
using System.Collections.Generic;
using eBay.Service.Core.Sdk;

namespace eBay.Service.Core.Soap
{
    public enum SiteCodeType { US, Canada, UK, Australia, Austria, Belgium_French, France, Germany, Italy, Belgium_Dutch, Netherlands, Spain, Switzerland, Taiwan, eBayMotors, HongKong, Singapore, India, China, Ireland, Malaysia, Philippines, Poland, Sweden, CanadaFrench, CustomCode }

    // ISO 3166 two-letter codes, plus Other and CustomCode.
    public enum CountryCodeType
    {
        AD, AE, AF, AG, AI, AL, AM, AO, AQ, AR, AS, AT, AU, AW, AX, AZ, BA, BB, BD, BE, BF, BG, BH, BI, BJ, BL, BM, BN, BO, BQ, BR, BS, BT, BV, BW, BY, BZ,
        CA, CC, CD, CF, CG, CH, CI, CK, CL, CM, CN, CO, CR, CU, CV, CW, CX, CY, CZ, DE, DJ, DK, DM, DO, DZ, EC, EE, EG, EH, ER, ES, ET, FI, FJ, FK, FM, FO, FR,
        GA, GB, GD, GE, GF, GG, GH, GI, GL, GM, GN, GP, GQ, GR, GS, GT, GU, GW, GY, HK, HM, HN, HR, HT, HU, ID, IE, IL, IM, IN, IO, IQ, IR, IS, IT, JE, JM, JO, JP,
        KE, KG, KH, KI, KM, KN, KP, KR, KW, KY, KZ, LA, LB, LC, LI, LK, LR, LS, LT, LU, LV, LY, MA, MC, MD, ME, MF, MG, MH, MK, ML, MM, MN, MO, MP, MQ, MR, MS, MT, MU, MV, MW, MX, MY, MZ,
        NA, NC, NE, NF, NG, NI, NL, NO, NP, NR, NU, NZ, OM, PA, PE, PF, PG, PH, PK, PL, PM, PN, PR, PS, PT, PW, PY, QA, RE, RO, RS, RU, RW, SA, SB, SC, SD, SE, SG, SH, SI, SJ, SK, SL, SM, SN, SO, SR, SS, ST, SV, SX, SY, SZ,
        TC, TD, TF, TG, TH, TJ, TK, TL, TM, TN, TO, TR, TT, TV, TW, TZ, UA, UG, UM, US, UY, UZ, VA, VC, VE, VG, VI, VN, VU, WF, WS, YE, YT, ZA, ZM, ZW, Other, CustomCode
    }

    /// <summary>
    /// These are far fewer currencies than the real enum holds. A currency attribute outside them
    /// makes the marketplace file fail to load with error 10007.
    /// </summary>
    public enum CurrencyCodeType { USD, CAD, GBP, AUD, EUR, CHF, CNY, HKD, INR, MYR, PHP, PLN, SEK, SGD, TWD, CustomCode }
    public enum SearchSortOrderCodeType { SortByEndDate, SortByStartDate, SortByCurrentBidAsc, SortByCurrentBidDesc, SortByBidCountAsc, SortByBidCountDesc, CustomCode }
    public enum ListingTypeCodeType { Unknown, Auction, FixedPriceItem, StoresFixedPrice, CustomCode }
    public enum DetailLevelCodeType { ReturnAll, ReturnSummary, CustomCode }
    public enum SearchFlagsCodeType { SearchInDescription, PayPalBuyerPaymentOption, CustomCode }
    public enum StoreSearchCodeType { AllItemsInTheStore, CustomCode }
    public enum ItemLocationCodeType { ItemLocatedIn, ItemAvailableIn, CustomCode }

    public class Int32Collection : List<int> { }
    public class DetailLevelCodeTypeCollection : List<DetailLevelCodeType> { }
    public class SearchFlagsCodeTypeCollection : List<SearchFlagsCodeType> { }
    public class ItemTypeCollection : List<ItemType> { }
    public class CategoryTypeCollection : List<CategoryType> { }
    public class SearchResultItemTypeCollection : List<SearchResultItemType> { }
    public class ErrorTypeCollection : List<ErrorType> { }
    public class ShippingServiceOptionsTypeCollection : List<ShippingServiceOptionsType> { }

    public class AmountType
    {
        public CurrencyCodeType currencyID { get; set; }
        public double Value { get; set; }
    }

    public class UserType { public string UserID { get; set; } }

    public class SellingStatusType
    {
        public AmountType CurrentPrice { get; set; }
        public int BidCount { get; set; }
        public UserType HighBidder { get; set; }
        public int QuantitySold { get; set; }
    }

    public class ListingDetailsType
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string ViewItemURL { get; set; }
    }

    public class ShippingServiceOptionsType { public AmountType ShippingServiceCost { get; set; } }

    public class ShippingDetailsType
    {
        public AmountType DefaultShippingCost { get; set; }
        public ShippingServiceOptionsTypeCollection ShippingServiceOptions { get; set; }
    }

    public class PictureDetailsType
    {
        public string GalleryURL { get; set; }
        public StringCollection PictureURL { get; set; }
    }

    public class ItemType
    {
        public string ItemID { get; set; }
        public SiteCodeType Site { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public UserType Seller { get; set; }
        public CategoryType PrimaryCategory { get; set; }
        public ListingTypeCodeType ListingType { get; set; }
        public SellingStatusType SellingStatus { get; set; }
        public AmountType StartPrice { get; set; }
        public AmountType BuyItNowPrice { get; set; }
        public CurrencyCodeType Currency { get; set; }
        public int Quantity { get; set; }
        public long HitCount { get; set; }
        public ShippingDetailsType ShippingDetails { get; set; }
        public PictureDetailsType PictureDetails { get; set; }
        public ListingDetailsType ListingDetails { get; set; }
        public string ListingDuration { get; set; }
        public string Location { get; set; }
        public CountryCodeType Country { get; set; }
        public bool CountrySpecified { get; set; }
        // Kept by the marketplace for its filters.
        internal string StoreName;
        internal bool PayPal;
        internal DateTime LastChange;
    }

    public class CategoryType
    {
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public int CategoryLevel { get; set; }
        public bool LeafCategory { get; set; }
        public StringCollection CategoryParentID { get; set; }
    }

    public class SearchResultItemType { public ItemType Item { get; set; } }

    public class ErrorType
    {
        public string ErrorCode { get; set; }
        public string ShortMessage { get; set; }
        public string LongMessage { get; set; }
    }

    public class PaginationType
    {
        public int EntriesPerPage { get; set; }
        public int PageNumber { get; set; }
    }

    public class PaginationResultType
    {
        public int TotalNumberOfEntries { get; set; }
        public int TotalNumberOfPages { get; set; }
    }

    public class TimeFilter
    {
        public TimeFilter() { }
        public TimeFilter(DateTime timeFrom, DateTime timeTo) { TimeFrom = timeFrom; TimeTo = timeTo; }
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class SearchStoreFilterType
    {
        public string StoreName { get; set; }
        public StoreSearchCodeType StoreSearch { get; set; }
        public bool StoreSearchSpecified { get; set; }
    }

    public class PriceRangeFilterType
    {
        public AmountType MinPrice { get; set; }
        public AmountType MaxPrice { get; set; }
    }

    public class SearchLocationFilterType
    {
        public CountryCodeType CountryCode { get; set; }
        public bool CountryCodeSpecified { get; set; }
        public ItemLocationCodeType ItemLocation { get; set; }
        public bool ItemLocationSpecified { get; set; }
    }

    public class UserIdFilterType
    {
        public StringCollection IncludeSellers { get; set; }
        public StringCollection ExcludeSellers { get; set; }
    }
}
