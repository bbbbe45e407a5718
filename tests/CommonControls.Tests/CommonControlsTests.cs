/*
 * Builds a small window with two deck workspaces, a tool strip, a View menu and a status strip,
 * and registers them on a root WorkItem. It then adds services and the "Searches" and
 * "UsageStatistics" state, and loads the CommonControls module so that its Start button, Start
 * Page menu entry and views attach to that window. Each test drives the UI through clicks, or
 * through reflection on non-public members, and asserts on label text, row order and saved
 * settings. ShowWatchList and Pump handle lists that fill in the background: they keep processing
 * window messages until the expected rows appear. Tests that change Settings.Default put the old
 * value back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls;
using PELNERIX.CommonControls.Views;
using PELNERIX.CommonControls.WorkItems;
using Xunit;
using static PELNERIX.Common.Constants.Enums;

/// <summary>
/// xUnit creates a new instance for each test, so every test gets a fresh form and root work item
/// from the constructor, and Dispose runs after each test.
/// </summary>
public class CommonControlsTests : IDisposable
{
    // A shell stand-in as the program joins it: sites and workspaces of the shell, the services
    // MainModuleInit registers, then the CommonControls module loaded from its assembly.
    readonly Form _form = new Form { Width = 900, Height = 700 };
    readonly ToolStrip _toolStrip = new ToolStrip();
    /// <summary>
    /// Its DropDownItems are registered as the "viewToolStripMenuItem" site, which is where the
    /// "Start Page" entry clicked in ToolbarChecksOnlyTheActiveViewButton is found.
    /// </summary>
    readonly ToolStripMenuItem _view = new ToolStripMenuItem("View");
    readonly WorkItem _root = new WorkItem();
    /// <summary>
    /// Kept as a field so a test can raise the current session's count after the start page has
    /// been drawn.
    /// </summary>
    readonly UsageStatsCollection _stats = new UsageStatsCollection();

    public CommonControlsTests()
    {
        var menu = new MenuStrip(); menu.Items.Add(_view);
        var status = new StatusStrip();
        var right = new DeckWorkspace { Name = "RightWorkSpace", Dock = DockStyle.Fill };
        var bottom = new DeckWorkspace { Name = "BottomWorkSpace", Dock = DockStyle.Bottom };
        // The Fill workspace is first in the collection, so WinForms docks it last and it takes
        // whatever space the strips and the bottom workspace leave.
        _form.Controls.AddRange(new Control[] { right, bottom, _toolStrip, menu, status });
        // The form is shown before anything is loaded, so the workspaces and every control later
        // placed in them are created on screen.
        _form.Show();
        // Tests look these workspaces up by name, for example "RightWorkSpace" to reach the active
        // smart part.
        _root.Workspaces.Add(right, "RightWorkSpace");
        _root.Workspaces.Add(bottom, "BottomWorkSpace");
        _root.UIExtensionSites.RegisterSite("ShellToolStrip", _toolStrip);
        _root.UIExtensionSites.RegisterSite("ShellStatus", status);
        _root.UIExtensionSites.RegisterSite("viewToolStripMenuItem", _view.DropDownItems);
        // The same UsageStats object goes to the eBay queue and, as the last entry, into the
        // statistics collection, so it is the CurrentSessionStats that
        // StartButtonShowsCountsAndUsageStatistics increments.
        var session = new UsageStats { GetSearchResults = 2 };
        _root.Services.Add<FileIO>(new FileIO());
        _root.Services.Add<AlerterService>(new AlerterService(_root));
        _root.Services.Add<WebQueueService>(new WebQueueService(2));
        _root.Services.Add<EbayWebQueueService>(new EbayWebQueueService(2, session));
        _root.Services.Add<ImageService>(new ImageService());
        _root.Services.Add<WatchedAuctionsService>(new WatchedAuctionsService());
        _root.Services.Add<Scheduler>(new Scheduler());
        // Starts empty; StartButtonShowsCountsAndUsageStatistics adds its three searches to this
        // same list object.
        _root.State["Searches"] = new List<Search>();
        // An earlier session with 5 requests. With the current session's 2, the start page reports
        // "Sessions: 2" and "Search Requests: 7 (2 this session)".
        _stats.Add(new UsageStats { GetSearchResults = 5 });
        _stats.Add(session);
        _root.State["UsageStatistics"] = _stats;
        // Loading comes last, after every site, workspace, service and state entry above is in
        // place.
        new ModuleLoaderService().Load(_root, typeof(CommonControlsModuleInit).Assembly);
    }

    public void Dispose() { _form.Dispose(); }

    /// <summary>
    /// First throws if no button has that text.
    /// </summary>
    ToolStripButton Button(string text) { return _toolStrip.Items.OfType<ToolStripButton>().First(b => b.Text == text); }

    /// <summary>
    /// Searches all nested controls. Indexing [0] throws when nothing matches, so a missing control
    /// fails the test.
    /// </summary>
    static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

    static AuctionItem Auction(string id, int bids, int alertFlags = 0)
    {
        return new AuctionItem { Id = id, Title = "Item " + id, BidCount = bids, AlertFlags = alertFlags, EndDate = DateTime.Now.AddDays(3) };
    }

    [Fact]
    public void StartButtonShowsCountsAndUsageStatistics()
    {
        // Only the first search carries results, so "Total Results" is 2. Two of the three
        // searches are scheduled, giving "Scheduled To Repeat: 2".
        var results = new List<AuctionItem> { Auction("1", 0), Auction("2", 0) };
        ((List<Search>)_root.State["Searches"]).AddRange(new[] {
            new Search { IsScheduled = true, Results = results }, new Search { IsScheduled = true }, new Search() });
        // Two watches, and only the one with AlertFlags 1 counts toward "With Alert Triggers: 1".
        _root.Services.Get<WatchedAuctionsService>().WatchedAuctions = new List<AuctionItem> { Auction("3", 1, 1), Auction("4", 2) };

        Button("Start").PerformClick();

        // Clicking Start has made the StartUpView the active smart part of the right workspace.
        StartUpView view = (StartUpView)((DeckWorkspace)_root.Workspaces["RightWorkSpace"]).ActiveSmartPart;
        Assert.Equal("Searches: 3\n\nScheduled To Repeat: 2\n\nTotal Results: 2", Find<Label>(view, "lblSearches").Text);
        Assert.StartsWith("Total Watches: 2\n\nWatch Groups: ", Find<Label>(view, "lblWatches").Text);
        Assert.EndsWith("With Alert Triggers: 1", Find<Label>(view, "lblWatches").Text);
        string stats = Find<Label>(view, "lblStatistics").Text;
        Assert.Contains("Sessions: 2", stats);
        Assert.Contains("Search Requests: 7 (2 this session)", stats);

        // a request counted while the page is shown appears on the next click of Start
        _stats.CurrentSessionStats.GetSearchResults++;
        Button("Start").PerformClick();
        // The labels are rebuilt on each click: 5 + 3 gives 8 in total and 3 for this session.
        Assert.Contains("Search Requests: 8 (3 this session)", Find<Label>(view, "lblStatistics").Text);
    }

    [Fact]
    public void PartActivatedBeforeTheStartPageFirstRunsLeavesItToItsRun()
    {
        // the shell shows the browser before the start page's first run
        var startUp = _root.WorkItems.AddNew<StartUpWorkItem>("StartUpNotRun");
        // The activation event arrives with an unrelated Panel while the work item has not yet
        // run.
        startUp.OnSmartPartActivated(this, new DataEventArgs<WorkspaceEventArgs>(new WorkspaceEventArgs(new Panel())));
        startUp.Run(_root.Workspaces["RightWorkSpace"]);
        // The view Run shows must still be visible after that earlier activation.
        Assert.True(startUp.Items.Get<StartUpView>("StartUpView").Visible);
    }

    [Fact]
    public void ToolbarChecksOnlyTheActiveViewButton()
    {
        // a module's button, joined the way the Watch module adds its own
        var watches = new ToolStripButton("Watches");
        // Adding the button to the site places it on _toolStrip, next to the module's Start
        // button.
        _root.UIExtensionSites["ShellToolStrip"].Add(watches);
        // Wires it to the same controller handler the module's own buttons use, which updates the
        // checked states.
        watches.Click += _root.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick;
        Assert.True(Button("Start").Checked);

        watches.PerformClick();
        Assert.True(watches.Checked);
        Assert.False(Button("Start").Checked);

        // The menu entry must give the same checked state as clicking the Start button.
        _view.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Start Page").PerformClick();
        Assert.True(Button("Start").Checked);
        Assert.False(watches.Checked);
        Assert.IsType<StartUpView>(((DeckWorkspace)_root.Workspaces["RightWorkSpace"]).ActiveSmartPart);
    }

    AuctionList ShowWatchList(params AuctionItem[] auctions)
    {
        // Created through the root work item, so the container builds it as it would any module
        // part.
        AuctionList list = _root.Items.AddNew<AuctionList>();
        list.ListViewType = ListViewTypes.WatchList;
        list.Auctions = auctions.ToList();
        list.Dock = DockStyle.Top;
        // The list goes on the shown form so its controls are created before population begins.
        _form.Controls.Add(list);
        // Population runs in the background. Pump waits until the ListView holds one row per
        // auction, and fails after ten seconds.
        list.BeginPopulateListView();
        Pump(() => ListView(list).Items.Count == auctions.Length);
        return list;
    }

    static ListView ListView(AuctionList list)
    {
        // lvResults is a non-public field, so reflection is the only way to reach the inner
        // ListView.
        return (ListView)typeof(AuctionList).GetField("lvResults", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
    }

    static void Pump(Func<bool> done)
    {
        DateTime until = DateTime.Now.AddSeconds(10);
        // Application.DoEvents lets the work posted to the UI thread run between polls of the
        // condition.
        while (!done() && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        // Asserts again after the loop, so a timeout fails the test.
        Assert.True(done());
    }

    [Fact]
    public void ColumnClickSortsByTheNumbersInTheCellsAndSecondClickReverses()
    {
        AuctionItem a = Auction("a", 5), b = Auction("b", 10), c = Auction("c", 9);
        // Prices are 200, 15 and 1300. Sorting by text would put "USD 1,300.00" first, so the
        // order b,a,c shows that the number, with its thousands separator, is what gets compared.
        a.CurrentPrice = "USD 200.00"; b.CurrentPrice = "USD 15.00"; c.CurrentPrice = "USD 1,300.00";
        // Time left: b 24 days, a 9 days, c 2 hours.
        a.EndDate = DateTime.Now.AddDays(9); b.EndDate = DateTime.Now.AddDays(24); c.EndDate = DateTime.Now.AddHours(2);
        ListView lv = ListView(ShowWatchList(a, b, c));
        // ListView has no public way to raise ColumnClick, so its protected OnColumnClick is
        // called directly.
        MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<string, string> sortBy = column =>
        {
            click.Invoke(lv, new object[] { new ColumnClickEventArgs(lv.Columns[column].Index) });
            // Each row's Tag prints as the id the assertions use, so the joined string gives the
            // row order.
            return string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Tag));
        };
        Assert.Equal("b,a,c", sortBy("clmPrice"));
        // A second click on the same column reverses the order: 1300, 200, 15.
        Assert.Equal("c,a,b", sortBy("clmPrice"));
        // another column keeps the order, descending here
        Assert.Equal("b,a,c", sortBy("clmTimeLeft"));
        // Bids 10, 9, 5 in descending order. Titles "Item c", "Item b", "Item a" follow the same
        // direction.
        Assert.Equal("b,c,a", sortBy("clmBidCount"));
        Assert.Equal("c,b,a", sortBy("clmTitle"));
    }

    [Fact]
    public void GroupingSwitchedOffAndOnAgainGroupsTheRowsAddedMeanwhile()
    {
        // The setting is global, so its value is saved here and restored in finally.
        bool saved = Settings.Default.GroupListedItems;
        try
        {
            Settings.Default.GroupListedItems = true;
            AuctionList list = ShowWatchList(Auction("a", 1), Auction("b", 2));
            ListView lv = ListView(list);
            // The list sets this non-public flag while it is being rebuilt, so "built" waits for
            // the flag to clear as well as for the rows to exist.
            FieldInfo settingUp = typeof(AuctionList).GetField("_settingUp", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<bool> built = () => lv.Items.Count == 2 && !(bool)settingUp.GetValue(list);
            Action toggle = () => lv.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Group Items By End Date").PerformClick();
            // The first toggle turns grouping off, because the setting started as true.
            toggle();
            Pump(() => built() && !lv.ShowGroups);
            // Rows are rebuilt while grouping is off. The second toggle must then place every one
            // of these new rows in a group.
            list.BeginPopulateListView();
            Pump(built);
            toggle();
            Pump(() => built() && lv.ShowGroups && lv.Items.Cast<ListViewItem>().All(i => i.Group != null));
        }
        finally { Settings.Default.GroupListedItems = saved; }
    }

    [Fact]
    public void ListRebuiltWhileServicesAreStoppedKeepsItsColumnsAndRows()
    {
        AuctionList list = ShowWatchList(Auction("a", 5));
        ListView lv = ListView(list);
        int columns = lv.Columns.Count;
        FieldInfo settingUp = typeof(AuctionList).GetField("_settingUp", BindingFlags.NonPublic | BindingFlags.Instance);
        // The list is rebuilt between the stop and start notices. Afterwards it must still have
        // its original column count and a bid cell of "5".
        list.OnStopServices(this, EventArgs.Empty);
        list.BeginPopulateListView();
        Pump(() => !(bool)settingUp.GetValue(list));
        list.OnStartServices(this, EventArgs.Empty);
        Assert.Equal(columns, lv.Columns.Count);
        Assert.Equal("5", lv.Items.Cast<ListViewItem>().Single().SubItems[lv.Columns["clmBidCount"].Index].Text);
    }

    [Fact]
    public void ColumnSelectionIsSavedAndAppliedToTheList()
    {
        // The column layout is saved to user settings, so the old value is restored and saved
        // again in finally.
        var saved = Settings.Default.WatchColumnInfo;
        try
        {
            ListView lv = ListView(ShowWatchList(Auction("a", 5)));
            var selector = _root.WorkItems.AddNew<ColumnSelectorWorkItem>("ColumnSelector");
            // Opens the column selector for the watch list in the right workspace.
            selector.Run(_root.Workspaces["RightWorkSpace"], ListViewTypes.WatchList);
            ColumnSelector view = selector.Items.Get<ColumnSelector>("ColumnSelectorView_WatchList");
            ListView shown = Find<ListView>(view, "lvShown");
            // Moving "Bids" up twice brings it to the top of the shown columns.
            shown.Items.Cast<ListViewItem>().First(i => i.Text == "Bids").Selected = true;
            Find<Button>(view, "butUp").PerformClick();
            Find<Button>(view, "butUp").PerformClick();
            // Clears the selection so that only "Title" is hidden next.
            shown.SelectedItems.Clear();
            shown.Items.Cast<ListViewItem>().First(i => i.Text == "Title").Selected = true;
            Find<Button>(view, "butHide").PerformClick();
            Find<Button>(view, "butOK").PerformClick();

            // After OK the saved layout starts with the bid column, and "Title" is stored at index
            // 10 with these values.
            Assert.Equal("clmBidCount,Bids,45,0", Settings.Default.WatchColumnInfo[0]);
            Assert.Equal("clmTitle,Title,0,10", Settings.Default.WatchColumnInfo[10]);
            // The open list is rebuilt from the new layout, so its first column, and the first
            // cell of the row, now hold the bid count.
            Pump(() => lv.Columns.Count == 11 && lv.Items.Count == 1);
            Assert.Equal("clmBidCount", lv.Columns[0].Name);
            Assert.Equal("5", lv.Items[0].SubItems[0].Text);
            // OK also removes the selector view from the workspace.
            Assert.DoesNotContain(view, ((DeckWorkspace)_root.Workspaces["RightWorkSpace"]).SmartParts);
        }
        finally
        {
            Settings.Default.WatchColumnInfo = saved;
            Settings.Default.Save();
        }
    }
}
