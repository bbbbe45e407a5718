/*
 * View contract: callers read the selected seller, push seller names, status and importing state,
 * and subscribe to start, stop and cancel events.
 */
#region Using Directives

using System;
using System.Collections.Specialized;

#endregion

namespace PELNERIX.WatchModule.Interfaces
{
    interface IImportAuctionsBySellerView
    {
        string SelectedSellerName { get; }
        StringCollection SellerNames { set; }
        string Status { set; }
        bool IsImporting { set; }
        event EventHandler StartImport;
        event EventHandler StopImport;
        event EventHandler Cancel;
    }
}
