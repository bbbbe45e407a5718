/*
 * Side panel that lists watch groups with their auction counts and lets the user add or delete
 * groups, clear or refresh a group's auctions, and add an auction by id. Its three services arrive
 * through CompositeUI property injection, and every handler goes through them. Each list entry's
 * Tag holds its group name, with an empty string marking the "All Watched Auctions" entry.
 * Handlers read the Tag of the single selected entry to decide which group they act on. Clicking
 * an entry publishes that name on the WatchListSelected topic.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.Services;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Abstracts;

namespace PELNERIX.WatchModule.Views
{
    [SmartPart]
    public partial class WatchNavigator : UserControl
    {

        #region Service Dependencies

        private AlerterService _alerterService;
        /// <summary>
        /// Filled in by the CompositeUI container when the view is built; status messages from
        /// every action go through it.
        /// </summary>
        [ServiceDependency]
        public AlerterService AlerterService
        {
            get { return _alerterService; }
            set { _alerterService = value; }
        }

        private WatchedAuctionsService _watchedAuctionsService;
        [ServiceDependency]
        public WatchedAuctionsService WatchedAuctionsService
        {
            get { return _watchedAuctionsService; }
            set { _watchedAuctionsService = value; }
        }

        private EbayWebQueueService _ebayWebQueueService;
        /// <summary>
        /// Used to queue auctions for fetching, both on refresh and when adding an auction by id.
        /// </summary>
        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return _ebayWebQueueService; }
            set { _ebayWebQueueService = value; }
        }
        
        #endregion

        #region Events

        /// <summary>
        /// Raised through the CompositeUI event broker under this topic; the payload is the clicked
        /// entry's Tag, which is an empty string for the all-auctions entry.
        /// </summary>
        [EventPublication("topic://PELNERIX/WatchListSelected")]
        public event EventHandler<DataEventArgs<string>> WatchListSelected;
        
        #endregion

        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The list is filled here rather than in the constructor because it reads
            // WatchedAuctionsService, an injected property that is not set inside the constructor.
            PopulateListView();
        }
        #endregion
        #region Constructors
        public WatchNavigator()
        {
            InitializeComponent();

        }
        #endregion
        #region Methods
        /// <summary>
        /// Rebuilds the list while keeping the selection. It remembers the selected Tag, clears the
        /// list, adds the all-auctions entry, then adds one entry per group, and reselects
        /// whichever entry has a matching Tag. If the previously selected group no longer exists,
        /// no entry ends up selected.
        /// </summary>
        internal void PopulateListView()
        {
            // With no prior selection this stays empty, so the all-auctions entry is the one
            // selected after the rebuild.
            string selectedTag = string.Empty;
            if (lvWatches.SelectedItems.Count > 0)
                selectedTag = (string)lvWatches.SelectedItems[0].Tag;

            lvWatches.Items.Clear();
            ListViewItem item = null;

            //All items
            int count = WatchedAuctionsService.GetAuctionsByGroup(null).Count;  
            // Counts above 200 are capped in the label: 350 auctions shows "All Watched Auctions
            // (200+)", while 12 shows "(12)".
            string allitems = string.Format("All Watched Auctions ({0})",count > 200 ? "200+" : count.ToString());
            item = new ListViewItem(allitems);
            // An empty Tag marks this entry; the delete handlers test IsNullOrEmpty to refuse it,
            // and the add-by-id path swaps it for the first group.
            item.Tag = string.Empty;

            if (selectedTag.Equals(string.Empty))
                item.Selected = true;

            item.ImageIndex = 0; //eye icon
            lvWatches.Items.Add(item);            

            // Grouped customized watch list items
            foreach (string groupName in WatchedAuctionsService.WatchGroups)
            {
                count = WatchedAuctionsService.GetAuctionsByGroup(groupName).Count;
                item = new ListViewItem(string.Format("{0} ({1})",groupName,count > 200 ? "200+" : count.ToString()));
                lvWatches.Items.Add(item); //note: this must be called before the descendant properties are updated
                item.ImageIndex = 0;
                item.Tag = groupName;

                if (groupName.Equals(selectedTag))
                    item.Selected = true;
            }
        }
        /// <summary>
        /// Shared by the link click and by Enter in the group box. Only a fully empty box is
        /// rejected, and the box keeps its text after the group is added.
        /// </summary>
        private void DoAddNewGroup()
        {
            if (txtGroup.Text.Equals(string.Empty))
            {
                MessageBox.Show("No new watch group name is specified. Please enter a new watch group name and try again.", "No Group Name Specified", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            WatchedAuctionsService.AddWatchGroup(txtGroup.Text);
            AlerterService.StatusAlert("Watch Group: " + txtGroup.Text + " - (Added)");
        }
        #endregion
        #region Event Handlers
        private void lbAddnew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DoAddNewGroup();
        }

        /// <summary>
        /// Does nothing, without any message, when the all-auctions entry is selected. Otherwise
        /// the user must confirm with OK before the group is removed.
        /// </summary>
        private void lbDeleteWatch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //get the selected group name
            if (lvWatches.SelectedItems.Count == 0)
            {
                MessageBox.Show("No watch group is selected. Please select the watch group you wish to delete and try again.", "No Group Selected", 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            ListViewItem selected = lvWatches.SelectedItems[0];
            string group = (string)selected.Tag;

            //can't delete the nongrouped collection
            if (string.IsNullOrEmpty(group))
                return;

            if (MessageBox.Show("Are you sure you wish to delete the watch group '" + group + "?", "Confirm Delete Watch Group", 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            WatchedAuctionsService.RemoveWatchGroup(group);
            AlerterService.StatusAlert("Watch Group: " + group + " - (Deleted)");
        }

        /// <summary>
        /// Asks for confirmation, then removes every auction that GetAuctionsByGroup returns for
        /// the selected entry's Tag.
        /// </summary>
        private void clearWatchedItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvWatches.SelectedItems.Count == 0)
                return;

            string group = (string)lvWatches.SelectedItems[0].Tag;
            if (MessageBox.Show("Are you sure you wish to clear all the watched auctions in watch group '" + group + "'?", "Confirm Clear Watches",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            WatchedAuctionsService.RemoveAuctionsFromWatch(WatchedAuctionsService.GetAuctionsByGroup(group).ToArray());
            AlerterService.StatusAlert("Watch Group: " + group + " - (Cleared)");
        }

        /// <summary>
        /// Queues every auction in the selected group on the web queue without asking first; the
        /// alert is raised even if the group is empty.
        /// </summary>
        private void refreshWatchItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvWatches.SelectedItems.Count == 0)
                return;

            string group = (string)lvWatches.SelectedItems[0].Tag;

            foreach (AuctionItem ai in WatchedAuctionsService.GetAuctionsByGroup(group))
                EbayWebQueueService.Enqueue(ai);

            AlerterService.StatusAlert("Watch Group: " + group + " - (Refreshed)");
        }

        /// <summary>
        /// Same checks and confirmation as the delete link; only the status text differs
        /// ("Removed").
        /// </summary>
        private void deleteWatchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvWatches.SelectedItems.Count == 0)
                return;

            string group = (string)lvWatches.SelectedItems[0].Tag;
            //can't delete the nongrouped collection
            if (string.IsNullOrEmpty(group))
                return;

            if (MessageBox.Show("Are you sure you wish to delete the watch group '" + group + "?", "Confirm Delete Watch Group", 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            WatchedAuctionsService.RemoveWatchGroup(group);
            AlerterService.StatusAlert("Watch Group: " + group + " - (Removed)");
        }

        /// <summary>
        /// Hooked to Click rather than to a selection-change event, so the topic is published on a
        /// mouse click on the list.
        /// </summary>
        private void lvWatches_Click(object sender, EventArgs e)
        {
            if (lvWatches.SelectedItems.Count == 0)
                return;

            ListViewItem selected = lvWatches.SelectedItems[0];
            string group = (string)selected.Tag;

            // The null check covers the case where nothing has subscribed to the event.
            if (WatchListSelected != null)
                WatchListSelected(this, new DataEventArgs<string>(group));
                        
            AlerterService.StatusAlert("Watch Group: " + group + " - (Selected)");
        }
        private void lbAddAuctionId_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DoAddAuctionById();
        }
        /// <summary>
        /// Validation runs in this order: non-empty after trimming, then free capacity, then
        /// numeric, then a selected group. For example, " 123 " trims to "123" and passes, "12a"
        /// fails to parse, and a value too large for Int64 also fails because every exception is
        /// caught.
        /// </summary>
        private void DoAddAuctionById()
        {
            string auctionId = this.txtAuctionId.Text.Trim();

            //no auction id specified
            if (string.IsNullOrEmpty(auctionId))
            {
                MessageBox.Show("No valid auction id has been entered. Please insert a valid auction id and try again.", "Invalid Auction Id", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //check free watch space
            if (WatchedAuctionsService.FreeSpaces <= 0)
            {
                MessageBox.Show("The maximum number of watched auctions has been reached. Please remove unwanted auctions and try again.", "Maximum Watches Reached",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //check is valid integer
            try { Int64.Parse(auctionId); }
            catch (Exception)
            {
                MessageBox.Show("The entered auction id '" + auctionId + "' is not valid. Please insert a valid auction id and try again.", "Invalid Auction Id", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //check valid group selected
            if (lvWatches.SelectedItems.Count == 0)
            {
                MessageBox.Show("No watch group is selected. Please select the watch group you wish to add the specifed auction to and try again.", "No Group Selected",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else
            {
                ListViewItem selected = lvWatches.SelectedItems[0];
                string group = (string)selected.Tag;

                if (string.IsNullOrEmpty(group))
                    group = (string)lvWatches.Items[1].Tag; //if senario the "All Watches" options is selected we should add to the non grouped.

                AuctionItem ai = new AuctionItem();
                ai.WatchGroup = group;
                ai.Id = auctionId;

                this.EbayWebQueueService.Enqueue(ai); //enqueue the auctionitem and wait for the auction manager to pick it up and place it on the watch.
                // The auction is queued first and then added to the watch under the chosen group.
                WatchedAuctionsService.AddAuctionsToWatch(new AuctionItem[] { ai });

                AlerterService.StatusAlert("Auction " + auctionId + " added to watch group '" + group + "'");
                // The box is cleared only on success, so a rejected id stays in place for the user
                // to correct.
                this.txtAuctionId.Text = "";
            }
        }
        #endregion

        private void txtGroup_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the group box does the same thing as clicking the add-group link.
            if (e.KeyCode == Keys.Enter)
                this.DoAddNewGroup();
        }

        private void txtAuctionId_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the auction id box runs the same checks and add steps as the add-by-id
            // link.
            if (e.KeyCode == Keys.Enter)
                this.DoAddAuctionById();
        }
    }


}
