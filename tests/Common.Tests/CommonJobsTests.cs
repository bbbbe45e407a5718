/*
 * Drives the Common services as the application would. Each test builds an App with marketplace
 * items, hands work to the eBay queue or a service, then waits on the Listener's lists or on
 * UsageStats counters, since results arrive on queue threads. Two private subclasses replace
 * HandleObjectProcess: Held only records what the scheduler queues, and Counting measures how many
 * items run at once and when the all-done alert fires. The last tests call ColumnInfo, Transform,
 * FileIO and UsageStatsCollection directly, with no queue.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using eBay.Service.Core.Soap;
using PELNERIX.Common.Abstracts;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using Xunit;
using static PELNERIX.Common.Constants.Enums;
using static PELNERIX.Common.Tests.App;

namespace PELNERIX.Common.Tests
{
    public class CommonJobsTests
    {
        [Fact]
        public void SavedSearchReturnsOnlyMatchingItemsAndAlertsWhenAsked()
        {
            using (App app = new App(
                Item("101", "Vintage camera lens", "alice", "20"),
                Item("102", "Vintage camera body", "bob", "50"),
                Item("103", "Vintage camera strap", "alice", "200"),
                Item("104", "Modern camera", "alice", "20"),
                Item("105", "Vintage camera case", "alice", "30"),
                Item("106", "Vintage camera bag", "carol", "25")))
            {
                // Of the six items, only 101 and 106 pass. 102 is from the excluded seller bob,
                // 103 costs 200, above PriceTo 100, 104 lacks "vintage", and 105 is named in
                // ExcludedAuctions by its "id - title" text.
                Search search = new Search { Title = "cams", Term = "vintage camera", Site = SiteCodeType.US, PriceFrom = 10, PriceTo = 100,
                    SellersExcluded = new List<string> { "bob" }, ExcludedAuctions = new List<string> { "105 - Vintage camera case" }, AlertOnSearchComplete = true };
                // No item is sold by dave, so the results stay empty and AlertOnlyWithResults
                // holds back the completion alert.
                Search none = new Search { Title = "none", Term = "camera", Site = SiteCodeType.US, SellersIncluded = new List<string> { "dave" },
                    AlertOnSearchComplete = true, AlertOnlyWithResults = true };
                app.Queue.Enqueue(search);
                app.Queue.Enqueue(none);

                Assert.Same(search, Wait(app.L.Searches, s => s == search));
                Assert.Equal(new[] { "101", "106" }, search.Results.Select(a => a.Id).OrderBy(id => id));
                // Prices read as the currency code followed by two decimals.
                Assert.Equal("USD 20.00", search.Results.Single(a => a.Id == "101").CurrentPrice);
                Assert.Contains("Matched Results: 2", Wait(app.L.Alerts, a => a.Source == search).Message);

                // Two search calls mean the second search has run, so the checks that it found
                // nothing and raised no alert are not made too early.
                Until(() => app.Stats.GetSearchResults == 2);
                Assert.Empty(none.Results);
                Assert.DoesNotContain(app.L.Alerts, a => a.Source == none);
            }
        }

        [Fact]
        public void FailedSearchKeepsItsResultsAndShowsTheError()
        {
            using (App app = new App(Item("111", "Vintage camera lens", "alice", "20")))
            {
                // Category 999 is not in the marketplace, so this search fails.
                Search search = new Search { Title = "bad", Term = "camera", Site = SiteCodeType.US, Category = new Category { ID = "999" } };
                AuctionItem old = new AuctionItem { Id = "1" };
                // A result from before the run, used to show that a failed run leaves earlier
                // results in place.
                search.Results.Add(old);
                // Cleared before enqueueing, so Wait only finds the box this failure raises, which
                // names the search's title.
                lock (Boxes) Boxes.Clear();
                app.Queue.Enqueue(search);

                Wait(app.L.Failed, s => s == search);
                Assert.Contains("Category 999 is not valid", Wait(Boxes, b => b.Contains("'bad'")));
                Assert.Same(old, search.Results.Single());
            }
        }

        [Fact]
        public void RefreshedAuctionFlagsItsChangesAndTheAlerterReportsThem()
        {
            using (App app = new App(Item("201", "Old radio", "alice", "10", "bids='1' highBidder='bea' hits='5'")))
            {
                AuctionItem auction = new AuctionItem { Id = "201" };
                // An auction without full detail is fetched when it is watched. With no alert
                // flags set yet, nothing is pending afterwards.
                app.Watch.AddAuctionsToWatch(new[] { auction });
                Until(() => auction.HasFullDetail);
                Assert.Equal("Old radio", auction.Title);
                Assert.Equal("bea", auction.HighBidder);
                Assert.Equal(0, auction.AlertsPendingNotification);

                // Four kinds of change are watched. The rewrite below changes the price from 10 to
                // 12.5, the bids from 1 to 2 and the high bidder from bea to dan, while hits stay
                // at 5, so only three flags become pending.
                auction.AlertFlags = (int)(AuctionAlerts.PriceChanged | AuctionAlerts.BidCountChanged | AuctionAlerts.HighBidderChanged | AuctionAlerts.HitCountChanged);
                Write(Item("201", "Old radio", "alice", "12.5", "bids='2' highBidder='dan' hits='5'"));
                app.Queue.Enqueue(auction);
                // The second GetItem call is the refresh; the first was the fetch made when the
                // auction was watched.
                Until(() => app.Stats.GetItem == 2);

                int changes = (int)(AuctionAlerts.PriceChanged | AuctionAlerts.BidCountChanged | AuctionAlerts.HighBidderChanged);
                Assert.Equal(changes, auction.AlertsPendingNotification);
                // Reporting publishes one alert naming each change, clears the pending flags and
                // records them as triggered.
                app.Root.Services.Get<AlerterService>().HandleAlerts(auction);

                string message = Wait(app.L.Alerts, a => a.Source == auction).Message;
                Assert.Contains("Price changed (New Price: USD 12.50)", message);
                Assert.Contains("Bid count changed (New Bid Count: 2)", message);
                Assert.Contains("High bidder changed (New High Bidder: dan)", message);
                Assert.DoesNotContain("Hit count", message);
                Assert.Equal(0, auction.AlertsPendingNotification);
                Assert.Equal(changes, auction.AlertsTriggered);
            }
        }

        [Fact]
        public void CategoriesLoadLevelByLevelThenComeFromTheCache()
        {
            using (App app = new App())
            {
                CategoryService categories = app.Root.Services.Get<CategoryService>();
                // The root has ID "0". Its children arrive sorted by name, though the file lists
                // Cameras before Books, and the children of Cameras stay null until asked for.
                categories.BeginLoadCategories(SiteCodeType.US);
                Category root = Wait(app.L.Categories, c => c.Item2.ID == "0").Item2;
                Assert.Equal(new[] { "Books", "Cameras" }, root.Children.Select(c => c.Name));
                Category cameras = root.Children[1];
                Assert.True(cameras.HasChildren);
                Assert.Null(cameras.Children);

                // The key is the site code followed by the category id. The result is published on
                // the same Cameras object, with its children at level 2, and GetCategory finds
                // them afterwards.
                categories.BeginGetChildCategories("US1");
                Wait(app.L.Categories, c => c.Item2 == cameras);
                Assert.Equal(new[] { "Bodies", "Lenses" }, cameras.Children.Select(c => c.Name));
                Assert.All(cameras.Children, c => Assert.Equal(2, c.Level));
                Assert.Equal("Lenses", categories.GetCategory(SiteCodeType.US, "11").Name);
                // Two category calls in all: the top level and the Cameras level.
                Until(() => app.Stats.GetCategories == 2);

                // Asked again, both answers come from the cache. The publications are already in
                // the list without any wait, CategoryService itself is the sender, and the call
                // count stays at 2.
                categories.BeginGetChildCategories("US1");
                categories.BeginLoadCategories(SiteCodeType.US);
                lock (app.L.Categories)
                    Assert.Equal(new object[] { categories, categories }, app.L.Categories.Skip(2).Select(c => c.Item1));
                Assert.Equal(2, app.Stats.GetCategories);
            }
        }

        [Fact]
        public void SellerImportFillsPagesUntilTheTotalAndAnUnknownSellerEndsWithItsError()
        {
            // Twenty-five lots, numbered 300 to 324, all sold by sam.
            using (App app = new App(Enumerable.Range(300, 25).Select(i => Item(i.ToString(), "Lot " + i, "sam", "3")).ToArray()))
            {
                FullSellerDetail sam = new FullSellerDetail("sam", 1000), nobody = new FullSellerDetail("nobody", 1000);
                app.Queue.Enqueue(sam);
                app.Queue.Enqueue(nobody);

                // Listener requeues sam page by page, so sam reaches the list only once all 25
                // lots are in. Page 2 and 25 distinct ids show that no lot came twice across
                // pages.
                Wait(app.L.Imports, d => d == sam);
                Assert.Equal(25, sam.TotalAuctions);
                Assert.Equal(2, sam.PageNumber);
                Assert.Equal(25, sam.Auctions.Select(a => a.Id).Distinct().Count());
                // Every imported lot is placed in the group "sam page 1".
                Assert.All(sam.Auctions, a => Assert.Equal("sam page 1", a.WatchGroup));

                // An unknown seller carries an error, so Listener records it at once, with no
                // auctions.
                Wait(app.L.Imports, d => d == nobody);
                Assert.Equal("The user name could not be found in the eBay database", nobody.ErrorMsg);
                Assert.Empty(nobody.Auctions);
            }
        }

        [Fact]
        public void SellerEventsUpdateTheWatchedAuctionsOfThatSeller()
        {
            // Tom's item is written the same both times, so only sue's items can change.
            string tom = Item("503", "Lamp", "tom", "7");
            using (App app = new App(Item("501", "Vase", "sue", "5"), Item("502", "Bowl", "sue", "6"), tom))
            {
                AuctionItem vase = new AuctionItem { Id = "501" }, bowl = new AuctionItem { Id = "502" }, lamp = new AuctionItem { Id = "503" };
                app.Watch.AddAuctionsToWatch(new[] { vase, bowl, lamp });
                Until(() => vase.HasFullDetail && bowl.HasFullDetail && lamp.HasFullDetail);
                // Kept to show that the lamp is not refreshed by sue's events.
                DateTime lampUpdated = lamp.LastUpdate;

                // The vase goes from 5 to 9 with a bid, and the bowl is unchanged.
                Write(Item("501", "Vase", "sue", "9", "bids='1'"), Item("502", "Bowl", "sue", "6"), tom);
                app.Queue.Enqueue(new SellerEvents(DateTime.Now.AddMinutes(-1), "sue"));
                // One seller-events call made means the pass over the watch list has finished
                // before the checks run.
                Until(() => app.Stats.GetSellerEvents == 1);

                Assert.Equal("USD 9.00", vase.CurrentPrice);
                Assert.Equal(1, vase.BidCount);
                Assert.Equal("USD 6.00", bowl.CurrentPrice);
                Assert.Equal(lampUpdated, lamp.LastUpdate);
            }
        }

        [Fact]
        public void SellerEventsPassOverAWatchedAuctionWithNoSellerYet()
        {
            // The jug's change is dated 5 s before now, inside the one-minute window asked for
            // below.
            using (App app = new App(Item("511", "Jug", "sue", "8", "changed='" + In(-5) + "'")))
            {
                AuctionItem jug = new AuctionItem { Id = "511", Seller = "sue", HasFullDetail = true };
                // Auction 510 has no seller, and the pass has to move on past it to reach the jug.
                app.Watch.AddAuctionsToWatch(new[] { new AuctionItem { Id = "510", HasFullDetail = true }, jug });
                app.Queue.Enqueue(new SellerEvents(DateTime.Now.AddMinutes(-1), "sue"));
                Until(() => jug.CurrentPrice == "USD 8.00");
            }
        }

        [Fact]
        public void WatchGroupsAndTheWatchListAddMergeAndRemove()
        {
            using (App app = new App())
            {
                WatchedAuctionsService watch = app.Watch;
                // Adding g2 twice leaves one g2 and counts one update.
                watch.AddWatchGroup("g2");
                watch.AddWatchGroup("g2");
                Assert.Equal(new[] { "Default", "g2" }, watch.WatchGroups.Cast<string>());
                Assert.Equal(1, app.L.Updates);

                AuctionItem x = new AuctionItem { Id = "601", WatchGroup = "g2", HasFullDetail = true };
                AuctionItem y = new AuctionItem { Id = "602", WatchGroup = "Default", HasFullDetail = true, BidCount = 1 };
                // A group named by an added auction, here g3, is created if it is missing.
                watch.AddAuctionsToWatch(new[] { x, y, new AuctionItem { Id = "603", WatchGroup = "g3", HasFullDetail = true } });
                Assert.Contains("g3", watch.WatchGroups.Cast<string>());
                // A known Id merges into the watched auction instead of adding another. The count
                // stays 3, y takes the new bid count, and y moves to g2.
                watch.AddAuctionsToWatch(new[] { new AuctionItem { Id = "602", WatchGroup = "g2", BidCount = 3 } });
                Assert.Equal(3, watch.WatchedAuctions.Count);
                Assert.Equal(3, y.BidCount);
                Assert.Equal(new[] { x, y }, watch.GetAuctionsByGroup("g2"));

                // Removing a group removes its auctions and publishes the group name.
                watch.RemoveWatchGroup("g2");
                Assert.Equal("g2", app.L.DeletedGroups.Single());
                Assert.Equal(new[] { "603" }, watch.WatchedAuctions.Select(a => a.Id));
                watch.RemoveWatchGroup("g3");
                // Default is still listed after its removal call, while every auction is gone.
                watch.RemoveWatchGroup("Default");
                Assert.Equal(new[] { "Default" }, watch.WatchGroups.Cast<string>());
                Assert.Empty(watch.WatchedAuctions);
            }
        }

        [Fact]
        public void DeletingAWatchGroupKeepsTheAuctionsWithNoGroup()
        {
            using (App app = new App())
            {
                // 611 is in g4; 612 names no group and stays when g4 is removed.
                app.Watch.AddAuctionsToWatch(new[] { new AuctionItem { Id = "611", WatchGroup = "g4", HasFullDetail = true }, new AuctionItem { Id = "612", HasFullDetail = true } });
                app.Watch.RemoveWatchGroup("g4");
                Assert.Equal(new[] { "612" }, app.Watch.WatchedAuctions.Select(a => a.Id));
            }
        }

        [Fact]
        public void UnregisteredWatchLimitOfFiftyStopsTheBatch()
        {
            using (App app = new App())
            {
                // The limit applies to a user who is not authenticated.
                Assert.False(ConnectivityAndAuthentication.IsAuthenticated);
                lock (Boxes) Boxes.Clear();
                app.Watch.AddAuctionsToWatch(Enumerable.Range(0, 49).Select(i => new AuctionItem { Id = "L" + i, HasFullDetail = true }).ToArray());
                // The second batch has room for one: L49 makes 50, L50 and L51 are not added, and
                // the limit message box is noted.
                app.Watch.AddAuctionsToWatch(Enumerable.Range(49, 3).Select(i => new AuctionItem { Id = "L" + i, HasFullDetail = true }).ToArray());

                Assert.Equal(50, app.Watch.WatchedAuctions.Count);
                Assert.Equal(0, app.Watch.FreeSpaces);
                Assert.Contains(Boxes, b => b.StartsWith("Maximium Unregistered Watch Limit Reached"));
            }
        }

        [Fact]
        public void SearchesWatchesCategoriesAndUsageStatsSurviveSaveAndLoad()
        {
            FileIO io = new FileIO();
            // A fresh directory for each run, removed in finally even when an assert fails.
            string dir = Path.Combine(Path.GetTempPath(), "pelnerix-io-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                Search search = new Search { Title = "t", Term = "radio -broken", PriceTo = 40, SellersExcluded = new List<string> { "bob" },
                    Category = new Category { ID = "11", Name = "Lenses", Site = SiteCodeType.UK }, RepeatDuration = TimeSpan.FromMinutes(7) };
                search.Results.Add(new AuctionItem { Id = "9", Title = "radio" });
                Assert.True(io.SaveSearches(Path.Combine(dir, "s.bin"), new List<Search> { search }));
                Search s = io.LoadSearches(Path.Combine(dir, "s.bin")).Single();
                // Term, price cap, excluded seller, category, site, repeat interval and results
                // all come back; the price cap returns as the double 40.0.
                Assert.Equal(new object[] { search.Id, "radio -broken", 40.0, "bob", "Lenses", SiteCodeType.UK, TimeSpan.FromMinutes(7), "9" },
                    new object[] { s.Id, s.Term, s.PriceTo, s.SellersExcluded.Single(), s.Category.Name, s.Category.Site, s.RepeatDuration, s.Results.Single().Id });

                AuctionItem watched = new AuctionItem { Id = "7", WatchGroup = "g", AlertFlags = 5, HasFullDetail = true, EndDate = new DateTime(2030, 1, 2) };
                Assert.True(io.SaveWatches(Path.Combine(dir, "w.bin"), new List<AuctionItem> { watched }));
                AuctionItem w = io.LoadWatches(Path.Combine(dir, "w.bin")).Single();
                Assert.Equal(new object[] { "7", "g", 5, true, new DateTime(2030, 1, 2) }, new object[] { w.Id, w.WatchGroup, w.AlertFlags, w.HasFullDetail, w.EndDate });

                Category root = new Category { ID = "0", Site = SiteCodeType.US, Children = new List<Category> { new Category { ID = "1", Name = "Cameras" } } };
                Assert.True(io.SaveCategories(Path.Combine(dir, "c.bin"), new List<Category> { root }));
                Assert.Equal("Cameras", io.LoadCategories(Path.Combine(dir, "c.bin")).Single().Children.Single().Name);

                UsageStatsCollection stats = new UsageStatsCollection { new UsageStats { GetItem = 3 }, new UsageStats { GetItem = 4, EmailsSent = 1 } };
                Assert.True(io.SaveUsageStats(Path.Combine(dir, "u.bin"), stats));
                UsageStats total = io.LoadUsageStats(Path.Combine(dir, "u.bin")).GetTotalStats();
                // The totals add GetItem 3 + 4 = 7 and emails 0 + 1 = 1, and Sessions counts the
                // two entries.
                Assert.Equal(new long[] { 7, 1, 2 }, new[] { total.GetItem, total.EmailsSent, total.Sessions });

                // A missing file loads as an empty list rather than throwing.
                Assert.Empty(io.LoadWatches(Path.Combine(dir, "missing.bin")));
                Assert.Empty(io.LoadSearches(Path.Combine(dir, "missing.bin")));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void SchedulerQueuesDueSearchesPastOneWithNoTermAndTriggersAboutToEndAndEndedAlerts()
        {
            // When first fetched, 801 ends 100 s away and 802 ends 60 s away. 803 is the only item
            // the widget searches can match.
            using (App app = new App(Item("801", "Clock", "ann", "4", "end='" + In(100) + "'"), Item("802", "Watch", "ann", "4", "end='" + In(60) + "'"),
                Item("803", "Widget", "ann", "2")))
            {
                AuctionItem soon = new AuctionItem { Id = "801" }, ending = new AuctionItem { Id = "802" };
                app.Watch.AddAuctionsToWatch(new[] { soon, ending });
                Until(() => soon.HasFullDetail && ending.HasFullDetail);
                // The end is set once the details are in, so a slow start cannot miss the ended window.
                Write(Item("801", "Clock", "ann", "4", "end='" + In(100) + "'"), Item("802", "Watch", "ann", "4", "end='" + In(3) + "'"), Item("803", "Widget", "ann", "2"));
                ending.EndDate = DateTime.Now.AddSeconds(3);
                // Each watched auction asks for one alert: the clock for about-to-end, the watch
                // for ended.
                soon.AlertFlags = (int)AuctionAlerts.AbountToEnd;
                ending.AlertFlags = (int)AuctionAlerts.AuctionEnded;

                // due last ran ten minutes ago and comes round again; later ran just now and is
                // not queued.
                Search due = new Search { Title = "due", Term = "widget", Site = SiteCodeType.US, IsScheduled = true, LastRan = DateTime.Now.AddMinutes(-10) };
                Search later = new Search { Title = "later", Term = "widget", Site = SiteCodeType.US, IsScheduled = true, LastRan = DateTime.Now };
                Scheduler scheduler = app.Root.Services.Get<Scheduler>();
                // a new search scheduled before its term was typed is skipped, not a stop of the pass
                scheduler.Searches = new List<Search> { new Search { Title = "no term", IsScheduled = true }, due, later };
                scheduler.Start();

                // Only 803 matches "widget".
                Assert.Equal("803", Wait(app.L.Searches, s => s == due).Results.Single().Id);
                Assert.StartsWith("Clock - About to end", Wait(app.L.Alerts, a => a.Source == soon).Message);
                Assert.StartsWith("Watch - Has ended", Wait(app.L.Alerts, a => a.Source == ending).Message);
                // later is never published, since it is not yet due.
                Assert.DoesNotContain(later, app.L.Searches);
                // Sending the about-to-end alert clears its pending flag.
                Assert.Equal(0, soon.AlertsPendingNotification);
            }
        }

        [Fact]
        public void SchedulerSetsTheNextRunOfADueSearchOneIntervalAway()
        {
            using (App app = new App())
            {
                // Held takes the place of the queue, so the due search is recorded but never run.
                Held held = new Held();
                // No LastRan is set, so the search is due at once.
                Search due = new Search { Title = "due", Term = "widget", IsScheduled = true, RepeatDuration = TimeSpan.FromMinutes(1) };
                Scheduler scheduler = app.Root.Services.Get<Scheduler>();
                scheduler.EbayWebQueueService = held;
                scheduler.Searches = new List<Search> { due };
                DateTime before = DateTime.Now;
                scheduler.Start();

                Until(() => { lock (held.Items) return held.Items.Contains(due); });
                // LastRan is stamped when the search is queued, between the start and this check.
                Assert.InRange(due.LastRan, before, DateTime.Now);
            }
        }

        /// <summary>Notes what the scheduler queues and runs none of it.</summary>
        private class Held : EbayWebQueueService
        {
            /// <summary>
            /// Written from scheduler threads, so both reads and writes lock it.
            /// </summary>
            public readonly List<object> Items = new List<object>();
            public Held() : base(1, new UsageStats()) { }
            public override void HandleObjectProcess(object targetObject) { lock (Items) Items.Add(targetObject); }
        }

        /// <summary>Notes how many numbers run at once and any all-done alert raised while one still runs; odd numbers take no time.</summary>
        private class Counting : QueueService
        {
            /// <summary>
            /// Running and Most count the even items in progress and the peak seen. Done counts all
            /// finished items. EarlyAlerts counts all-done alerts raised while an item still ran.
            /// Wait is the sleep, in ms, for even items.
            /// </summary>
            public int Running, Most, Done, EarlyAlerts, Wait;
            public Counting(int maxThreads) : base(maxThreads)
            {
                // An alert with empty text is the one these tests take as all done.
                StatusAlert += (sender, e) => { if (e.Data == string.Empty && Running > 0) Interlocked.Increment(ref EarlyAlerts); };
            }
            public override void HandleObjectProcess(object targetObject)
            {
                if ((int)targetObject % 2 == 0)
                {
                    int running = Interlocked.Increment(ref Running);
                    // Interlocked has no max operation, so the peak is updated under a lock.
                    lock (this) Most = Math.Max(Most, running);
                    Thread.Sleep(Wait);
                    Interlocked.Decrement(ref Running);
                }
                Interlocked.Increment(ref Done);
            }
        }

        [Fact]
        public void QueueKeepsToItsThreadLimitAndSaysAllDoneOnlyWhenAllAre()
        {
            // With one thread, three 150 ms items run one after another, so the peak stays at 1.
            Counting queue = new Counting(1) { Wait = 150 };
            queue.Enqueue(0);
            queue.Enqueue(2);
            queue.Enqueue(4);
            Until(() => queue.Done == 3);
            Assert.Equal(1, queue.Most);

            // a worker started while the last run's item is still processing
            queue.Enqueue(6);
            Until(() => queue.Running == 1);
            queue.Enqueue(8);
            Until(() => queue.Done == 5);
            Assert.Equal(1, queue.Most);

            // a quick item done while a slow one still runs
            queue = new Counting(2) { Wait = 30 };
            for (int i = 0; i < 50; i++, Thread.Sleep(40))
            {
                queue.Enqueue(2 * i);
                queue.Enqueue(2 * i + 1);
            }
            // 50 rounds of two items give 100.
            Until(() => queue.Done == 100);
            Assert.Equal(0, queue.EarlyAlerts);
        }

        [Fact]
        public void ColumnInfoParsesWritesAndSortsTheSavedColumnLists()
        {
            // The fields go name, display text, width, display index, and ToString writes them
            // back in that order.
            ColumnInfo column = new ColumnInfo("clmTitle,Title,250,3");
            Assert.Equal(new object[] { "clmTitle", "Title", 250, 3 }, new object[] { column.Name, column.DisplayText, column.Width, column.DisplayIndex });
            Assert.Equal("clmTitle,Title,250,3", column.ToString());

            // The saved default column lists for both the search and watch views.
            foreach (StringCollection saved in new[] { Settings.Default.SearchColumnInfo, Settings.Default.WatchColumnInfo })
            {
                List<ColumnInfo> columns = Transform.StringCollectionToColumnInfo(saved);
                // Display indexes run from 0 to n-1 in stored order.
                Assert.Equal(Enumerable.Range(0, columns.Count), columns.Select(c => c.DisplayIndex));
                Assert.Contains(columns, c => c.Name == "clmTimeLeft");
                // Parsing and then writing gives back the same strings.
                Assert.Equal(saved.Cast<string>(), Transform.ColumnInfoToStringCollection(columns).Cast<string>());
                columns.Reverse();
                // Sort orders by DisplayIndex, so the reversed list starts at 0 again.
                columns.Sort();
                Assert.Equal(0, columns[0].DisplayIndex);
            }
        }

        [Fact]
        public void TransformNamesAlertsFormatsTimesAndMergesListings()
        {
            // Every alert except None survives the round trip through its name.
            foreach (AuctionAlerts alert in Enum.GetValues(typeof(AuctionAlerts)).Cast<AuctionAlerts>().Where(a => a != AuctionAlerts.None))
                Assert.Equal(alert, Transform.StringToAuctionAlert(Transform.AuctionAlertToString(alert)));
            // An unknown name comes back as AbountToEnd.
            Assert.Equal(AuctionAlerts.AbountToEnd, Transform.StringToAuctionAlert("nonsense"));
            // One day is written singular; zero days is written plural.
            Assert.Equal("1 day 02:03:04", Transform.TimeSpanToString(new TimeSpan(1, 2, 3, 4)));
            Assert.Equal("0 days 00:00:05", Transform.TimeSpanToString(TimeSpan.FromSeconds(5)));

            AmountType price = new AmountType { currencyID = CurrencyCodeType.GBP, Value = 1234.5 };
            // Built and disposed at once, so App's static setup and the settings reset have run
            // before the item is converted.
            using (new App()) { }
            AuctionItem item = new AuctionItem(new ItemType
            {
                ItemID = "5", Title = "Kettle", ListingType = ListingTypeCodeType.FixedPriceItem, Quantity = 3, Location = "Leeds",
                Country = CountryCodeType.GB, CountrySpecified = true, Seller = new UserType { UserID = "kim" },
                SellingStatus = new SellingStatusType { CurrentPrice = price, QuantitySold = 1 },
                ListingDetails = new ListingDetailsType { EndTime = DateTime.UtcNow }, ShippingDetails = new ShippingDetailsType()
            });
            // A fixed-price item shows its price as Buy It Now and an empty current price. The
            // quantity left is 3 - 1 = 2, the country code becomes the country name, and empty
            // shipping details read "Unknown".
            Assert.Equal(new object[] { "", "GBP 1,234.50", 2, 1, "Leeds, United Kingdom", "Unknown", "kim" },
                new object[] { item.CurrentPrice, item.BuyItNow, item.Quantity, item.QuantitySold, item.ItemLocation, item.ShippingCost, item.Seller });
        }

        [Fact]
        public void UsageStatsTotalCountsTheSessionsAndDateRangesExcludeTheirEnd()
        {
            UsageStatsCollection stats = new UsageStatsCollection { new UsageStats { GetSearchResults = 2 }, new UsageStats { GetSearchResults = 5 } };
            // Totals sum each count, 2 + 5 = 7, and Sessions is the number of entries, 0 for an
            // empty collection.
            UsageStats total = stats.GetTotalStats();
            Assert.Equal(7, total.GetSearchResults);
            Assert.Equal(2, total.Sessions);
            Assert.Equal(0, new UsageStatsCollection().GetTotalStats().Sessions);
            // The current session is the last entry.
            Assert.Same(stats[1], stats.CurrentSessionStats);

            DateTime first = stats[0].SessionDate;
            // A range from first to first is empty, since the end is excluded. A range ending one
            // second after now takes in both sessions.
            Assert.Equal(0, stats.GetDateRangeStats(first, first).GetSearchResults);
            Assert.Equal(7, stats.GetDateRangeStats(first, DateTime.Now.AddSeconds(1)).GetSearchResults);
            // A range wholly before the first session finds nothing.
            Assert.Equal(0, stats.GetDateRangeStats(first.AddDays(-2), first.AddDays(-1)).GetSearchResults);
            Assert.Equal(new long[] { 2, 0 }, new[] { stats.GetDateRangeStats(first, DateTime.Now.AddSeconds(1)).Sessions, stats.GetDateRangeStats(first, first).Sessions });
        }
    }
}
