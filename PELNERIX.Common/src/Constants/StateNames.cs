/*
 * Defines string constants whose values equal their own names, so callers share one spelling for
 * these state entries instead of repeating literals.
 */
namespace PELNERIX.Common.Constants
{
    public class StateNames
    {
        public const string Searches = "Searches";
        public const string SelectedSearch = "SelectedSearch";
        public const string SelectedURL = "SelectedURL";
        public const string SelectedAuctions = "SelectedAuctions";
        public const string SelectedWatchGroup = "SelectedWatchGroup";
        public const string UsageStatistics = "UsageStatistics";
    }
}
