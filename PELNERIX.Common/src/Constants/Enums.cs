/*
 * Groups the enumerations shared across the application inside one class, so they are referenced
 * as Enums.ErrorLevel, Enums.AuctionAlerts and so on.
 */
namespace PELNERIX.Common.Constants
{
    public class Enums
    {
        public enum ErrorLevel
        { 
            Log     = 1,
            Display = 2,
            Fatal   = 3
        }
        public enum ScrollSpeeds
        {
            Slow    = 72,
            Normal  = 27,
            Fast    = 9
        }

        public enum AlertTypes
        { 
            StatusAlert = 1,
            NotificationAlert = 2,
            EbayRequestStatusAlert = 3,
            WebRequestsStatusAlert = 4
        }
        
        /// <summary>
        /// Each member except None is a distinct bit, so several combine in one int field such as
        /// AuctionItem.AlertFlags, and AuctionItem.AlertSet tests one with a mask; for example 1 |
        /// 4 = 5 holds PriceChanged and HighBidderChanged.
        /// </summary>
        public enum AuctionAlerts //bitwise flags
        {
            None            = 0,
            PriceChanged    = 1,
            BidCountChanged = 2,
            HighBidderChanged  = 4,
            AuctionEnded    = 8,
            AbountToEnd     = 16,
            QuantitySoldChanged = 32,
            HitCountChanged = 64,
            QuantityEqualsZero = 128
        }
        public enum AuctionRefreshStatus
        {
            Ready       = 1,
            Refreshing  = 2,
            Failed      = 3
        }

        public enum ListViewTypes
        {
            SearchResults   = 1,
            WatchList       = 2
        }

    }
}
