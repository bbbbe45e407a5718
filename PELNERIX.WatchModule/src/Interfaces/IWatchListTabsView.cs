/*
 * Tab view contract: callers set its title and reach its tab workspace.
 */
#region Using Directives

using Microsoft.Practices.CompositeUI.WinForms;

#endregion

namespace PELNERIX.WatchModule.Interfaces
{
    interface IWatchListTabsView
    {
        string TitleText { set; }
        TabWorkspace TabWorkspace { get; }
    }
}
