/*
 * Drives periodic background work on one worker thread. Roughly every second the thread runs four
 * checks in order: due scheduled searches, watched-auction refreshes, alert conditions on watched
 * auctions, and one-off delayed callbacks. Most of the work is handed off by enqueuing requests on
 * EbayWebQueueService, or on WebQueueService for the version check. Start needs the eBay queue,
 * watched-auction and alerter services already injected; Stop only clears a flag, and the loop
 * leaves after its current pass. The first pass also restores the last refresh time from saved
 * settings and enqueues startup requests. The callback list is guarded by locking on the list
 * itself, because other threads add and remove entries.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using static PELNERIX.Common.Constants.Enums;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Utility;
using System.Reflection;

namespace PELNERIX.Common.Services
{
    public class Scheduler
    {
        #region Members

        /// <summary>
        /// Assigned from outside and read on every pass. If it is null, the search check throws
        /// each pass; Run logs the error and the later checks of that pass do not run.
        /// </summary>
        private List<Search> _searches;
        /// <summary>
        /// Every access from other threads and every change goes through lock on this list.
        /// </summary>
        private List<ScheduledCallbackObject> _scheduledCallBacks = new List<ScheduledCallbackObject>();
        private Thread _workerThread;
        private WatchedAuctionsService _watchedAuctionService;
        private EbayWebQueueService _ebayWebQueueService;
        private AlerterService _alerterService;
        private bool _isRunning;
        /// <summary>
        /// Reference time for the periodic watched-item refresh and the start time for
        /// quick-refresh seller event queries.
        /// </summary>
        private DateTime _lastWatchRefresh;
        private WebQueueService _webQueueService;
        /// <summary>
        /// The startup block runs once per instance, so a Stop followed by Start does not repeat
        /// the startup requests.
        /// </summary>
        private bool _firstRun = true;

        #endregion

        #region Constructor

        #endregion

        #region Properties

        [ServiceDependency()]
        public WebQueueService WebQueueService
        {
            get { return this._webQueueService; }
            set { this._webQueueService = value; }
        }

        [ServiceDependency()]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return this._ebayWebQueueService; }
            set { this._ebayWebQueueService = value; }
        }

        [ServiceDependency()]
        public AlerterService AlerterService
        {
            get { return this._alerterService; }
            set { this._alerterService = value; }
        }

        [ServiceDependency()]
        public WatchedAuctionsService WatchedAuctionService
        {
            get { return this._watchedAuctionService; }
            set { this._watchedAuctionService = value; }
        }

        public DateTime LastScheduledWatchRefresh
        {
            get { return this._lastWatchRefresh; }
        }

        public bool IsRunning
        {
            get { return this._isRunning; }
        }

        private Thread WorkerThread
        {
            get { return this._workerThread; }
            set { this._workerThread = value; }
        }

        public List<Search> Searches
        {
            get { return this._searches; }
            set { this._searches = value; }
        }

        #endregion        

        #region Methods        

        /// <summary>
        /// Returns silently if any of the three checked services is missing. If the old thread is
        /// still alive (for example, Start right after Stop), no new thread is created. That thread
        /// sees the flag set again and keeps looping.
        /// </summary>
        public void Start()
        {
            if (this.EbayWebQueueService == null || this.WatchedAuctionService == null || this.AlerterService == null)
            {
                return;
            }

            this._isRunning = true;

            if (this.WorkerThread == null || !this.WorkerThread.IsAlive)
            {
                this.WorkerThread = new Thread(new ThreadStart(this.Run));
                this.WorkerThread.Start();
            }
        }

        /// <summary>
        /// Does not wait for the thread; the loop ends after its current pass, or after the
        /// following one-second sleep.
        /// </summary>
        public void Stop()
        {
            this._isRunning = false;
        }

        /// <summary>
        /// Ignores an object already in the list, so adding it twice schedules it once.
        /// </summary>
        public void AddScheduledCallBack(ScheduledCallbackObject callBackObject)
        {
            lock (this._scheduledCallBacks)
            {
                if (!this._scheduledCallBacks.Contains(callBackObject))
                {
                    this._scheduledCallBacks.Add(callBackObject);
                }
            }
        }

        public void RemoveScheduledCallBack(ScheduledCallbackObject callBackObject)
        {
            lock (this._scheduledCallBacks)
            {
                if (this._scheduledCallBacks.Contains(callBackObject))
                {
                    this._scheduledCallBacks.Remove(callBackObject);
                }
            }
        }
        #endregion

        /// <summary>
        /// Queues a check carrying the entry assembly's version string; it is scheduled as a
        /// delayed callback at startup.
        /// </summary>
        private void EnqueueVersionCheck()
        {
            this.WebQueueService.Enqueue(new VersionCheck(Assembly.GetEntryAssembly().GetName(false).Version.ToString()));
        }

        private void Run()
        {
            if (this._firstRun)
            {
                this._firstRun = false;

                // A stored value of 0 ticks means no earlier session end was recorded, so the
                // reference time starts at now.
                this._lastWatchRefresh = Settings.Default.Last_Session_End_Ticks.Equals(0L) ? DateTime.Now : new DateTime(Settings.Default.Last_Session_End_Ticks);

                // A stored time later than now is clamped to now. Otherwise the elapsed time would
                // be negative and the periodic refresh would wait until that future moment passed.
                if (this._lastWatchRefresh.CompareTo(DateTime.Now) > 0)
                {
                    _lastWatchRefresh = DateTime.Now;
                }

                // These two startup requests are queued before any watched auctions, so they sit
                // ahead of the startup refresh in the queue.
                this.EbayWebQueueService.Enqueue(new DateTime(0));
                this.EbayWebQueueService.Enqueue(new CategoryVersion(Settings.Default.Ebay_Category_Version));

                if (Settings.Default.Refresh_Watched_On_StartUp)
                {
                    foreach (AuctionItem auction in this.WatchedAuctionService.GetAuctionsByGroup(string.Empty))
                    {
                        this.EbayWebQueueService.Enqueue(auction);
                    }

                    // After a full startup refresh, the periodic interval is counted from now
                    // instead of from the last session end.
                    this._lastWatchRefresh = DateTime.Now;
                }

                if (Settings.Default.Version_Check)
                {
                    // The version check is deferred 15 seconds through the callback list rather
                    // than enqueued right away.
                    AddScheduledCallBack(new ScheduledCallbackObject(new ScheduledCallbackObject.ScheduledCallBack(EnqueueVersionCheck), DateTime.Now.AddSeconds(15)));
                }
            }

            while (this.IsRunning)
            {
                try
                {
                    // Each check runs only while IsRunning holds; the search and watch checks also
                    // step back while EbayApiContext.Waiting is set.
                    this.CheckAutoSearchRepeat();
                    this.CheckAutoWatchRepeat();
                    this.CheckAuctionAlerts();
                    this.CheckScheduledCallBacks();

                    // Skips the sleep if Stop arrived during the pass, so the loop exits without
                    // an extra second's delay.
                    if (this.IsRunning)
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop continues. Because the sleep sits inside the
                    // try, a failed pass is followed by the next one without the one-second pause.
                    ErrorHandler.OnError(new Exception("Error: Method 'Common.Helpers.Scheduler.Run' has failed.", ex), ErrorLevel.Log);
                }

            }
        }

        /// <summary>
        /// Runs and removes every callback whose time has come, including ones due exactly now.
        /// </summary>
        private void CheckScheduledCallBacks()
        {
            try
            {
                // Walks backwards so removing an entry does not shift the entries still to be
                // visited.
                for (int i = this._scheduledCallBacks.Count - 1; i >= 0; i--)
                {
                    if (!this.IsRunning)
                    {
                        break;
                    }

                    ScheduledCallbackObject callBackObject;
                    // The index is checked again under the lock, because another thread may have
                    // removed entries since Count was read.
                    lock (this._scheduledCallBacks) callBackObject = i < this._scheduledCallBacks.Count ? this._scheduledCallBacks[i] : null;

                    if (callBackObject != null && callBackObject.CallBackAt.CompareTo(DateTime.Now) < 1)
                    {
                        ScheduledCallbackObject.ScheduledCallBack callback = callBackObject.CallBackDelegate;
                        // Removed before the call, so a callback that throws is not retried, and
                        // one that reschedules itself becomes a new entry. The call itself runs
                        // outside the lock.
                        lock (this._scheduledCallBacks) this._scheduledCallBacks.Remove(callBackObject);
                        callback();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while atempting to execute a scheduled call back.", e);
            }
        }

        /// <summary>
        /// Enqueues each scheduled search with a non-blank term once LastRan plus RepeatDuration
        /// has passed. The whole pass stops as soon as EbayApiContext.Waiting is set.
        /// </summary>
        private void CheckAutoSearchRepeat()
        {
            try
            {
                for (int i = 0; i < this.Searches.Count; i++)
                {
                    if (!this.IsRunning)
                    {
                        break;
                    }

                    if (EbayApiContext.Waiting)
                    {
                        break;
                    }

                    Search searchInformation = this.Searches[i];

                    if (searchInformation != null && searchInformation.IsScheduled && !(searchInformation.Term ?? string.Empty).Trim().Equals(string.Empty))
                    {
                        // With LastRan at 10:00:00 and a RepeatDuration of 5 minutes, the search
                        // becomes due at 10:05:00.
                        DateTime autoRefresh = searchInformation.LastRan.AddSeconds(searchInformation.RepeatDuration.TotalSeconds);

                        if (DateTime.Compare(autoRefresh, DateTime.Now) <= 0)
                        {
                            // LastRan is stamped before enqueuing, so the next pass one second
                            // later does not enqueue the search again.
                            searchInformation.LastRan = DateTime.Now;
                            this.EbayWebQueueService.Enqueue(searchInformation);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured when auto refreshing a search.", e);
            }
        }

        /// <summary>
        /// Periodically refreshes all watched auctions. Between those full refreshes, it can
        /// refresh auctions close to their end more often.
        /// </summary>
        private void CheckAutoWatchRepeat()
        {
            try
            {
                if (this.IsRunning && !EbayApiContext.Waiting && Settings.Default.RefreshWatchedItems && Settings.Default.WatchedItemRefresh != 0)
                {
                    TimeSpan timeSinceLastScheduledRefresh = DateTime.Now.Subtract(_lastWatchRefresh);

                    // WatchedItemRefresh is compared as seconds. With 300 and a last refresh at
                    // 10:00:00, the first pass after 10:05:00 starts a full refresh.
                    if (timeSinceLastScheduledRefresh.TotalSeconds > Settings.Default.WatchedItemRefresh)
                    {
                        #region Quick Refresh
                        if (Settings.Default.Use_Quick_Refresh)
                        {
                            // Fetches each listed seller's events since the last refresh; auctions
                            // from these sellers are then skipped in the per-auction loop below.
                            foreach (string seller in Settings.Default.Seller_Names)
                            {
                                if (!String.IsNullOrEmpty(seller))
                                {
                                    this.EbayWebQueueService.Enqueue(new SellerEvents(_lastWatchRefresh, seller));
                                }
                            }
                        }
                        #endregion

                        // refresh ALL auctions
                        foreach (AuctionItem auction in this.WatchedAuctionService.GetAuctionsByGroup(null))
                        {
                            // Skips auctions already refreshing and auctions whose last update is
                            // later than their end date, since those have already been updated
                            // after ending.
                            if (auction.RefreshStatus != AuctionRefreshStatus.Refreshing && DateTime.Compare(auction.EndDate, auction.LastUpdate) >= 0)
                            {
                                if (!Settings.Default.Use_Quick_Refresh || (Settings.Default.Use_Quick_Refresh && !Settings.Default.Seller_Names.Contains(auction.Seller)))
                                {
                                    // Marked as refreshing before enqueuing, so later passes do
                                    // not enqueue it again while it is still in progress.
                                    auction.RefreshStatus = AuctionRefreshStatus.Refreshing;
                                    this.EbayWebQueueService.Enqueue(auction);
                                }
                            }
                        }

                        // Counting restarts only after a full refresh; the fast end-of-auction
                        // refreshes below do not move this time.
                        _lastWatchRefresh = DateTime.Now;
                    }
                    //not ready to do a end of day refresh, see if it is time to do the pre-end refresh
                    else if (Settings.Default.Fast_Refresh_ATE_Auctions)
                    {
                        // Runs only on passes that are not doing a full refresh.
                        foreach (AuctionItem auction in this.WatchedAuctionService.GetAuctionsByGroup(null))
                        {
                            if (auction.RefreshStatus != AuctionRefreshStatus.Refreshing)
                            {
                                double timeTillEnd = auction.TimeLeft.TotalSeconds;
                                // The window is 20 × 6 = 120 seconds. An auction with under two
                                // minutes left is requeued whenever its last update is over 20
                                // seconds old, which gives about six refreshes near its end.
                                int refreshTime = 20;

                                if (timeTillEnd > 0 && timeTillEnd < refreshTime * 6)
                                {
                                    double timeSinceLastSingleRefresh = DateTime.Now.Subtract(auction.LastUpdate).TotalSeconds;

                                    if (timeSinceLastSingleRefresh > refreshTime)
                                    {
                                        auction.RefreshStatus = AuctionRefreshStatus.Refreshing;
                                        this.EbayWebQueueService.Enqueue(auction);
                                    }
                                }
                                else if (timeTillEnd < 0)
                                {
                                    //our auction is over but it hasn't been updated yet, so do a last refresh
                                    if (DateTime.Compare(auction.EndDate, auction.LastUpdate) >= 0)
                                    {
                                        // An auction that has ended but was last updated at or
                                        // before its end date gets one final refresh. An auction
                                        // with exactly zero seconds left matches neither branch.
                                        auction.RefreshStatus = AuctionRefreshStatus.Refreshing;
                                        this.EbayWebQueueService.Enqueue(auction);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured when auto refreshing the watched auctions.", e);
            }
        }

        /// <summary>
        /// Sets triggered and pending bits for the end-related alerts an auction has enabled. It
        /// then lets AlerterService announce whatever is pending. The triggered bits make each of
        /// these alerts fire at most once.
        /// </summary>
        private void CheckAuctionAlerts()
        {
            try
            {
                foreach (AuctionItem auction in this.WatchedAuctionService.GetAuctionsByGroup(String.Empty))
                {
                    if (!this.IsRunning)
                    {
                        return;
                    }

                    // Only auctions with some alert enabled are checked. HandleAlerts is called
                    // for each of them on every pass, and does nothing when no bits are pending.
                    if (!auction.AlertFlags.Equals((int)AuctionAlerts.None))
                    {
                        TimeSpan span = auction.EndDate.Subtract(DateTime.Now);

                        if (auction.AlertSet(AuctionAlerts.AbountToEnd) || auction.AlertSet(AuctionAlerts.AuctionEnded))
                        {
                            if (auction.AlertSet(AuctionAlerts.AuctionEnded))
                            {
                                if (!auction.AlertHasTriggered(AuctionAlerts.AuctionEnded))
                                {
                                    // Fires only in the five seconds after the end: for an auction
                                    // ending at 12:00:00, a pass at 12:00:02 sees -2 and triggers.
                                    // A pass that falls outside this window does not raise the
                                    // alert.
                                    if (span.TotalSeconds > -5 && span.TotalSeconds <= 0)
                                    {
                                        auction.AlertsTriggered = auction.AlertsTriggered | (int)AuctionAlerts.AuctionEnded;
                                        auction.AlertsPendingNotification = auction.AlertsPendingNotification | (int)AuctionAlerts.AuctionEnded;
                                    }
                                }
                            }

                            if (auction.AlertSet(AuctionAlerts.AbountToEnd))
                            {
                                if (!auction.AlertHasTriggered(AuctionAlerts.AbountToEnd))
                                {
                                    // AboutToEndDuration is compared as seconds of remaining time;
                                    // the alert fires on the first pass with between 0 and that
                                    // many seconds left.
                                    if (span.TotalSeconds > 0 && span.TotalSeconds < Settings.Default.AboutToEndDuration)
                                    {
                                        auction.AlertsTriggered = auction.AlertsTriggered | (int)AuctionAlerts.AbountToEnd;
                                        auction.AlertsPendingNotification = auction.AlertsPendingNotification | (int)AuctionAlerts.AbountToEnd;
                                    }
                                }
                            }
                        }

                        // The pending bits set above are consumed here, because HandleAlerts
                        // clears them after announcing them.
                        this.AlerterService.HandleAlerts(auction);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while checking the watched auction(s) alert status.", e);
            }
        }
    }
}
