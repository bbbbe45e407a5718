/*
 * Checks the auction detail module end to end on a root work item set up like the running shell,
 * with a toolbar site, a status site, a right deck workspace and the services the module looks up.
 * A Requester publishes the detail-view topic as the list menu would. The tests then read the
 * module's tabbed workspace, the toolbar item texts and the first status item. Private controls
 * are reached by reflection and their protected raise methods are called, so clicks fire their
 * handlers without a shown form.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.AuctionDetailModule.Views;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.AuctionDetailModule.Tests
{
    /// <summary>Asks for detail views as the list context menu does.</summary>
    public class Requester
    {
        /// <summary>
        /// The broker wires this event to the module's subscriber when a Requester is added to a
        /// work item, which the constructor does after the module loads. Request invokes the event
        /// directly, so it relies on that wiring.
        /// </summary>
        [EventPublication("topic://PELNERIX/AuctionDetailViewRequested")]
        public event EventHandler<DataEventArgs<AuctionItem[]>> AuctionDetailViewRequested;

        /// <summary>
        /// The array goes over unchanged, duplicates and all, so dropping repeats and keeping to
        /// the tab limit is left to the module.
        /// </summary>
        public void Request(params AuctionItem[] auctions) { AuctionDetailViewRequested(this, new DataEventArgs<AuctionItem[]>(auctions)); }
    }

    /// <summary>The module joined on a root work item as the shell, MainModuleInit and CommonControls join it.</summary>
    public class AuctionDetailJobsTests
    {
        /// <summary>
        /// Reaches public and private instance members alike, for the control fields, the Start
        /// button property and the protected raise methods.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly WorkItem _root = new WorkItem();
        readonly ToolStrip _toolStrip = new ToolStrip();
        readonly StatusStrip _status = new StatusStrip();
        readonly DeckWorkspace _right = new DeckWorkspace();
        readonly Requester _requester;
        /// <summary>
        /// Twelve auctions, A1 to A12, each with its own title and URL, so views can be told apart
        /// by Id.
        /// </summary>
        readonly AuctionItem[] _auctions = Enumerable.Range(1, 12).Select(i => new AuctionItem { Id = "A" + i, Title = "Auction number " + i, ItemURL = "http://x/" + i }).ToArray();

        /// <summary>
        /// Sites, workspace and services go in before AuctionDetailInit.Load, since the module
        /// looks them up as it loads. The Requester is added last, so its publication reaches a
        /// module that has already subscribed.
        /// </summary>
        public AuctionDetailJobsTests()
        {
            _root.UIExtensionSites.RegisterSite("ShellToolStrip", _toolStrip);
            _root.UIExtensionSites.RegisterSite("ShellStatus", _status);
            _root.Workspaces.Add(_right, "RightWorkSpace");
            _root.Services.Add<FileIO>(new FileIO());
            _root.Services.Add<AlerterService>(new AlerterService(_root));
            _root.Services.Add<WebQueueService>(new WebQueueService(1));
            _root.Services.Add<ImageService>(new ImageService());
            ToolStripButton start = new ToolStripButton("Start");
            _toolStrip.Items.Add(start);
            CommonControlsController cc = _root.Items.AddNew<CommonControlsController>("CommonControlsController");
            // The Start button is handed to the common controls by reflection, so the later check
            // that pressing Details unchecks Start has a button to act on.
            typeof(CommonControlsController).GetProperty("MyToolStripButton", Any).SetValue(cc, start);
            _root.Items.AddNew<AuctionDetailInit>().Load();
            _requester = _root.Items.AddNew<Requester>();
        }

        /// <summary>
        /// Both names are looked up afresh on each read, so the property reflects whatever the
        /// module has created or closed since.
        /// </summary>
        TabWorkspace Tabs { get { return (TabWorkspace)_root.WorkItems["AuctionDetail"].Workspaces["DetailTabbedWorkSpace"]; } }
        string[] Shown { get { return Tabs.SmartParts.Cast<AuctionDetailView>().Select(v => v.AuctionItem.Id).ToArray(); } }
        string[] Buttons { get { return _toolStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray(); } }
        ToolStripButton Button(string text) { return _toolStrip.Items.OfType<ToolStripButton>().Single(b => b.Text == text); }
        string StatusText { get { return _status.Items[0].Text; } }

        /// <summary>
        /// Gets the named control field from the view and invokes its raise method, OnClick unless
        /// told otherwise, passing EventArgs.Empty when no arguments are given.
        /// </summary>
        static void Click(object view, string control, string raise = "OnClick", EventArgs e = null)
        {
            object c = view.GetType().GetField(control, Any).GetValue(view);
            c.GetType().GetMethod(raise, Any).Invoke(c, new object[] { e ?? EventArgs.Empty });
        }

        [Fact]
        public void ViewDetailOpensOneTabPerAuctionAtMostTenWithoutDuplicates()
        {
            // The request holds twelve items: A1 to A9, then A1 again, then A10 to A12. Only A1 to
            // A9 open, so the module takes at most ten entries of one request and skips the repeat
            // of A1 among them.
            _requester.Request(_auctions.Take(9).Concat(new[] { _auctions[0] }).Concat(_auctions.Skip(9)).ToArray());
            Assert.Equal(Enumerable.Range(1, 9).Select(i => "A" + i), Shown);
            Assert.Equal(new[] { "Start", "", "Details", "Close All" }, Buttons);
            Assert.True(Button("Details").Checked);
            Assert.IsType<PELNERIX.AuctionDetailModule.Views.AuctionDetailTabs>(_right.ActiveSmartPart);

            _requester.Request(_auctions[9], _auctions[10], _auctions[4]);
            // Adding A10 and A11 to nine open views would make eleven, so the oldest, A1, is
            // closed to stay at ten. A5 is already open, so it is selected rather than opened
            // twice; it sits at index 3, after A2, A3 and A4.
            Assert.Equal(new[] { "A2", "A3", "A4", "A5", "A6", "A7", "A8", "A9", "A10", "A11" }, Shown);
            // A long title is cut on the tab and ends in "...", while the tooltip keeps the full
            // title.
            Assert.Equal("Auction number ...", Tabs.TabPages[0].Text);
            Assert.All(Tabs.TabPages.Cast<TabPage>(), p => Assert.Equal(((AuctionDetailView)p.Controls[0]).AuctionItem.Title, p.ToolTipText));
            Assert.Same(Tabs.TabPages[3], Tabs.SelectedTab);
            // A second request adds no second Details button.
            Assert.Single(Buttons, "Details");
        }

        [Fact]
        public void CloseOneLastOrAllAndDetailsShowsThemAgain()
        {
            // With no views open, the command writes a notice to the status strip instead of
            // showing anything.
            _root.Commands["ShowDetailsViews"].Execute();
            Assert.StartsWith("No detail views are currently selected.", StatusText);

            _requester.Request(_auctions[0], _auctions[1]);
            Click(Tabs.SmartParts[0], "butClose");
            Assert.Equal(new[] { "A2" }, Shown);
            // Closing the last view also removes the toolbar items the module added and empties
            // the right workspace.
            Click(Tabs.SmartParts[0], "butClose");
            Assert.Empty(Shown);
            Assert.Equal(new[] { "Start" }, Buttons);
            Assert.Empty(_right.SmartParts);

            _requester.Request(_auctions[0], _auctions[1], _auctions[2]);
            // Start takes the checked state away from Details. Pressing Details then checks it
            // again, unchecks Start and shows the same three views.
            Button("Start").PerformClick();
            Button("Details").PerformClick();
            Assert.True(Button("Details").Checked);
            Assert.False(Button("Start").Checked);
            Assert.Equal(new[] { "A1", "A2", "A3" }, Shown);

            // Close All leaves the same state as closing each view by hand, plus a closed notice
            // in the status strip.
            Button("Close All").PerformClick();
            Assert.Empty(Shown);
            Assert.Equal(new[] { "Start" }, Buttons);
            Assert.Equal("Auction Detail Viewer (Closed)", StatusText);
        }

        [Fact]
        public void DetailViewShowsTheAuctionAndItsLinkPublishesTheURL()
        {
            string url = null;
            // Added to the root so the broker subscribes it to the URL topic.
            _root.Items.Add(new UrlListener(u => url = u));
            _requester.Request(_auctions[2]);
            AuctionDetailView view = (AuctionDetailView)Tabs.SmartParts[0];
            ListView details = (ListView)typeof(AuctionDetailView).GetField("lvDetails", Any).GetValue(view);
            Assert.Contains(details.Items.Cast<ListViewItem>(), i => i.Text == "Auction Id" && i.SubItems[1].Text == "A3");
            // The test auctions set no end date, and their time left reads as ended.
            Assert.Contains(details.Items.Cast<ListViewItem>(), i => i.Text == "Time Left" && i.SubItems[1].Text == "Auction Ended");
            Click(view, "llbItemURL", "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Equal("http://x/3", url);
        }
    }

    /// <summary>
    /// Hands each URL published on the URL-selected topic to the callback given at construction.
    /// </summary>
    public class UrlListener
    {
        readonly Action<string> _onUrl;
        public UrlListener(Action<string> onUrl) { _onUrl = onUrl; }

        [EventSubscription("topic://PELNERIX/URLSelected")]
        public void OnUrl(object sender, DataEventArgs<string> e) { _onUrl(e.Data); }
    }
}
