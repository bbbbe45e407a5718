/*
 * Builds and drives the right-click menu of an auction list view. The view raises CreateMenu, and
 * BuildContextMenu assembles a new ContextMenuStrip whose items depend on the view's ListViewType,
 * the current watch groups and the grouping setting. Clicks come back to menu_Click or to the two
 * alert handlers. These read the view's SelectedAuctions, change those items or call the injected
 * services, and publish EventBroker topics for other parts of the application. Dispatch is by the
 * clicked item's Text, so menu labels and the case strings that match them must stay identical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELNERIX.CommonControls.Interfaces;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.Services;
using PELNERIX.Common.Abstracts;
using PELNERIX.Common.DataObjects;
using System.Windows.Forms;
using PELNERIX.Common.Properties;
using PELNERIX.Common;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.Helpers;

namespace PELNERIX.CommonControls.Presenters
{
    public class MenuController
    {
        /// <summary>
        /// The view is both the source of the selected auctions and the target that receives the
        /// built menu.
        /// </summary>
        private IListViewContextMenu _view;
        private ImageService _imageService;
        private WatchedAuctionsService _watchedAuctionsService;
        private EbayWebQueueService _ebayWebQueueService;
        private AlerterService _alerterService;

        #region Dependancy Injection Members
        /// <summary>
        /// These services are filled by the CompositeUI builder after construction.
        /// BuildContextMenu and the handlers use them directly, so they must be set before the view
        /// raises CreateMenu or any click arrives.
        /// </summary>
        [ServiceDependency]
        public AlerterService AlerterService
        {
            get { return _alerterService; }
            set { _alerterService = value; }
        }

        [ServiceDependency]
        public ImageService ImageService
        {
            get { return _imageService; }
            set { _imageService = value; }
        }

        [ServiceDependency]
        public WatchedAuctionsService WatchedAuctionsService
        {
            get { return _watchedAuctionsService; }
            set { _watchedAuctionsService = value; }
        }

        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return _ebayWebQueueService; }
            set { _ebayWebQueueService = value; }
        }
        #endregion

        #region Event Publication Members

        /// <summary>
        /// The EventBroker routes each published event to subscribers of the same topic string. The
        /// handlers check for null first, so with no subscriber an action only changes local state
        /// or posts a status line.
        /// </summary>
        [EventPublication("topic://PELNERIX/URLSelected")]
        public event EventHandler<DataEventArgs<string>> AuctionItemURLSelected;

        [EventPublication("topic://PELNERIX/AuctionDetailViewRequested")]
        public event EventHandler<DataEventArgs<AuctionItem[]>> AuctionDetailViewRequested;

        [EventPublication("topic://PELNERIX/AlertsTriggersCleared")]
        public event EventHandler<DataEventArgs<List<AuctionItem>>> ClearTriggeredAlerts;

        [EventPublication("topic://PELNERIX/WatchListUpdated")]
        public event EventHandler WatchListUpdated;

        [EventPublication("topic://PELNERIX/ColumnSelectorRequested")]
        public event EventHandler<DataEventArgs<ListViewTypes>> ColumnSelectorRequested;

        [EventPublication("topic://PELNERIX/ListGroupingChanged")]
        public event EventHandler ListGroupingChanged;

        [EventPublication("topic://PELNERIX/ExcludeAuctionsFromSearch")]
        public event EventHandler<DataEventArgs<AuctionItem[]>> ExcludeAuctionsFromSearch;
        #endregion

        #region Public Members

        /// <summary>
        /// Setting this does not move the RemoveSelected and CreateMenu handlers. Those stay
        /// attached to the view passed to the constructor.
        /// </summary>
        public IListViewContextMenu View
        {
            get { return _view; }
            set { _view = value; }
        }

        #endregion

        #region Constructor and Initialization
        /// <summary>
        /// Subscribes to the view's two requests. RemoveSelected lets the view run the same removal
        /// as the "Remove From Watch List" menu item.
        /// </summary>
        public MenuController(IListViewContextMenu view)
        {
            _view = view;
            _view.RemoveSelected += new EventHandler(_view_RemoveSelected);
            _view.CreateMenu += new EventHandler(_view_CreateMenu);
        }
        /// <summary>
        /// The menu is rebuilt on every request, so new watch groups and a changed grouping setting
        /// show up the next time the menu opens.
        /// </summary>
        void _view_CreateMenu(object sender, EventArgs e)
        {
            _view.ListViewContextMenu = BuildContextMenu(_view.ListViewType);
        }
        void _view_RemoveSelected(object sender, EventArgs e)
        {
            RemoveFromWatchList();
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// Items common to every view come first. SearchResults adds the exclude item, and
        /// WatchList adds removal, the two alert submenus and "Clear Triggered Alerts". Every view
        /// ends with Refresh, Select Columns and the grouping toggle. The parents "Add To Watch",
        /// "Enable Alerts" and "Disable Alerts" have no Click handler, so clicking them only opens
        /// their dropdowns.
        /// </summary>
        private ContextMenuStrip BuildContextMenu(ListViewTypes listViewType)
        {
            ContextMenuStrip cm = new ContextMenuStrip();
            ToolStripMenuItem subMenu = null;
            ToolStripMenuItem groupMenu = null;

            //Add General Items
            // Browse Auction
            subMenu = new ToolStripMenuItem("Browse Auction Web Page");
            subMenu.Click += menu_Click;
            cm.Items.Add(subMenu);
            // Details
            subMenu = new ToolStripMenuItem("View Detail");
            subMenu.Image = ImageService.GetEmbeddedImage("Tablet16x16.bmp");
            subMenu.Click += menu_Click;
            cm.Items.Add(subMenu);
            // add separator
            cm.Items.Add(new ToolStripSeparator());

            // Select All
            subMenu = new ToolStripMenuItem("Select All");
            subMenu.Click += menu_Click;
            cm.Items.Add(subMenu);

            // Add To Watch
            subMenu = new ToolStripMenuItem("Add To Watch");
            subMenu.Image = ImageService.GetEmbeddedImage("Eyes16x16.bmp");
            // Each watch group becomes a child item whose text is the group name. menu_Click has
            // no case for these names, so they fall through to its default branch and reach
            // AddToWatchList.
            foreach (string wn in WatchedAuctionsService.WatchGroups)
            {
                groupMenu = new ToolStripMenuItem(wn);
                groupMenu.Image = ImageService.GetEmbeddedImage("Eyes16x16.bmp");
                groupMenu.Click += menu_Click;
                subMenu.DropDownItems.Add(groupMenu);
            }
            cm.Items.Add(subMenu);

            // Exclude Menu item if available
            if (listViewType == ListViewTypes.SearchResults)
            {
                subMenu = new ToolStripMenuItem("Exclude selected from results");
                subMenu.Image = ImageService.GetEmbeddedImage("Delete16x16.bmp");
                subMenu.Click += menu_Click;
                cm.Items.Add(subMenu);
            }
            // if in watch list view add remove menu item
            if (listViewType == ListViewTypes.WatchList)
            {
                subMenu = new ToolStripMenuItem("Remove From Watch List");
                subMenu.Image = ImageService.GetEmbeddedImage("Delete16x16.bmp");
                subMenu.Click += menu_Click;
                cm.Items.Add(subMenu);

                // add separator
                cm.Items.Add(new ToolStripSeparator());

                // build enable alert menu
                subMenu = new ToolStripMenuItem("Enable Alerts");
                cm.Items.Add(subMenu);

                // add all alert types option
                groupMenu = new ToolStripMenuItem("All Alert Types");
                // The text "All Alert Types" is compared literally in both alert handlers, so it
                // must match there exactly.
                groupMenu.Click += Enable_Alert_Menu_Click;
                subMenu.DropDownItems.Add(groupMenu);

                // add separator
                subMenu.DropDownItems.Add(new ToolStripSeparator());

                // add each type
                foreach (AuctionAlerts aa in Enum.GetValues(typeof(AuctionAlerts)))
                {
                    // None is skipped so it never appears as a selectable alert; its label would
                    // also not round-trip through StringToAuctionAlert as a real alert.
                    if (aa == AuctionAlerts.None) continue;

                    // The label comes from AuctionAlertToString, and the handlers map it back with
                    // StringToAuctionAlert. Those two conversions must stay inverse for each
                    // listed alert, or the click resolves to a different value.
                    groupMenu = new ToolStripMenuItem(Transform.AuctionAlertToString(aa));
                    groupMenu.Click += Enable_Alert_Menu_Click;
                    subMenu.DropDownItems.Add(groupMenu);
                }

                // build disable alert menu
                subMenu = new ToolStripMenuItem("Disable Alerts");
                cm.Items.Add(subMenu);

                // add all alert types option
                groupMenu = new ToolStripMenuItem("All Alert Types");
                groupMenu.Click += Disable_Alert_Menu_Click;
                subMenu.DropDownItems.Add(groupMenu);

                // add separator
                subMenu.DropDownItems.Add(new ToolStripSeparator());

                // add each type
                foreach (AuctionAlerts aa in Enum.GetValues(typeof(AuctionAlerts)))
                {
                    if (aa == AuctionAlerts.None) continue;

                    groupMenu = new ToolStripMenuItem(Transform.AuctionAlertToString(aa));
                    groupMenu.Click += Disable_Alert_Menu_Click;

                    subMenu.DropDownItems.Add(groupMenu);
                }

                // Shown only in the watch list view, together with the alert submenus above.
                subMenu = new ToolStripMenuItem("Clear Triggered Alerts");
                subMenu.Image = ImageService.GetEmbeddedImage("Erase16x16.bmp");
                subMenu.Click += menu_Click;
                cm.Items.Add(subMenu);

                // add separator
                cm.Items.Add(new ToolStripSeparator());

            }

            subMenu = new ToolStripMenuItem("Refresh Item(s)");
            subMenu.Click += menu_Click;
            cm.Items.Add(subMenu);

            // add separator
            cm.Items.Add(new ToolStripSeparator());
                    
            // Select Columns Menu Item
            subMenu = new ToolStripMenuItem("Select Columns");
            subMenu.Image = ImageService.GetEmbeddedImage("Tablet16x16.bmp");
            subMenu.Click += menu_Click;
            cm.Items.Add(subMenu);

            // Group Items By Date ended Toggle
            subMenu = new ToolStripMenuItem("Group Items By End Date");
            subMenu.Click += menu_Click;
            // The check mark is read from the setting each time the menu is built. A toggle in
            // menu_Click therefore appears on the next build.
            subMenu.Checked = Settings.Default.GroupListedItems;
            cm.Items.Add(subMenu);

            return cm;
        }

        /// <summary>
        /// Stamps the group name on each selected item before passing the array to the service. It
        /// then publishes WatchListUpdated and posts a status line; three items added to
        /// "Favorites" give "3 Auction(s) added to watch list Favorites". An empty selection
        /// returns first, with no service call, event or status.
        /// </summary>
        private void AddToWatchList(string watchGroup)
        {
            List<AuctionItem> auctions = _view.SelectedAuctions;
            if (auctions.Count == 0)
                return; // no selections to add

            foreach (AuctionItem ai in auctions)
            {
                ai.WatchGroup = watchGroup;
            }

            WatchedAuctionsService.AddAuctionsToWatch(auctions.ToArray());

            if (WatchListUpdated != null)
            {
                WatchListUpdated(this, new EventArgs());
            }

            this.AlerterService.StatusAlert(String.Format("{0} Auction(s) added to watch list {1}", auctions.Count, watchGroup));

        }

        /// <summary>
        /// Reached both from the menu item and from the view's RemoveSelected event. WatchGroup is
        /// cleared to null on each item before the service call, and then the same WatchListUpdated
        /// event and status pattern as adding follows.
        /// </summary>
        private void RemoveFromWatchList()
        {
            List<AuctionItem> auctions = _view.SelectedAuctions;

            if (auctions.Count == 0)
                return;
            foreach (AuctionItem ai in auctions)
            {
                ai.WatchGroup = null;
            }


            WatchedAuctionsService.RemoveAuctionsFromWatch(auctions.ToArray());

            if (WatchListUpdated != null)
            {
                WatchListUpdated(this, new EventArgs());
            }

            this.AlerterService.StatusAlert(String.Format("{0} Auction(s) removed from watch list", auctions.Count));
        }

        /// <summary>
        /// Each item's RefreshStatus is set to Refreshing before Enqueue, so the item already
        /// carries that status while it waits in the queue. No event is published; only the
        /// requested count is reported.
        /// </summary>
        private void RefreshItems()
        {
            List<AuctionItem> auctions = _view.SelectedAuctions;

            if (auctions.Count == 0)
                return;
            foreach (AuctionItem ai in auctions)
            {
                ai.RefreshStatus = AuctionRefreshStatus.Refreshing;
                EbayWebQueueService.Enqueue(ai);
            }

            this.AlerterService.StatusAlert(String.Format("Refresh {0} Auction(s) requested", auctions.Count));
        }

        #region Menu Handlers
        /// <summary>
        /// Unlike the enable handler, this one keeps each item's other alerts and removes just the
        /// chosen one. The exception is "All Alert Types", which overwrites the flags. No event or
        /// status is raised.
        /// </summary>
        void Disable_Alert_Menu_Click(object sender, EventArgs e)
        {
            List<AuctionItem> auctions = _view.SelectedAuctions;

            if (auctions.Count == 0)
                return;

            // get calling menu
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            bool all = false;
            AuctionAlerts alertType = AuctionAlerts.None;

            // all flag means we are going to turn all alerts off
            if (tsmi.Text.Equals ("All Alert Types"))
            {
                all = true;
            }
            else
            {
                // Maps the clicked label back to its enum value. On the "All Alert Types" path
                // alertType is never reassigned and stays AuctionAlerts.None.
                alertType = Transform.StringToAuctionAlert(tsmi.Text);
            }

            foreach (AuctionItem ai in auctions)
            {
                // clear all, else remove the selected alert if it is set
                if (all)
                {
                    // Every selected item's AlertFlags becomes the numeric value of
                    // AuctionAlerts.None.
                    ai.AlertFlags = (int)alertType;
                }
                else if (ai.AlertSet(alertType))
                {
                    // XOR flips the alert's bits. With AlertFlags 6 (110) and an alert of value 2
                    // (010), the result is 4 (100). Because XOR would also turn an unset bit on,
                    // it runs only where AlertSet reports the alert as present.
                    ai.AlertFlags = (ai.AlertFlags ^ (int)alertType);
                }
            }

        }
        /// <summary>
        /// Builds one mask from the clicked item and applies it to every selected auction. No event
        /// or status line is raised.
        /// </summary>
        void Enable_Alert_Menu_Click(object sender, EventArgs e)
        {
            List<AuctionItem> auctions = _view.SelectedAuctions;

            if (auctions.Count == 0)
                return;

            // get calling menu
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            bool all = false;
            int flags = 0;

            // all flag means we are going to turn all alerts on
            if (tsmi.Text.Equals("All Alert Types"))
            {
                all = true;

                // turn all bits on to add all alert to selected
                foreach (AuctionAlerts aa in Enum.GetValues(typeof(AuctionAlerts)))
                {
                    // ORs every enum value, None included, into one mask. With values 1, 2 and 4,
                    // flags ends as 7.
                    flags = flags | (int)aa;
                }
            }
            else
            {
                // get only selected flag
                flags = (int)Transform.StringToAuctionAlert(tsmi.Text);
            }

            // For "All Alert Types", each item's flags are replaced by the full mask. A single
            // alert is ORed in, so alerts already on stay on; for example, 4 | 1 gives 5.
            foreach (AuctionItem ai in auctions)
            {
                // reset flag if all, else or flag into existing alertflags property
                ai.AlertFlags = (all) ? flags : ai.AlertFlags | flags;
            }

        }
        /// <summary>
        /// Any Text not matched by a case goes to the default branch and is treated as a
        /// watch-group name. A group named like a fixed label therefore runs that label's action
        /// instead. The selection is read once up front, and cases that need it return early when
        /// it is empty.
        /// </summary>
        void menu_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem))
                return;

            List<AuctionItem> auctions = _view.SelectedAuctions;

            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            switch (tsmi.Text)
            {
                case "Browse Auction Web Page":
                    if (auctions.Count == 0) return;
                    if (AuctionItemURLSelected != null)
                    {
                        // Only the first selected auction's URL is published, however many items
                        // are selected.
                        AuctionItemURLSelected(this, new DataEventArgs<string>(auctions[0].ItemURL));
                    }

                    // The status line is posted even when no subscriber handled the URL.
                    this.AlerterService.StatusAlert(String.Format("{0} opened in browser", auctions[0].Title));
                    break;

                case "Remove From Watch List":
                    RemoveFromWatchList();
                    break;

                case "Select All":
                    // Selection itself is left to the view through this property. No auctions are
                    // needed here.
                    _view.SelectAll = true;
                    break;

                case "Refresh Item(s)":
                    RefreshItems();
                    break;

                case "View Detail":
                    {
                        if (auctions.Count == 0) return;

                        if (AuctionDetailViewRequested != null)
                        {
                            AuctionDetailViewRequested(this, new DataEventArgs<AuctionItem[]>(auctions.ToArray()));
                        }
                    }
                    break;

                case "Select Columns":
                    {
                        if (ColumnSelectorRequested != null)
                        {
                            // The sender here is the view, not the controller. The view's list
                            // type goes along so the selector knows which list's columns to edit.
                            ColumnSelectorRequested(View, new DataEventArgs<ListViewTypes>(View.ListViewType));
                        }
                    }
                    break;

                case "Group Items By End Date":
                    {
                        // Flips the setting in place. The view learns of the change through
                        // ListGroupingChanged, raised with the view as sender.
                        Settings.Default.GroupListedItems = !Settings.Default.GroupListedItems;

                        if (ListGroupingChanged != null)
                            ListGroupingChanged(_view, EventArgs.Empty);

                        AlerterService.StatusAlert("List Grouping Changed");
                    }
                    break;
                case "Clear Triggered Alerts":
                    {
                        if (auctions.Count == 0) return;

                        // Each item's triggered count is zeroed and the item is handed to
                        // RepaintAuctionItem, so its row is redrawn. The same list is then
                        // published to ClearTriggeredAlerts.
                        foreach (AuctionItem ai in auctions)
                        {
                            ai.AlertsTriggered = 0;
                            _view.RepaintAuctionItem = ai;
                        }

                        if (ClearTriggeredAlerts != null)
                        {
                            ClearTriggeredAlerts(this, new DataEventArgs<List<AuctionItem>>(auctions));
                        }
                    }
                    break;

                case "Exclude selected from results":
                    {
                        if (auctions.Count == 0) return;

                        // Offered only in the SearchResults view. The controller does not remove
                        // anything itself; it only publishes the selected items.
                        if (ExcludeAuctionsFromSearch != null)
                        {
                            ExcludeAuctionsFromSearch(this, new DataEventArgs<AuctionItem[]>(auctions.ToArray()));
                        }
                    }
                    break;

                default:
                    // Reached by the watch-group children built under "Add To Watch", whose text
                    // is the group name passed on here.
                    AddToWatchList(tsmi.Text);
                    break;
            }

        }
        #endregion
        #endregion
    }
}
