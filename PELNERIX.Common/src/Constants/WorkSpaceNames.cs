/*
 * String names for the shell's workspaces, kept as constants so the code that shows views in a
 * workspace and the control that owns it refer to it by the same text.
 */
namespace PELNERIX.Common.Constants
{
    public class WorkSpaceNames
    {
        //Control.ControlName
        public const string LeftWorkSpace               = "LeftWorkSpace";
        public const string RightWorkSpace              = "RightWorkSpace";
        public const string BottomWorkSpace             = "BottomWorkSpace";
        public const string SearchTabbedWorkSpace       = "SearchTabbedWorkSpace";
        public const string WatchListWorkSpace          = "WatchListWorkSpace";
        public const string SettingsTabbedWorkSpace     = "SetiingsTabbedWorkSpace";
        public const string DetailTabbedWorkSpace       = "DetailTabbedWorkSpace";
        public const string SearchNavTabbedWorkSpace   = "SearchNavTabbedWorkSpace";
    }
}
