namespace PELNERIX.Common.Constants
{
    public class EventNames
    {
        /// <summary>
        /// Search and category events: selection, loading, adding, removing, detail changes,
        /// failures, state saving and retrieved images.
        /// </summary>
        public const string ShowCategorySelector = "topic://PELNERIX/ShowCategorySelector";
        public const string SearchSelected = "topic://PELNERIX/SearchSelected";
        public const string CategoryLoaded = "topic://PELNERIX/CategoryLoaded";
        public const string SearchAdded = "topic://PELNERIX/SearchAdded";
        public const string SearchRemoved = "topic://PELNERIX/SearchRemoved";
        public const string SearchDetailChanged = "topic://PELNERIX/SearchDetailChanged";
        public const string SearchFailed = "topic://PELNERIX/SearchFailed";
        public const string SaveState = "topic://PELNERIX/SaveState";
        public const string URLSelected = "topic://PELNERIX/URLSelected";
        public const string ImageRetrieved = "topic://PELNERIX/ImageRetreived";
        
        /// <summary>
        /// Watch list updates and the column selection, ordering and grouping events shared by list
        /// views.
        /// </summary>
        public const string WatchListUpdated = "topic://PELNERIX/WatchListUpdated";
        public const string WatchListSelected = "topic://PELNERIX/WatchListSelected";
        public const string ColumnSelectorRequested = "topic://PELNERIX/ColumnSelectorRequested";
        public const string ColumnSequenceChanged = "topic://PELNERIX/ColumnSequenceChanged";
        public const string ColumnSelectCancelled = "topic://PELNERIX/ColumnSelectCancelled";
        public const string ListGroupingChanged = "topic://PELNERIX/ListGroupingChanged";

        /// <summary>
        /// Toolbar clicks, opening and closing auction detail views, and status alerts from the
        /// queue service.
        /// </summary>
        public const string ToolbarButtonClicked = "topic://PELNERIX/ToolbarButtonClicked";
        public const string AuctionDetailViewRequested = "topic://PELNERIX/AuctionDetailViewRequested";
        public const string CloseDetailView = "topic://PELNERIX/CloseDetailView";
        public const string QueueServiceStatusAlert = "topic://PELNERIX/QueueServiceStatusAlert";

        /// <summary>
        /// Smart part activation plus the ticker and notification messages and their clearing.
        /// </summary>
        public const string SmartPartActivated = "topic://PELNERIX/SmartPartActivated";
        public const string TickerMessageClicked = "topic://PELNERIX/TickerMessageClicked";
        public const string TickerSettingsChanged = "topic://PELNERIX/TickerSettingsChanged";
        public const string NotificationAlertEvent = "topic://PELNERIX/NotificationAlertEvent";
        public const string ClearAllTickerMessages = "topic://PELNERIX/ClearAllTickerMessages";
        public const string AlertsTriggersCleared = "topic://PELNERIX/AlertsTriggersCleared";

        /// <summary>
        /// Lifecycle topics that stop or start background services and restore the shell window.
        /// </summary>
        public const string StopServices = "topic://PELNERIX/StopServices";
        public const string StartServices = "topic://PELNERIX/StartServices";
        public const string RestoreShell = "topic://PELNERIX/RestoreShell";

        public const string EbayOfficialTimeReceived = "topic://PELNERIX/EbayOfficalTimeReceived";
        public const string eBayCategoryVersionChanged = "topic://PELNERIX/eBayCategoryVersionChanged";
        public const string ImportBySellerIDFinished = "topic://PELNERIX/ImportBySellerIDFinished";
        public const string EmailStateDataChanged = "topic://PELNERIX/EmailStateDataChanged";
        /// <summary>
        /// This is an event topic, separate from the command key of the same name in CommandNames;
        /// the two values differ and are not interchangeable.
        /// </summary>
        public const string CheckEmailNow = "topic://PELNERIX/CheckEmailNow";
        public const string EmailRepeatDurationChanged = "topic://PELNERIX/EmailRepeatDurationChanged";
        public const string ResizeBottomWorkSpace = "topic://PELNERIX/ResizeBottomWorkSpace";
        public const string SearchTermBuilderComplete = "topic://PELNERIX/SearchTermBuilderComplete";
        public const string GetSellerEventsFinished = "topic://PELNERIX/GetSellerEventsFinished";
        public const string NewVersionAvailable = "topic://PELNERIX/NewVersionAvailable";
        public const string WatchGroupDeleted = "topic://PELNERIX/WatchGroupDeleted";
        public const string ExcludeAuctionsFromSearch = "topic://PELNERIX/ExcludeAuctionsFromSearch";
    }
}
