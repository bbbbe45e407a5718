/*
 * Contract letting a context menu read a list view's type and selected auctions, push selection
 * and repaint requests, and receive remove and menu-creation events.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.DataObjects;

namespace PELNERIX.CommonControls.Interfaces
{
    public interface IListViewContextMenu
    {
        ListViewTypes ListViewType { get; }
        ContextMenuStrip ListViewContextMenu { set; }
        List<AuctionItem> SelectedAuctions { get; }
        bool SelectAll { set; }
        /// <summary>
        /// Set-only, so callers can push an item through this interface but never read it back.
        /// </summary>
        AuctionItem RepaintAuctionItem { set; }
        event System.EventHandler RemoveSelected;
        event System.EventHandler CreateMenu;
    }
}
