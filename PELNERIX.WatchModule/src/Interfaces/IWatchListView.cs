/*
 * Watch-list view contract with write-only members: callers hand it a parent WorkItem, list name,
 * auctions, and visibility and population flags.
 */
using System.Collections.Generic;
using PELNERIX.Common.DataObjects;

namespace PELNERIX.WatchModule.Interfaces
{
    interface IWatchListView
    {
        Microsoft.Practices.CompositeUI.WorkItem ParentWorkItem { set; }
        string WatchListName { set; } 
        List<AuctionItem> Auctions { set; }
        bool ListVisible  { set; }
        bool PopulateListView  { set; }
    }
}
