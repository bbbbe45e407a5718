/*
 * String names for work items, kept as constants so the code that creates a work item and the code
 * that later finds it by name use identical text. Each value is spelled exactly like its
 * constant's name.
 */
namespace PELNERIX.Common.Constants
{
    public class WorkItemNames
    {
        public const string SearchNavigator     = "SearchNavigator";
        public const string Browser             = "Browser";
        public const string SelectedSearch      = "SelectedSearch";
        public const string CategorySelector    = "CategorySelector";
        public const string StartUp             = "StartUp";
        public const string WatchNavigation     = "WatchNavigation";
        public const string WatchList           = "WatchList";
        public const string ColumnSelector      = "ColumnSelector";
        public const string Settings            = "Settings";
        public const string AuctionDetail       = "AuctionDetail";
        public const string Ticker              = "Ticker";
        public const string EmailControl        = "EmailControl";
        public const string BuildSearchTerm     = "BuildSearchTerm";
        public const string ImportAuctionsBySellerName = "ImportAuctionsBySellerName";


    }
}
