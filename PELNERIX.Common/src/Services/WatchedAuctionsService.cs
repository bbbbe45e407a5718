/*
 * Keeps the in-memory list of watched auction items and the named watch groups stored in
 * application settings, and tells subscribers through the composite UI event broker when either
 * changes. Items arrive through AddAuctionsToWatch, either called directly or from a seller import
 * event. New items are capped by FreeSpaces, which depends on whether the user is authenticated,
 * and items lacking full detail are queued to the injected eBay web queue service. Seller event
 * results update matching items in place through GetItemByID, the linear lookup shared by the add,
 * remove and seller-event paths. Most public methods log failures through ErrorHandler at Log
 * level instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;

using PELNERIX.Common;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;

using eBay.Service.Core.Soap;

namespace PELNERIX.Common.Services
{
    /// <summary>
    /// Summary description for WatchedAuctionService.
    /// </summary>
    public class WatchedAuctionsService
    {
        //number of auctions that can be watched before a watch
        //limit is reached for subscribing/unregistered users
        private const int MAX_UNREG_WATCHED = 50;
        //number of auctions that can be watched before a watch
        //limit is reached for registered users
        private const int MAX_REG_WATCHED = 5000;

        //locals
        private List<AuctionItem> _watchedAuctions;

        //local services
        private EbayWebQueueService _ebayWebQueueService;
        /// <summary>
        /// Injected by the composite UI container rather than created here; AddAuctionsToWatch uses
        /// its backing field to queue new items that still lack full detail.
        /// </summary>
        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return _ebayWebQueueService; }
            set { _ebayWebQueueService = value; }
        }

        /// <summary>
        /// Raised when items are added, removed or change group, and when a group is added or
        /// removed, so that subscribers can refresh what they show.
        /// </summary>
        [EventPublication("topic://PELNERIX/WatchListUpdated")]
        public event EventHandler WatchListUpdated;

        /// <summary>
        /// Carries the removed group's name; RemoveWatchGroup raises it before that group's
        /// auctions are taken off the list.
        /// </summary>
        [EventPublication("topic://PELNERIX/WatchGroupDeleted")]
        public event EventHandler<DataEventArgs<string>> WatchGroupDeleted;

        #region Event Handlers
        
        /// <summary>
        /// Event is raised when a search by seller id finishes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("topic://PELNERIX/ImportBySellerIDFinished")]
        public void OnImportBySellerIDFinished(object sender, DataEventArgs<FullSellerDetail> e)
        {
            // A failure anywhere in the import, including a missing auction list, is logged and
            // not rethrown, so the handler returns normally.
            try
            {
                // Uses the normal add path, so the watch limit, group registration and detail
                // queueing all apply to imported seller auctions.
                AddAuctionsToWatch(e.Data.Auctions.ToArray());
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: The watched auction service failed to load the seller list", ex), ErrorLevel.Log);
            }
        }

        /// <summary>
        /// Event raised when the seller events have been pulled and are returned
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("topic://PELNERIX/GetSellerEventsFinished")]
        public void OnGetSellerEventsFinished(object sender, DataEventArgs<SellerEvents> e)
        {
            //retrieve matching auctions
            foreach (AuctionItem a in GetAuctionsBySellerName(e.Data.SellerName))
            {
                // Every watched auction of this seller is stamped as just updated, including
                // auctions that are not in the returned item list.
                a.LastUpdate = DateTime.Now;
            }

            //populate matching auctions
            AuctionItem AI;
            foreach (ItemType i in e.Data.Items)
            {
                // Each item has its own try block, so one bad item is logged and the remaining
                // items are still applied.
                try
                {
                    AI = GetItemByID(i.ItemID);
                    // Returned items that are not on the watch list are ignored rather than added.
                    if (AI != null)
                    {
                        AI.PopulateItem(i);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.OnError(new Exception("Error: The watched auction service failed while iterating the seller events", ex), ErrorLevel.Log);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the number of auctions that can be added to the watch list
        /// </summary>
        public int FreeSpaces
        {
            get
            {
                // Example: an unauthenticated user with 48 watched auctions gets 50 - 48 = 2. The
                // result can go below zero when the list is larger than the current limit, and
                // AddAuctionsToWatch treats any value at or below zero as full.
                if (!ConnectivityAndAuthentication.IsAuthenticated)
                {
                    return MAX_UNREG_WATCHED - _watchedAuctions.Count;
                }
                else
                {
                    return MAX_REG_WATCHED - _watchedAuctions.Count;
                }
            }
        }

        public StringCollection WatchGroups
        {
            // Backed by the persisted settings, so changes made by AddWatchGroup and
            // RemoveWatchGroup last once Settings.Default.Save runs.
            get { return Settings.Default.WatchGroups; }
        }

        /// <summary>
        /// Returns the collection of watched auctions.
        /// </summary>
        public List<AuctionItem> WatchedAuctions
        {
            get
            {
                // Lazily creates an empty list on first read; a null assigned through the setter
                // becomes a new empty list on the next read.
                _watchedAuctions = (_watchedAuctions == null) ? new List<AuctionItem>() : _watchedAuctions;
                return _watchedAuctions;
            }
            set
            {
                _watchedAuctions = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method returns all items with the matching seller name
        /// </summary>
        public List<AuctionItem> GetAuctionsBySellerName(string sellerName)
        {
            try
            {
                List<AuctionItem> sellerAuctions = new List<AuctionItem>();
                foreach (AuctionItem auctionItem in WatchedAuctions)
                {
                    // The static String.Equals compares ordinally and case-sensitively, and a null
                    // sellerName matches only auctions whose Seller is null.
                    if (String.Equals(auctionItem.Seller, sellerName))
                    {
                        sellerAuctions.Add(auctionItem);
                    }
                }
                return sellerAuctions;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.WatchedAuctionService.GetAuctionsBySellerName' has failed.", ex), ErrorLevel.Log);
                // On failure callers get null rather than an empty list, so the result must be
                // checked before iterating.
                return null;
            }
        }
        
        /// <summary>
        /// Method returns all items with the matching watch group
        /// </summary>
        public List<AuctionItem> GetAuctionsByGroup(string groupName)
        {
            try
            {
                if (String.IsNullOrEmpty(groupName))
                {
                    // This returns the live list itself, not a copy. Callers that modify the list
                    // while iterating must copy it first, for example with ToArray.
                    return WatchedAuctions;
                }

                // Auctions whose WatchGroup is null appear in the result for every named group,
                // while an empty-string group is not null and matches no named group.
                List<AuctionItem> groupAuctions = new List<AuctionItem>();
                foreach (AuctionItem auctionItem in WatchedAuctions)
                {
                    if (auctionItem.WatchGroup == null || auctionItem.WatchGroup.Equals(groupName))
                    {
                        groupAuctions.Add(auctionItem);
                    }
                }
                return groupAuctions;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.WatchedAuctionService.GetAuctionsByGroup' has failed.", ex), ErrorLevel.Log);
                return null;
            }
        }

        /// <summary>
        /// Method add a range of auctions to watch from the passed in array of auctions
        /// </summary>
        /// <param name="auctions"></param>
        public void AddAuctionsToWatch(AuctionItem[] auctions)
        {
            try
            {
                // Set only when an auction is newly added or its group changes; updating bid,
                // price or quantity fields alone does not raise WatchListUpdated.
                bool hasChanged = false;
                foreach (AuctionItem auction in auctions)
                {
                    // Auctions with a null Id are skipped, so every item added here has an Id for
                    // GetItemByID to call Equals on.
                    if (auction.Id != null)
                    {
                        AuctionItem watchedAuction = GetItemByID(auction.Id);
                        if (watchedAuction == null)
                        {
                            // FreeSpaces is read again for each new auction, so the limit takes
                            // effect part way through a single call as the list grows.
                            if (!ConnectivityAndAuthentication.IsAuthenticated && FreeSpaces <= 0)
                            {
                                // Choosing OK tries to open the purchase link from settings;
                                // whether it opens or throws, the loop ends and no further
                                // auctions from this array are added or updated.
                                if (MessageBox.Show("The maximum number of watched records has been reached for this unregistered version of PELNERIX.\n" +
                                    "Register the application to increase the maximum number of auctions that can be watched.\n\nDo you wish to " +
                                    "register now?", "Maximium Unregistered Watch Limit Reached", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                {
                                    try
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(PELNERIX.Common.Settings.Default.Purchase_URL));
                                        // Leaves the whole loop; auctions already added earlier in
                                        // this call stay and still trigger WatchListUpdated below.
                                        break;
                                    }
                                    catch (Exception) { }
                                }
                                break;
                            }
                            else if (ConnectivityAndAuthentication.IsAuthenticated && FreeSpaces <= 0)
                            {
                                // Authenticated users only get a notice; the loop stops here the
                                // same way, and auctions added earlier in the call are kept.
                                MessageBox.Show("The maximum number of watched records has been reached. Please remove redundent watches in order to add more.", "Maximium Watch Limit Reached", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            }
                            WatchedAuctions.Add(auction);
                            hasChanged = true;
                            // New group names carried by an auction are registered in settings;
                            // AddWatchGroup saves them and raises WatchListUpdated itself.
                            if (!String.IsNullOrEmpty(auction.WatchGroup) && !this.WatchGroups.Contains(auction.WatchGroup))
                            {
                                AddWatchGroup(auction.WatchGroup);
                            }
                            if (!auction.HasFullDetail)
                            {
                                // Only auctions without full detail are queued, so the queue
                                // service can fetch the rest of their data.
                                _ebayWebQueueService.Enqueue(auction);
                            }
                        }
                        else
                        {
                            // Zero or empty values in the incoming copy count as not supplied and
                            // leave the watched value as it is; for example, an incoming BidCount
                            // of 0 keeps an existing 7.
                            if (auction.BidCount != 0)
                            {
                                watchedAuction.BidCount = auction.BidCount;
                            }
                            if (!String.IsNullOrEmpty(auction.CurrentPrice))
                            {
                                watchedAuction.CurrentPrice = auction.CurrentPrice;
                            }
                            if (!String.IsNullOrEmpty(auction.HighBidder))
                            {
                                watchedAuction.HighBidder = auction.HighBidder;
                            }
                            if (auction.HitCount != 0)
                            {
                                watchedAuction.HitCount = auction.HitCount;
                            }
                            // LastUpdate is copied unconditionally, unlike the other fields.
                            watchedAuction.LastUpdate = auction.LastUpdate;
                            if (auction.Quantity != 0)
                            {
                                watchedAuction.Quantity = auction.Quantity;
                            }
                            if (auction.QuantitySold != 0)
                            {
                                watchedAuction.QuantitySold = auction.QuantitySold;
                            }
                            // String inequality here compares by value, and the new group is
                            // copied even when it is null or empty, which moves the auction out of
                            // its group.
                            if (watchedAuction.WatchGroup != auction.WatchGroup)
                            {
                                hasChanged = true;
                                watchedAuction.WatchGroup = auction.WatchGroup;
                                if (!String.IsNullOrEmpty(auction.WatchGroup) && !this.WatchGroups.Contains(auction.WatchGroup))
                                {
                                    AddWatchGroup(auction.WatchGroup);
                                }
                            }
                        }
                    }
                }

                // 'if any changes have been made, fire event
                if (hasChanged && WatchListUpdated != null)
                {
                    // Raised once per call, however many auctions were added or regrouped.
                    WatchListUpdated(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.WatchedAuctionService.AddAuctionsToWatch' has failed.", ex), ErrorLevel.Log);
            }
        }

        /// <summary>
        /// Method will remove an array of auctions from the watch list
        /// </summary>
        /// <param name="auctions"></param>
        /// <returns>Returns true if can be removed, else returns false</returns>
        public bool RemoveAuctionsFromWatch(AuctionItem[] auctions)
        {
            try
            {
                bool wasRemoved = false;
                foreach (AuctionItem auction in auctions)
                {
                    // Matching is by Id against the watched list, so the passed item need not be
                    // the same instance that is stored.
                    AuctionItem toRemove = GetItemByID(auction.Id);
                    if (toRemove != null)
                    {
                        wasRemoved = true;
                        WatchedAuctions.Remove(toRemove);
                    }
                }
                if (wasRemoved && WatchListUpdated != null)
                {
                    WatchListUpdated(this, new EventArgs());
                }
                // True when at least one auction was removed; ids not on the list are ignored.
                return wasRemoved;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.WatchedAuctionService.RemoveAuctionsFromWatch' has failed.", ex), ErrorLevel.Log);
                return false;
            }
        }

        public void AddWatchGroup(string groupName)
        {
            try
            {
                // An existing name is ignored without saving or raising any event.
                if (WatchGroups.Contains(groupName))
                {
                    return;
                }

                WatchGroups.Add(groupName);
                // Writes the settings so the new group persists across runs.
                PELNERIX.Common.Settings.Default.Save();

                if (WatchListUpdated != null)
                {
                    WatchListUpdated(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.WatchedAuctionService.AddWatchGroup' has failed.", ex), ErrorLevel.Log);
            }
        }

        public void RemoveWatchGroup(string groupName)
        {
            try
            {
                // With only one group left nothing is removed and no event is raised, so at least
                // one group stays in the settings list.
                if (WatchGroups.Count == 1)
                {
                    return;
                }

                if(WatchGroups.Contains(groupName))
                {
                    WatchGroups.Remove(groupName);
                    PELNERIX.Common.Settings.Default.Save();
                }

                // Raised whether or not the name was actually in the group list.
                if (WatchGroupDeleted != null)
                {
                    WatchGroupDeleted(this, new DataEventArgs<string>(groupName));
                }

                // Only the group's own auctions are removed; auctions with no group stay.
                // RemoveAuctionsFromWatch raises WatchListUpdated itself when it removes anything,
                // so it is raised here only when nothing was removed.
                if (!RemoveAuctionsFromWatch(WatchedAuctions.FindAll(a => !String.IsNullOrEmpty(a.WatchGroup) && a.WatchGroup.Equals(groupName)).ToArray()) && WatchListUpdated != null)
                {
                    WatchListUpdated(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.WatchedAuctionService.RemoveWatchGroup' has failed.", ex), ErrorLevel.Log);
            }
        }

        /// <summary>
        /// Method returns the watched auction with the matching id, or null if none is watched
        /// </summary>
        private AuctionItem GetItemByID(string id)
        {
            // Linear scan returning the first match; the add, remove and seller-event paths call
            // it once per incoming item, so their cost grows with list size times item count.
            // Equals is called on the stored Id, so a null id argument matches nothing.
            foreach (AuctionItem auctionItem in WatchedAuctions)
            {
                if (auctionItem.Id.Equals(id))
                {
                    return auctionItem;
                }
            }
            return null;
        }

        #endregion
    }
}
