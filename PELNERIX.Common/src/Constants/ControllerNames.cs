/*
 * Names the controllers as string constants, so code that registers or looks up a controller by
 * key uses one shared value.
 */
namespace PELNERIX.Common.Constants
{
    public class ControllerNames
    {
        public const string MainController = "MainController";
        public const string WatchController = "WatchController";
        public const string SearchController = "SearchController";
        public const string EmailController = "EmailController";
        public const string SettingsController = "SettingsController";
        public const string CommonControlsController = "CommonControlsController";
        public const string FeedbackController = "FeedbackController";
    }
}
