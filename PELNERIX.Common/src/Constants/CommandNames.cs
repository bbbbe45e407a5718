/*
 * Defines the string keys that name UI commands, so the code that registers a command and the code
 * that invokes it share one constant instead of repeating a literal. Keys are matched by their
 * exact text, so changing a value changes which registration a caller reaches.
 */
namespace PELNERIX.Common.Constants
{
    /// <summary>
    /// Holds only public constants, grouped by area: search list actions, workspace views, bulk
    /// search and watch actions, help and about forms, and email and tool views.
    /// </summary>
    public class CommandNames
    {
        public const string SaveToXL = "SaveToXL";
        public const string NewSearch = "NewSearh";
        public const string RemoveSearch = "RemoveSearh";
        public const string Exit = "Exit";
        public const string SearchSelectedNow = "SearchSelectedNow";
        public const string ClearSelectedSearchResults = "ClearSelectedSearchResults";
        public const string SelectSearchListColumns = "SelectSearchListColumns";
        public const string SelectWatchListColumns = "SelectWatchListColumns";

        public const string ShowStartUpViews = "ShowStartUpViews";
        public const string ShowSearchViews = "ShowSearchViews";
        public const string ShowWatchViews = "ShowWatchViews";
        public const string ShowDetailsViews = "ShowDetailsViews";
        public const string ShowSettingsViews = "ShowSettingsViews";
        public const string CloseAllDetailViews = "CloseAllDetailViews";

        public const string SearchAllNow = "SearchAllNow";
        public const string ClearAllSearchResults = "ClearAllSearchResults";

        public const string RefreshAllWatchedItems = "RefreshAllWatchedItems";
        public const string ClearAllWatchedItems = "ClearAllWatchedItems";

        public const string OpenHelpPage = "OpenHelpPage";
        public const string ShowAboutForm = "ShowAboutForm";
        public const string ShowValidationForm = "ShowValidationForm";

        public const string ShowEmailView = "ShowEmailView";
        public const string CheckEmailNow = "CheckEmailNow";
        public const string ClearPendingEmailAlerts = "ClearPendingEmailAlerts";
        public const string ShowSearchTermBuilder = "ShowSearchTermBuilder";
        public const string ShowImportBySellerView = "ShowImportBySellerView";
        public const string ShowFeedbackView = "ShowFeedbackView";
        
    }
}
