/*
 * Tests the ticker module without a shell. Each test builds a root WorkItem with the services and
 * the ShellStatus site the ticker is given, loads TickerInit, and adds a Listener that records
 * what the ticker publishes. The tests reach private state by reflection: the scroller's _messages
 * list, the form's menu item fields and the scroller's worker thread. They also call its protected
 * mouse and drawing methods by name. Parallel runs are turned off because every test shares
 * Settings.Default and the real screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;
using PELNERIX.Ticker.DataObjects;
using PELNERIX.Ticker.Views;
using PELNERIX.Ticker.WorkItems;
using Xunit;
using static PELNERIX.Common.Constants.Enums;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.Ticker.Tests
{
    /// <summary>
    /// Added through Items.AddNew so the event broker wires its three subscriptions; it keeps the
    /// opened searches and auctions in arrival order and counts restore requests.
    /// </summary>
    public class Listener
    {
        /// <summary>
        /// OnDetail adds each auction of the published array separately, so one detail request for
        /// one auction adds one entry.
        /// </summary>
        public readonly List<object> Opened = new List<object>();
        public int Restored;

        [EventSubscription("topic://PELNERIX/SearchSelected")]
        public void OnSearch(object sender, DataEventArgs<Search> e) { Opened.Add(e.Data); }

        [EventSubscription("topic://PELNERIX/AuctionDetailViewRequested")]
        public void OnDetail(object sender, DataEventArgs<AuctionItem[]> e) { Opened.AddRange(e.Data); }

        [EventSubscription("topic://PELNERIX/RestoreShell")]
        public void OnRestore(object sender, EventArgs e) { Restored++; }
    }

    /// <summary>The ticker joined on a root work item as MainModuleInit and TickerInit join it.</summary>
    public sealed class TickerJobsTests : IDisposable
    {
        /// <summary>
        /// Public and non-public instance members, so reflection finds private fields such as
        /// _messages and protected methods such as OnClick.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly WorkItem _root = new WorkItem();
        readonly Listener _listener;

        /// <summary>
        /// Settings are reset before TickerInit loads, so it reads defaults and not values saved by
        /// an earlier test. The services are added before Load and the Listener after it.
        /// </summary>
        public TickerJobsTests()
        {
            Settings.Default.Reset();
            _root.UIExtensionSites.RegisterSite("ShellStatus", new StatusStrip());
            _root.Services.Add<FileIO>(new FileIO());
            _root.Services.Add<AlerterService>(new AlerterService(_root));
            _root.Services.Add<WebQueueService>(new WebQueueService(1));
            _root.Services.Add<ImageService>(new ImageService());
            _root.Items.AddNew<TickerInit>().Load();
            _listener = _root.Items.AddNew<Listener>();
        }

        TickerWorkItem Ticker { get { return (TickerWorkItem)_root.WorkItems["Ticker"]; } }
        frmTicker Form { get { return Ticker.Items.Get<frmTicker>("TickerForm"); } }
        TextScroller Scroller { get { return Ticker.Items.Get<TextScroller>("TickerView"); } }
        /// <summary>
        /// Returns the scroller's live list, not a copy, so each read sees the messages as they are
        /// at that moment.
        /// </summary>
        List<MessageItem> Messages { get { return (List<MessageItem>)typeof(TextScroller).GetField("_messages", Any).GetValue(Scroller); } }

        static object Call(object o, string method, params object[] args)
        {
            // GetMethod by name alone throws AmbiguousMatchException if the type has more than one
            // matching overload.
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        void Notify(object source, string message)
        {
            // Raises a NotificationAlert titled "t" with the given message and source object
            // through the root's AlerterService.
            _root.Services.Get<AlerterService>().RaiseAlert(new Alert(AlertTypes.NotificationAlert, "t", message, source));
        }

        public void Dispose()
        {
            if (Form != null) Form.Dispose();
        }

        [Fact]
        public void StartServicesRunShowsTheTickerAndAlertsScrollWithTimeAndIcon()
        {
            // Run shows the form. The status-only alert must not add a message, so only the two
            // notifications are expected, in the order they were raised. Each text is the alert
            // message after a "[yyyy-MM-dd HH:mm:ss] - " stamp.
            WorkItem ticker = _root.WorkItems["Ticker"];
            ticker.Run();
            Assert.True(Form.Visible);

            Search search = new Search { Title = "cams" };
            AuctionItem auction = new AuctionItem { Id = "7", Title = "Old radio" };
            Notify(search, "Search complete");
            Notify(auction, "Old radio - Price Changed");
            _root.Services.Get<AlerterService>().StatusAlert("status only");

            Assert.Equal(new object[] { search, auction }, Messages.Select(m => m.SourceObject));
            Assert.Matches(@"^\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\] - Search complete$", Messages[0].Text);
            Assert.All(Messages, m => Assert.NotNull(m.Icon));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ClickOnAMessageOpensItsSearchOrAuctionAndRemovesIt(bool clickSearch)
        {
            Search search = new Search { Title = "cams" };
            AuctionItem auction = new AuctionItem { Id = "7", Title = "Old radio" };
            Notify(search, "Search complete");
            Notify(auction, "Old radio - Price Changed");
            // Notify was called for the search first, so index 0 is the search and index 1 the
            // auction.
            MessageItem target = Messages[clickSearch ? 0 : 1];

            // DoEvents lets the window messages queued by the enter run before the move is
            // handled.
            Call(Scroller, "OnMouseEnter", EventArgs.Empty);
            Application.DoEvents();
            // X is 5 pixels past the message's start offset: with Offset 120 the pointer is at
            // 125, inside the chosen message.
            Call(Scroller, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, target.Offset + 5, 5, 0));
            Call(Scroller, "OnClick", EventArgs.Empty);

            // Only the clicked source is published, the shell is restored once, and only the
            // clicked message leaves the list.
            Assert.Equal(new object[] { clickSearch ? (object)search : auction }, _listener.Opened);
            Assert.Equal(1, _listener.Restored);
            Assert.DoesNotContain(target, Messages);
            Assert.Single(Messages);
        }

        [Fact]
        public void ContextMenuDocksKeepsThePlaceSetsTheSpeedAndClears()
        {
            Notify(new Search(), "Search complete");
            // Reads a private menu item field of the form by name, so PerformClick runs its real
            // handler.
            Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)typeof(frmTicker).GetField(name, Any).GetValue(Form);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;

            item("dockTopToolStripMenuItem").PerformClick();
            // Docking at the top moves the form to the working area's left, top and width and also
            // saves those three values.
            Assert.Equal(new[] { area.Left, area.Top, area.Width }, new[] { Form.Left, Form.Top, Form.Width });
            Assert.Equal(new[] { area.Left, area.Top, area.Width }, new[] { Settings.Default.Ticker_Left, Settings.Default.Ticker_Top, Settings.Default.Ticker_Width });

            item("dockBottomToolStripMenuItem").PerformClick();
            // The bottom position uses the full screen bounds, not the working area: a 1080-pixel
            // screen and a 24-pixel form give a saved top of 1055.
            Assert.Equal(Screen.PrimaryScreen.Bounds.Height - Form.Height - 1, Settings.Default.Ticker_Top);

            item("slowToolStripMenuItem").PerformClick();
            // The speed is saved as the text "Slow" and also set on the scroller as the enum
            // value.
            Assert.Equal("Slow", Settings.Default.Ticker_Speed);
            Assert.Equal(ScrollSpeeds.Slow, Scroller.ScrollSpeed);

            item("clearAllMessagesToolStripMenuItem").PerformClick();
            Assert.Empty(Messages);
            item("closeToolStripMenuItem").PerformClick();
            Assert.False(Form.Visible);
        }

        [Fact]
        public void AScrollerWhoseLoopFailsNoLongerReportsRunning()
        {
            // A zero-size scroller is started; the test waits at most two seconds for its worker
            // thread to end and then requires _isRunning to be false.
            TextScroller scroller = new TextScroller { Size = Size.Empty };
            scroller.Start();
            ((System.Threading.Thread)typeof(TextScroller).GetField("_workerThread", Any).GetValue(scroller)).Join(2000);
            Assert.False((bool)typeof(TextScroller).GetField("_isRunning", Any).GetValue(scroller));
        }

        [Fact]
        public void TheStripNeverShowsAHalfDrawnPass()
        {
            // The form must be shown, because the check copies pixels from the real screen. An
            // 8000-character message at offset 1 spans the whole strip, so a correct pass never
            // leaves a row in the back colour.
            Ticker.Run();
            Scroller.ScrollSpeed = ScrollSpeeds.Fast;
            Scroller.AddMessage(new MessageItem(null, new string('i', 8000)) { Offset = 1 });
            // Lets the scroller run for a moment at fast speed before the strip is measured.
            System.Threading.Thread.Sleep(100);
            Rectangle strip = Scroller.RectangleToScreen(Scroller.ClientRectangle);
            int blank = 0;
            // The pointer stops on the message: the next pass clears the buffer, then renders the
            // highlighted image, which each copy to the screen must show.
            Call(Scroller, "OnMouseEnter", EventArgs.Empty);
            // X 50 lies inside the message that starts at offset 1.
            Call(Scroller, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 50, 5, 0));
            using (Bitmap row = new Bitmap(strip.Width, 1))
            using (Graphics g = Graphics.FromImage(row))
            {
                // One hundred passes, each drawn and then copied from the screen. A row 10 pixels
                // down that is all back colour counts as blank.
                for (int i = 0; i < 100; i++)
                {
                    Call(Scroller, "DrawControl");
                    g.CopyFromScreen(strip.X, strip.Y + 10, 0, 0, row.Size);
                    if (Enumerable.Range(0, row.Width).All(x => row.GetPixel(x, 0).ToArgb() == Scroller.BackColor.ToArgb())) blank++;
                }
            }
            Assert.Equal(0, blank);
        }
    }
}
