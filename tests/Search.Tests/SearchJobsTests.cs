/*
 * Drives the search module through its own views, as a user would, and checks the searches and
 * results that come out. Each test calls Begin, seeds marketplace items with Write and Item, and
 * creates searches from the Action menu. It then clicks buttons and sets controls, wrapping
 * control access in On. The helpers find a search's work item by the key "SelectedSearch" plus its
 * Id, and reach its details view, results list and navigator label from there. Runs finish after
 * the click, so tests pass conditions on run counts and listed rows to Until before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls.Views;
using PELNERIX.SearchModule.Views;
using PELNERIX.SearchModule.WorkItems;
using Xunit;
using static PELNERIX.SearchModule.Tests.App;

namespace PELNERIX.SearchModule.Tests
{
    public class SearchJobsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Begin runs before every test.
        /// </summary>
        public SearchJobsTests() { Begin(); }

        /// <summary>
        /// Every search-specific helper below goes through this key, so a search without a
        /// registered work item makes them fail.
        /// </summary>
        private static SearchWorkItem Open(Search s) { return Root.WorkItems.Get<SearchWorkItem>("SelectedSearch" + s.Id); }
        private static SearchDetails Details(Search s) { return Open(s).Items.Get<SearchDetails>("SearchDetails"); }
        private static AuctionList Results(Search s) { return Open(s).Items.Get<AuctionList>("SearchResults"); }
        /// <summary>
        /// The view at the front of the right-hand DeckWorkspace, used to check which screen a step
        /// brought up.
        /// </summary>
        private static object Shown { get { return On(() => ((DeckWorkspace)Root.Workspaces["RightWorkSpace"]).ActiveSmartPart); } }
        /// <summary>
        /// Ids are sorted so assertions compare the set of results, whatever order they arrived in.
        /// </summary>
        private static string[] Ids(Search s) { return s.Results.Select(a => a.Id).OrderBy(id => id).ToArray(); }
        /// <summary>
        /// Compared with s.Results.Count to tell when the list has caught up with the search's
        /// data.
        /// </summary>
        private static int Listed(Search s) { return On(() => Find<ListView>(Results(s), "lvResults").Items.Count); }
        private static SearchNavigatorWorkItem Navigator { get { return Root.Items.Get<SearchNavigatorWorkItem>("SearchNavigator"); } }

        private static string Label(Search s)
        {
            // Matches the row whose Tag is this very search object and returns null when no row
            // holds it, which the remove test relies on; Single would throw on two such rows.
            return On(() => Find<ListView>(Navigator.Items.Get<SearchNavigator>("SearchesNavigatorView"), "lvSearches").Items
                .Cast<ListViewItem>().Where(i => i.Tag == s).Select(i => i.Text).SingleOrDefault());
        }

        /// <summary>Action > Searches > Create New, then the term typed into its details.</summary>
        private static Search New(string term)
        {
            Menu("Create New");
            On(() => Application.DoEvents());
            // Assumes Create New appends, so the last search is the one just made.
            Search s = Searches.Last();
            // A null term leaves the term box untouched, which the empty-term test needs.
            if (term != null) On(() => Find<TextBox>(Details(s), "txtSearchTerm").Text = term);
            return s;
        }

        private static void SearchNow(Search s)
        {
            // Taken before the click so the wait below can tell a new run from earlier ones.
            int runs = Runs(s);
            Click(Details(s), "butSearchNow");
            // Waits for both a new run and Search Now being enabled again, so the next run cannot
            // start on a busy panel.
            Until(() => Runs(s) > runs && On(() => Find<Button>(Details(s), "butSearchNow").Enabled));
            // Then the list must show as many rows as the search holds.
            Until(() => Listed(s) == s.Results.Count);
        }

        [Fact]
        public void CreateNewListsTheSearchAndOpensItsTabs()
        {
            int count = Searches.Count;
            Search s = New(null);

            // With three searches already present the title is "New Search 004": count plus one,
            // padded to three digits.
            Assert.Equal("New Search " + (count + 1).ToString("000"), On(() => s.Title));
            // The navigator label is the title with the result count in brackets.
            Assert.Equal(s.Title + " (0)", Label(s));
            Assert.Same(s, Root.State["SelectedSearch"]);
            SearchTabs tabs = Open(s).Items.Get<SearchTabs>("SearchTabs");
            Assert.Same(tabs, Shown);
            Assert.Equal(new[] { "Details", "Results" }, On(() => Find<TabControl>(tabs, "tabWorkspace1").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
        }

        [Fact]
        public void SearchNowListsExactlyTheMatchingItems()
        {
            // Only 201, 203 and 207 should match: 202 is from bob, who is excluded below, 204
            // contains digital, 205 is above the price cap of 100, and 206 lacks vintage.
            Write(Item("201", "Vintage film camera", "alice", "50"), Item("202", "Vintage film camera", "bob", "60"),
                Item("203", "Vintage film camera lens", "alice", "70", "11"), Item("204", "Vintage digital camera", "alice", "80"),
                Item("205", "Vintage film camera", "alice", "500"), Item("206", "Modern camera", "alice", "55"), Item("207", "Vintage camera", "carol", "65"));
            Search s = New("vintage camera -digital");
            s.PriceFrom = 10;
            s.PriceTo = 100;
            On(() => Find<TextBox>(Details(s), "txtAddExcludeSeller").Text = "bob");
            Click(Details(s), "butAddExcludedSeller");

            SearchNow(s);

            Assert.Equal("vintage camera -digital - US", s.Title);
            Assert.Equal(new[] { "201", "203", "207" }, Ids(s));
            Assert.Equal(3, Listed(s));
            Assert.Equal(s.Title + " (3)", Label(s));
            Assert.Equal("3", On(() => Find<TextBox>(Details(s), "txtResults").Text));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EmptyTermGetsTheSearchNowMessage(bool quick)
        {
            // Message texts are read and cleared under the Boxes lock; clearing first means only
            // this test's message is compared.
            lock (Boxes) Boxes.Clear();
            int count = Searches.Count;
            // The quick case creates no search, while the details case creates one, which the
            // count check below accounts for.
            Search s = quick ? null : New(null);
            int runs = quick ? 0 : Runs(s);
            if (quick) Click(Navigator.Items.Get<QuickSearchView>("QuickSearchView"), "butSearch");
            else Click(Details(s), "butSearchNow");

            lock (Boxes) Assert.Equal(new[] { "No Search Term Specified: Please specify a search term." }, Boxes);
            Assert.Equal(quick ? count : count + 1, Searches.Count);
            // A refused search must not add a run.
            if (!quick) Assert.Equal(runs, Runs(s));
        }

        [Fact]
        public void QuickSearchSavesTheTermAndRunsIt()
        {
            // Only 301 has both words; 302 has brass but no telescope.
            Write(Item("301", "Brass telescope", "dave", "120"), Item("302", "Brass compass", "dave", "30"));
            QuickSearchView quick = Navigator.Items.Get<QuickSearchView>("QuickSearchView");
            On(() => Find<TextBox>(quick, "txtSearchTerm").Text = "brass telescope");
            Click(quick, "butSearch");

            Search s = Searches.Last();
            Assert.Equal("brass telescope", s.Term);
            Assert.Same(s, Root.State["SelectedSearch"]);
            // Quick search runs without a Search Now click, so the test waits for the first run.
            Until(() => Runs(s) == 1);
            Assert.Equal(new[] { "301" }, Ids(s));
            Until(() => Listed(s) == 1);
            Assert.Equal("brass telescope - US (1)", Label(s));
            // The quick search box is emptied once the search is saved.
            Assert.Equal("", On(() => Find<TextBox>(quick, "txtSearchTerm").Text));
        }

        [Fact]
        public void ExecuteAllAndClearResultsActOnTheirSearches()
        {
            Write(Item("401", "Red kite", "erin", "10"), Item("402", "Blue kite", "erin", "12"), Item("403", "Red ball", "erin", "5"));
            // The two searches overlap: 401 matches both, 402 only kite, 403 only red.
            Search kite = New("kite"), red = New("red");
            int kiteRuns = Runs(kite), redRuns = Runs(red);

            // Execute All has to run every search, so both run counts must rise.
            Menu("Execute All");
            Until(() => Runs(kite) > kiteRuns && Runs(red) > redRuns);
            Assert.Equal(new[] { "401", "402" }, Ids(kite));
            Assert.Equal(new[] { "401", "403" }, Ids(red));
            Until(() => Listed(red) == 2);

            // Clearing one search's results must leave the other's intact.
            Click(Details(red), "butClearResults");
            Assert.Empty(red.Results);
            Assert.Equal(2, kite.Results.Count);
            Until(() => Listed(red) == 0);
            Assert.Equal(red.Title + " (0)", Label(red));

            // Clear All Results empties the rest, here kite.
            Menu("Clear All Results");
            Assert.Empty(kite.Results);
            Assert.Equal(kite.Title + " (0)", Label(kite));
        }

        [Fact]
        public void AFailedSearchFreesOnlyItsOwnPanel()
        {
            Write(Item("1001", "Glass vase", "kim", "20"));
            Search slow = New("vase"), bad = New("glass");
            bad.Category = new Category { ID = "999", Name = "Gone", Site = bad.Site };
            // Adds a latency attribute to the Marketplace element, so the slow search started next
            // is delayed.
            File.WriteAllText(Market, File.ReadAllText(Market).Replace("<Marketplace ", "<Marketplace latency='2000' "));
            int runs = Runs(slow);
            Click(Details(slow), "butSearchNow");
            // Gives the slow run time to start before the items are written again.
            System.Threading.Thread.Sleep(500);
            Write(Item("1001", "Glass vase", "kim", "20"));
            lock (Boxes) Boxes.Clear();
            Click(Details(bad), "butSearchNow");
            // Waits for the message raised by the bad search's category.
            Until(() => { lock (Boxes) return Boxes.Count > 0; });

            // The failed search's button is enabled again while the slow one's is still disabled,
            // so one failure does not free another search's panel; the slow run then completes on
            // its own.
            Assert.True(On(() => Find<Button>(Details(bad), "butSearchNow").Enabled));
            Assert.False(On(() => Find<Button>(Details(slow), "butSearchNow").Enabled));
            Until(() => Runs(slow) > runs && On(() => Find<Button>(Details(slow), "butSearchNow").Enabled));
        }

        [Theory]
        [InlineData("Cancel")]
        [InlineData("OK")]
        public void RemoveAsksAndRemovesOnlyWhenConfirmed(string answer)
        {
            Search s = New("remove me");
            lock (Boxes) Boxes.Clear();
            // The reply for the confirm box; reset to OK in finally, even if the click throws, so
            // later tests start from OK.
            Answer = answer;
            try { Click(Details(s), "butDelete"); }
            finally { Answer = "OK"; }

            lock (Boxes) Assert.StartsWith("Confirm Delete Search: ", Boxes.Single());
            bool kept = answer == "Cancel";
            // Cancel keeps the search in the list, in the navigator and as the selection; OK
            // removes it from all three.
            Assert.Equal(kept, Searches.Contains(s));
            Assert.Equal(kept, Label(s) != null);
            Assert.Equal(kept, Root.State["SelectedSearch"] == s);
        }

        [Fact]
        public void ScheduledSearchRerunsAfterItsRepeatTime()
        {
            Write(Item("501", "Oak table", "fay", "90"));
            Search s = New("oak");
            Scheduler scheduler = Root.Services.Get<Scheduler>();
            // The shortest repeat the details allow is the minimum setting: one second here.
            object minimum = Common.Settings.Default["Min_SearchRepeatDuration"];
            // Lowered before the box is ticked; the old value is restored in finally.
            Common.Settings.Default["Min_SearchRepeatDuration"] = 1;
            try
            {
                On(() =>
                {
                    Find<CheckBox>(Details(s), "cbIsScheduled").Checked = true;
                    // With a minimum of 1, index 0 of the minutes list gives a one-second repeat,
                    // as the next asserts check.
                    Find<ComboBox>(Details(s), "ddlMinutes").SelectedIndex = 0;
                });
                Assert.True(s.IsScheduled);
                Assert.Equal(TimeSpan.FromSeconds(1), s.RepeatDuration);
                scheduler.Start();
                Until(() => Runs(s) >= 1);
                Assert.Equal(new[] { "501" }, Ids(s));
                // Adding 502 between runs shows that the scheduler reruns the search with no
                // click.
                Write(Item("501", "Oak table", "fay", "90"), Item("502", "Oak chair", "fay", "40"));
                Until(() => s.Results.Count == 2);
                Until(() => Listed(s) == 2);
            }
            finally
            {
                // Unscheduling and stopping keeps the scheduler from running searches in later
                // tests.
                s.IsScheduled = false;
                scheduler.Stop();
                Common.Settings.Default["Min_SearchRepeatDuration"] = minimum;
            }
        }

        [Fact]
        public void ExcludeSelectedFromResultsListsThemUnderExcludedAuctions()
        {
            Write(Item("601", "Silver spoon", "gus", "8"), Item("602", "Silver fork", "gus", "9"));
            Search s = New("silver");
            SearchNow(s);
            // Index 1 is the Results tab, where the context menu lives.
            On(() => Find<TabControl>(Open(s).Items.Get<SearchTabs>("SearchTabs"), "tabWorkspace1").SelectedIndex = 1);
            Until(() => Listed(s) == 2);

            On(() =>
            {
                ListView list = Find<ListView>(Results(s), "lvResults");
                // Row tags are auction ids.
                list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "601").Selected = true;
                list.ContextMenuStrip.Items.OfType<ToolStripItem>().Single(i => i.Text == "Exclude selected from results").PerformClick();
            });

            Assert.Equal(new[] { "602" }, Ids(s));
            // Excluded auctions are stored as the id, a dash and the title.
            Assert.Equal(new[] { "601 - Silver spoon" }, s.ExcludedAuctions);
            Assert.Equal(new[] { "601 - Silver spoon" }, On(() => Find<ListBox>(Details(s), "lbExcludedAuctions").Items.Cast<string>().ToArray()));
            Until(() => Listed(s) == 1);
            // Back on Details, a fresh run must still leave 601 out, so the exclusion holds for
            // later runs.
            On(() => Find<TabControl>(Open(s).Items.Get<SearchTabs>("SearchTabs"), "tabWorkspace1").SelectedIndex = 0);
            SearchNow(s);
            Assert.Equal(new[] { "602" }, Ids(s));
        }

        [Fact]
        public void TermBuilderFillsTheTerm()
        {
            // Only 701 and 702 should match: 703 has neither nikon nor canon, and 704 and 705
            // contain digital.
            Write(Item("701", "Film camera nikon", "hal", "50"), Item("702", "Film camera canon", "hal", "50"), Item("703", "Film camera leica", "hal", "50"),
                Item("704", "Digital camera nikon", "hal", "50"), Item("705", "Film camera nikon digital back", "hal", "50"));
            Search s = New(null);
            Click(Details(s), "butShowSearchTermBuilder");
            SearchTermBuilder builder = Root.WorkItems.Get<SearchTermBuilderWorkItem>("BuildSearchTerm").Items.Get<SearchTermBuilder>("SearchTermBuilder");
            Assert.Same(builder, Shown);
            // Picks the operator by its text, types the words and presses Add.
            Action<string, string> add = (op, words) => On(() =>
            {
                ComboBox ops = Find<ComboBox>(builder, "ddlOperator");
                ops.SelectedItem = ops.Items.Cast<object>().Single(o => o.ToString() == op);
                Find<TextBox>(builder, "txtWord").Text = words;
                Find<Button>(builder, "butAdd").PerformClick();
            });
            add("AND", "film camera");
            add("OR", "nikon canon");
            add("NOT", "digital");
            Click(builder, "butOK");

            // AND words stay as typed, OR words are wrapped in brackets and joined by commas, and
            // NOT words get a leading minus.
            Assert.Equal("film camera (nikon,canon) -digital", s.Term);
            Assert.Equal(s.Term, On(() => Find<TextBox>(Details(s), "txtSearchTerm").Text));
            Assert.Same(Open(s).Items.Get<SearchTabs>("SearchTabs"), Shown);
            SearchNow(s);
            Assert.Equal(new[] { "701", "702" }, Ids(s));

            Click(Details(s), "butShowSearchTermBuilder");
            add("AND", "leica");
            // Cancel drops the added leica and leaves the term as it was.
            Click(builder, "butCancel");
            Assert.Equal("film camera (nikon,canon) -digital", s.Term);
        }

        [Fact]
        public void CategorySelectorLoadsTheTreeLevelByLevelAndNarrowsTheSearch()
        {
            // Only 801 sits in the category chosen below, id 11, which the assert after OK shows
            // is Lenses.
            Write(Item("801", "Zoom lens", "ivy", "100", "11"), Item("802", "Zoom body", "ivy", "100", "12"), Item("803", "Zoom book", "ivy", "10", "2"));
            Search s = New("zoom");
            Click(Details(s), "butChangeCategory");
            CategorySelector view = Root.WorkItems.Get<CategorySelectorWorkItem>("CategorySelector").Items.Get<CategorySelector>("CategorySelectorView");
            Assert.Same(view, Shown);
            TreeView tree = Find<TreeView>(view, "tvCategorySelector");
            Func<Func<TreeNodeCollection>, string[]> names = nodes => On(() => nodes().Cast<TreeNode>().Select(n => n.Text).ToArray());
            Until(() => names(() => tree.Nodes[0].Nodes).SequenceEqual(new[] { "Books", "Cameras" }));
            TreeNode cameras = On(() => tree.Nodes[0].Nodes[1]);
            // A node not yet expanded holds one Loading... child in place of its children.
            Assert.Equal(new[] { "Loading..." }, names(() => cameras.Nodes));

            // The children arrive after the expand, hence the wait.
            On(() => cameras.Expand());
            Until(() => names(() => cameras.Nodes).SequenceEqual(new[] { "Bodies", "Lenses" }));
            On(() => tree.SelectedNode = cameras.Nodes[1]);
            Click(view, "butOK");

            Assert.Equal("11", s.Category.ID);
            Assert.Equal("Lenses", On(() => Find<TextBox>(Details(s), "txtCategory").Text));
            Assert.Same(Open(s).Items.Get<SearchTabs>("SearchTabs"), Shown);
            SearchNow(s);
            Assert.Equal(new[] { "801" }, Ids(s));
        }

        [Fact]
        public void SavedSearchesComeBackWithTheirResults()
        {
            Write(Item("901", "Tin soldier", "jay", "7"), Item("902", "Tin drum", "jay", "9"));
            Search s = New("tin");
            SearchNow(s);
            s.ExcludedAuctions = new List<string> { "902 - Tin drum" };
            // A fixed temp file, overwritten on every run.
            string file = Path.Combine(Path.GetTempPath(), "pelnerix-search-tests.bin");
            Assert.True(new FileIO().SaveSearches(file, new List<Search> { s }));

            // A fresh FileIO reads the file back, so nothing is shared with the instance that
            // saved it.
            Search back = new FileIO().LoadSearches(file).Single();
            Assert.Equal(new[] { s.Id, s.Title, s.Term }, new[] { back.Id, back.Title, back.Term });
            Assert.Equal(Ids(s), Ids(back));
            Assert.Equal(s.ExcludedAuctions, back.ExcludedAuctions);
        }
    }
}
