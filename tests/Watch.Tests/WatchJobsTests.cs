/*
 * Tests the Watch module end to end through App. Each test writes the market file with the items
 * it needs, builds an App, and drives the UI through the helpers here. These helpers press the
 * Watches button, read and select navigator rows, walk context menus and select result rows. Work
 * done in the background is awaited with Until. Message boxes are answered Cancel unless a test
 * sets App.Answer to OK first. Box waits until the expected box has been shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls.Views;
using PELNERIX.WatchModule.Views;
using Xunit;
using static PELNERIX.Common.Constants.Enums;
using static PELNERIX.WatchModule.Tests.App;

namespace PELNERIX.WatchModule.Tests
{
    public class WatchJobsTests
    {
        /// <summary>
        /// Builds auctions with only an id and a group; tests wait for the rest of the details to
        /// arrive.
        /// </summary>
        private static AuctionItem[] Watched(string group, params string[] ids)
        {
            return ids.Select(id => new AuctionItem { Id = id, WatchGroup = group }).ToArray();
        }

        /// <summary>
        /// Forty-five items with ids 501 to 545, all sold by "bulk".
        /// </summary>
        private static readonly string[] Bulk = Enumerable.Range(1, 45).Select(i => Item((500 + i).ToString(), "bulk")).ToArray();

        private static WatchNavigator ShowWatches(App app)
        {
            // Presses the Watches toolbar button, then returns the navigator view held by the
            // WatchNavigation work item.
            app.Shell.Tools.Items.Cast<ToolStripItem>().Single(b => b.Text == "Watches").PerformClick();
            Pump(100);
            return app.Part<WatchNavigator>("WatchNavigation", "WatchNavigatorView");
        }

        private static string[] Rows(WatchNavigator nav)
        {
            // The texts of the navigator's group rows, top to bottom.
            return Find<ListView>(nav, "lvWatches").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static void Select(WatchNavigator nav, int row)
        {
            ListView lv = Find<ListView>(nav, "lvWatches");
            // The row is selected first and then the list is clicked, so the click handler sees
            // the new selection.
            lv.Items[row].Selected = true;
            Click(lv);
        }

        private static ListView List(App app)
        {
            // The right workspace must be showing a WatchListView; any other part makes the cast
            // throw.
            return Find<ListView>((WatchListView)app.Shell.Right.ActiveSmartPart, "lvResults");
        }

        /// <summary>Clicks a context menu item of the list, by its path of texts.</summary>
        private static void Menu(ListView rows, params string[] path)
        {
            // Each text picks the one menu item with that text among the current items, then moves
            // into its drop-down. The item matched last is clicked: ("Add To Watch", "Cams") opens
            // Add To Watch and clicks Cams.
            ToolStripItemCollection items = rows.ContextMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
            Pump(100);
        }

        private static void SelectRows(ListView rows, params string[] ids)
        {
            // Selects the rows whose Tag is one of the ids and clears the selection on every other
            // row.
            foreach (ListViewItem r in rows.Items) r.Selected = ids.Contains((string)r.Tag);
        }

        [Fact]
        public void WatchesButtonShowsGroupsWithCountsAndTheListsOfTheSelectedGroup()
        {
            // Three watches, one in Default and two in Cams, give the counts "(3)", "(1)" and
            // "(2)". The all-watches list is ready once three rows show a "Lens " title from the
            // market file.
            using (App app = new App(Item("1"), Item("2"), Item("3")))
            {
                app.Watch.AddWatchGroup("Cams");
                app.Watch.AddAuctionsToWatch(Watched("Default", "1").Concat(Watched("Cams", "2", "3")).ToArray());
                WatchNavigator nav = ShowWatches(app);

                Assert.Same(nav, app.Shell.Left.ActiveSmartPart);
                Assert.Equal(new[] { "All Watched Auctions (3)", "Default (1)", "Cams (2)" }, Rows(nav));
                ListView all = List(app);
                Until(() => all.Items.Cast<ListViewItem>().Count(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text.StartsWith("Lens "))) == 3);

                // Row 2 is Cams; selecting it shows that group's own list view, keyed
                // "WatchListItem_Cams".
                Select(nav, 2);
                Assert.Same(app.Part<WatchListView>("WatchList", "WatchListItem_Cams"), app.Shell.Right.ActiveSmartPart);
                Until(() => List(app).Items.Count == 2);
                Assert.True(app.Shell.Tools.Items.OfType<ToolStripButton>().Single(b => b.Text == "Watches").Checked);
            }
        }

        [Fact]
        public void AddGroupNeedsANameAndDeleteAsksFirst()
        {
            // Adding with an empty name shows a box; with a name, the new group is the last row
            // with a count of zero.
            using (App app = new App(Item("1")))
            {
                WatchNavigator nav = ShowWatches(app);
                Link(Find<LinkLabel>(nav, "lbAddnew"));
                Box("No Group Name Specified");
                Find<TextBox>(nav, "txtGroup").Text = "Cams";
                Link(Find<LinkLabel>(nav, "lbAddnew"));
                Assert.Equal("Cams (0)", Rows(nav).Last());

                app.Watch.AddAuctionsToWatch(Watched("Cams", "1"));
                Select(nav, 2);
                WatchListView cams = app.Part<WatchListView>("WatchList", "WatchListItem_Cams");
                // The first delete is answered Cancel, so the group stays; the second is answered
                // OK.
                Link(Find<LinkLabel>(nav, "lbDeleteWatch"));
                Box("Confirm Delete Watch Group");
                Assert.Contains("Cams", app.Watch.WatchGroups.Cast<string>());

                App.Answer = DialogResult.OK;
                Link(Find<LinkLabel>(nav, "lbDeleteWatch"));
                Box("Confirm Delete Watch Group");
                // After the delete, the group's list view is gone from the work item and the
                // workspace, is disposed, and is not made again when the watches are shown anew.
                Assert.Equal(new[] { "All Watched Auctions (0)", "Default (0)" }, Rows(nav));
                Assert.Null(app.Part<WatchListView>("WatchList", "WatchListItem_Cams"));
                Assert.DoesNotContain(cams, app.Shell.Right.SmartParts);
                Assert.True(cams.IsDisposed);
                ShowWatches(app);
                Assert.Null(app.Part<WatchListView>("WatchList", "WatchListItem_Cams"));
            }
        }

        [Fact]
        public void ContextMenuDeleteLeavesTheAllRowAndItsWatches()
        {
            // With row 0, the all-watches row, selected, Delete Watch answered OK leaves both
            // watches and both groups.
            using (App app = new App(Item("1"), Item("2")))
            {
                app.Watch.AddWatchGroup("Cams");
                app.Watch.AddAuctionsToWatch(Watched("Default", "1").Concat(Watched("Cams", "2")).ToArray());
                WatchNavigator nav = ShowWatches(app);
                Select(nav, 0);
                App.Answer = DialogResult.OK;
                Menu(Find<ListView>(nav, "lvWatches"), "Delete Watch");
                Assert.Equal(2, app.Watch.WatchedAuctions.Count);
                Assert.Equal(new[] { "Default", "Cams" }, app.Watch.WatchGroups.Cast<string>());
            }
        }

        [Fact]
        public void AuctionIdIsAddedToTheSelectedGroupWithItsDetails()
        {
            // The id typed with spaces around it is accepted and added to the selected group,
            // Cams. Its title comes from the market file, the box is cleared and the row count
            // rises to one.
            using (App app = new App(Item("110"), Item("120")))
            {
                app.Watch.AddWatchGroup("Cams");
                WatchNavigator nav = ShowWatches(app);
                Select(nav, 2);
                Find<TextBox>(nav, "txtAuctionId").Text = " 120 ";
                Link(Find<LinkLabel>(nav, "lbAddAuctionId"));

                AuctionItem ai = app.Watch.WatchedAuctions.Single();
                Assert.Equal("Cams", ai.WatchGroup);
                Until(() => ai.Title == "Lens 120");
                Assert.Equal("", Find<TextBox>(nav, "txtAuctionId").Text);
                Assert.Equal("Cams (1)", Rows(nav)[2]);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("12x")]
        public void InvalidAuctionIdIsRefused(string id)
        {
            // An empty id and one with a letter are both refused with a box, and nothing is
            // watched.
            using (App app = new App())
            {
                WatchNavigator nav = ShowWatches(app);
                Find<TextBox>(nav, "txtAuctionId").Text = id;
                Link(Find<LinkLabel>(nav, "lbAddAuctionId"));
                Box("Invalid Auction Id");
                Assert.Empty(app.Watch.WatchedAuctions);
            }
        }

        [Fact]
        public void SearchResultsAddSelectedItemsToAWatchGroup()
        {
            // A search-results list is built directly with three auctions already in full detail.
            // Its context menu exists only once the list has been filled, so the test waits for
            // both.
            using (App app = new App())
            {
                app.Watch.AddWatchGroup("Cams");
                AuctionList results = app.RootWorkItem.Items.AddNew<AuctionList>();
                results.ListViewType = ListViewTypes.SearchResults;
                results.Auctions = Enumerable.Range(1, 3).Select(i => new AuctionItem { Id = i.ToString(), Title = "Lens", HasFullDetail = true }).ToList();
                app.Shell.Right.Show(results);
                results.BeginPopulateListView();
                ListView rows = Find<ListView>(results, "lvResults");
                Until(() => rows.Items.Count == 3 && rows.ContextMenuStrip != null);

                SelectRows(rows, "1", "3");
                Menu(rows, "Add To Watch", "Cams");
                Assert.Equal(new[] { "1", "3" }, app.Watch.GetAuctionsByGroup("Cams").Select(a => a.Id));
            }
        }

        [Fact]
        public void WatchListMenuRemovesSetsAndClearsAlertsRefreshesAndChangesTheList()
        {
            // Both watches must have full detail and the menu must exist before rows are acted on.
            using (App app = new App(Item("1"), Item("2")))
            {
                app.Watch.AddAuctionsToWatch(Watched("Default", "1", "2"));
                ShowWatches(app);
                ListView rows = List(app);
                AuctionItem one = app.Watch.WatchedAuctions[0];
                Until(() => rows.Items.Count == 2 && app.Watch.WatchedAuctions.All(a => a.HasFullDetail) && rows.ContextMenuStrip != null);
                SelectRows(rows, "1");

                // All alert types give flags 255; disabling only PriceChanged gives 254, so that
                // alert is the value 1; disabling all gives 0.
                Menu(rows, "Enable Alerts", "All Alert Types");
                Assert.Equal(255, one.AlertFlags);
                Menu(rows, "Disable Alerts", Transform.AuctionAlertToString(AuctionAlerts.PriceChanged));
                Assert.Equal(254, one.AlertFlags);
                Menu(rows, "Disable Alerts", "All Alert Types");
                Assert.Equal(0, one.AlertFlags);
                one.AlertsTriggered = 3;
                Menu(rows, "Clear Triggered Alerts");
                Assert.Equal(0, one.AlertsTriggered);

                DateTime last = one.LastUpdate;
                Menu(rows, "Refresh Item(s)");
                Until(() => one.LastUpdate > last);

                // Select Columns publishes a request for the WatchList view type, which the Host
                // records.
                Menu(rows, "Select Columns");
                Assert.Equal(ListViewTypes.WatchList, app.Shell.ColumnRequests.Single());
                bool grouped = Settings.Default.GroupListedItems;
                // Grouping by end date flips the saved setting and the list's ShowGroups together.
                Menu(rows, "Group Items By End Date");
                Assert.Equal(!grouped, Settings.Default.GroupListedItems);
                Assert.Equal(!grouped, rows.ShowGroups);

                SelectRows(rows, "1");
                Menu(rows, "Remove From Watch List");
                Assert.Equal("2", app.Watch.WatchedAuctions.Single().Id);
                Until(() => rows.Items.Count == 1);
            }
        }

        [Fact]
        public void PriceAndBidChangeTurnsAnAlertedRowRedAndRaisesANotification()
        {
            // Watch 1 starts at 20.00 with one bid; price-changed and bid-count alerts are enabled
            // on it.
            using (App app = new App(Item("1", "alice", "20.00", 1)))
            {
                app.Watch.AddAuctionsToWatch(Watched("Default", "1"));
                ShowWatches(app);
                ListView rows = List(app);
                AuctionItem ai = app.Watch.WatchedAuctions[0];
                Until(() => ai.HasFullDetail && rows.Items.Count == 1 && rows.ContextMenuStrip != null);
                SelectRows(rows, "1");
                Menu(rows, "Enable Alerts", Transform.AuctionAlertToString(AuctionAlerts.PriceChanged));
                Menu(rows, "Enable Alerts", Transform.AuctionAlertToString(AuctionAlerts.BidCountChanged));

                // The market now gives 25.00 and two bids, so the refresh triggers both alerts and
                // the row turns MistyRose.
                Write(Item("1", "alice", "25.00", 2));
                Menu(rows, "Refresh Item(s)");
                Until(() => ai.AlertHasTriggered(AuctionAlerts.PriceChanged) && ai.AlertHasTriggered(AuctionAlerts.BidCountChanged));
                Until(() => rows.Items[0].BackColor == Color.MistyRose);

                // The notification naming the title, the new price and the new bid count is
                // checked only after the scheduler is started.
                app.RootWorkItem.Services.Get<Scheduler>().Start();
                Until(() => { lock (app.Shell.Alerts) return app.Shell.Alerts.Any(m => m.Contains("Lens 1") && m.Contains("25.00") && m.Contains("New Bid Count: 2")); });
            }
        }

        private static ImportSellerAuctions StartImport(App app, string seller)
        {
            // Runs the import command, takes the view it shows, types the seller and presses
            // Start.
            app.Exec("ShowImportBySellerView");
            ImportSellerAuctions view = (ImportSellerAuctions)app.Shell.Right.ActiveSmartPart;
            Find<ComboBox>(view, "cbSellerName").Text = seller;
            Click(Find<Button>(view, "butStart"));
            return view;
        }

        [Fact]
        public void ImportBySellerFetchesEveryPageAndRemembersTheSeller()
        {
            // The 45 items of seller bulk are imported, while alice's item 9 is not. They take
            // three GetSellerList calls and all land in the group "bulk page 1". The seller is
            // then first in the saved names and in the combo box.
            using (App app = new App(Bulk.Concat(new[] { Item("9") }).ToArray()))
            {
                Label status = Find<Label>(StartImport(app, "bulk"), "lblStatus");
                Until(() => status.Text == "Import Finished For Seller 'bulk' - 45 auctions imported");
                Assert.Equal(3, app.Stats.GetSellerList);
                Assert.Equal(45, app.Watch.GetAuctionsByGroup("bulk page 1").Count);
                Assert.Equal(45, app.Watch.WatchedAuctions.Count);
                Assert.Equal("bulk", Settings.Default.Seller_Names[0]);
                Assert.Contains("bulk", Find<ComboBox>(app.Shell.Right, "cbSellerName").Items.Cast<string>());
            }
        }

        [Fact]
        public void ImportStopsBetweenPagesAndReportsAnUnknownSeller()
        {
            using (App app = new App())
            {
                // With latency='800' in the market file, Stop is pressed right after Start. After
                // the status reads stopped and another 1.5 seconds pass, only one GetSellerList
                // call has been counted and Start is enabled again.
                WriteMarket("latency='800'", Bulk);
                ImportSellerAuctions view = StartImport(app, "bulk");
                Click(Find<Button>(view, "butStop"));
                Label status = Find<Label>(view, "lblStatus");
                Until(() => status.Text == "Import Stopped");
                Pump(1500);
                Assert.Equal(1, app.Stats.GetSellerList);
                Assert.True(Find<Button>(view, "butStart").Enabled);

                // With an empty market, the unknown seller's error is shown in the status.
                Write();
                StartImport(app, "nobody");
                Until(() => status.Text == "Error: The user name could not be found in the eBay database");
            }
        }

        [Fact]
        public void StoppedImportGoesNoFurtherBesideTheNextOne()
        {
            using (App app = new App())
            {
                // The stopped bulk import is followed at once by one for alice. Two seconds after
                // alice's finish, only two calls have been made and the status still reports
                // alice.
                WriteMarket("latency='800'", Bulk.Concat(new[] { Item("9") }).ToArray());
                ImportSellerAuctions view = StartImport(app, "bulk");
                Click(Find<Button>(view, "butStop"));
                StartImport(app, "alice");
                Label status = Find<Label>(view, "lblStatus");
                Until(() => status.Text == "Import Finished For Seller 'alice' - 1 auctions imported");
                Pump(2000);
                Assert.Equal(2, app.Stats.GetSellerList);
                Assert.Equal("Import Finished For Seller 'alice' - 1 auctions imported", status.Text);
            }
        }

        [Fact]
        public void RefreshAllAndClearAllActOnEveryWatch()
        {
            using (App app = new App(Item("1"), Item("2")))
            {
                app.Watch.AddWatchGroup("Cams");
                app.Watch.AddAuctionsToWatch(Watched("Default", "1").Concat(Watched("Cams", "2")).ToArray());
                // Details are awaited first so the refresh replaces prices that were already
                // loaded.
                Until(() => app.Watch.WatchedAuctions.All(a => a.HasFullDetail));
                Write(Item("1", "alice", "31.00"), Item("2", "alice", "32.00"));
                app.Exec("RefreshAllWatchedItems");
                // Both new prices, 31.00 and 32.00, contain "3" and the old 20.00 does not, so the
                // wait ends once both are refreshed.
                Until(() => app.Watch.WatchedAuctions.All(a => a.CurrentPrice.Contains("3")));

                // Answered Cancel, clear all keeps both watches; answered OK, it removes them.
                app.Exec("ClearAllWatchedItems");
                Box("Confirm Clear All Watched Auctions");
                Assert.Equal(2, app.Watch.WatchedAuctions.Count);
                App.Answer = DialogResult.OK;
                app.Exec("ClearAllWatchedItems");
                Assert.Empty(app.Watch.WatchedAuctions);
            }
        }

        [Fact]
        public void WatchesAndGroupsSurviveARestart()
        {
            // The watches are saved to this file by the first app and loaded into the second.
            string file = Path.Combine(Path.GetTempPath(), "pelnerix-watch-tests.bin");
            using (App app = new App(Item("1")))
            {
                app.Watch.AddWatchGroup("Cams");
                app.Watch.AddWatchGroup("Empty");
                app.Watch.AddAuctionsToWatch(Watched("Cams", "1"));
                app.Watch.WatchedAuctions[0].AlertFlags = 3;
                new FileIO().SaveWatches(file, app.Watch.WatchedAuctions);
            }
            // Reloads saved settings; the second App is built without a reset, so the groups saved
            // in settings come back.
            Settings.Default.Reload();
            using (App app = new App(false, new[] { Item("1") }))
            {
                app.Watch.AddAuctionsToWatch(new FileIO().LoadWatches(file).ToArray());
                // The empty group is still listed, with its count of zero, beside Cams.
                Assert.Equal(new[] { "All Watched Auctions (1)", "Default (0)", "Cams (1)", "Empty (0)" }, Rows(ShowWatches(app)));
                Assert.Equal("Normal", Settings.Default.Ticker_Speed);
                // The alert flags set before saving are read back from the file.
                Assert.Equal(3, app.Watch.WatchedAuctions[0].AlertFlags);
            }
        }

        [Fact]
        public void UnregisteredLimitOfFiftyWatchesHolds()
        {
            using (App app = new App(Item("77", "bulk")))
            {
                // Without authentication the limit is fifty: adding 51 watches shows a box and
                // keeps 50.
                Assert.False(ConnectivityAndAuthentication.IsAuthenticated);
                app.Watch.AddAuctionsToWatch(Enumerable.Range(1, 51).Select(i => new AuctionItem { Id = i.ToString(), HasFullDetail = true }).ToArray());
                Box("Maximium Unregistered Watch Limit Reached");
                Assert.Equal(50, app.Watch.WatchedAuctions.Count);

                WatchNavigator nav = ShowWatches(app);
                Find<TextBox>(nav, "txtAuctionId").Text = "77";
                // A further id from the navigator is refused with its own box.
                Link(Find<LinkLabel>(nav, "lbAddAuctionId"));
                Box("Maximum Watches Reached");

                // The import of seller bulk, whose one item is 77, stops with no free watch space,
                // and the count stays at 50.
                Label status = Find<Label>(StartImport(app, "bulk"), "lblStatus");
                Until(() => status.Text == "No free watch spaces available");
                Assert.Equal(50, app.Watch.WatchedAuctions.Count);
            }
        }
    }
}
