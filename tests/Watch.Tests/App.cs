/*
 * Builds the application the Watch tests run against. Host is a form with the tool strip, two
 * menus, status strip and three deck workspaces, and it records the alerts and column requests it
 * receives. App is a FormShellApplication that registers those parts as UI sites, loads the Common
 * module, adds the services, and then loads the CommonControls and Watch modules. Its static
 * constructor points PELNERIX_EBAY_DATA at a temporary XML file, which Write and WriteMarket fill
 * with items. It also starts a thread that answers message boxes. The static helpers pump the
 * message loop, wait for conditions and raise controls' protected On* methods as a user's action
 * would.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.Common;
using PELNERIX.Common.Constants;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls;
using Xunit;
using static PELNERIX.Common.Constants.Enums;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.WatchModule.Tests
{
    /// <summary>The shell's parts the modules use: tool strip, menus, status strip and the three workspaces.</summary>
    public class Host : Form
    {
        /// <summary>
        /// Public fields so tests can reach each shell part directly.
        /// </summary>
        public readonly ToolStrip Tools = new ToolStrip();
        public readonly ToolStripMenuItem Action = new ToolStripMenuItem("Action"), View = new ToolStripMenuItem("View");
        public readonly StatusStrip Status = new StatusStrip();
        public readonly DeckWorkspace Left = new DeckWorkspace { Name = "LeftWorkSpace", Dock = DockStyle.Left, Width = 200 };
        public readonly DeckWorkspace Right = new DeckWorkspace { Name = "RightWorkSpace", Dock = DockStyle.Fill };
        public readonly DeckWorkspace Bottom = new DeckWorkspace { Name = "BottomWorkSpace", Dock = DockStyle.Bottom, Height = 50 };
        public readonly List<string> Alerts = new List<string>();
        public readonly List<ListViewTypes> ColumnRequests = new List<ListViewTypes>();

        public Host()
        {
            Size = new System.Drawing.Size(900, 600);
            // Docking is laid out from the last control back to the first, so Right, which fills,
            // is docked last and takes only the space the other four leave.
            Controls.AddRange(new Control[] { Right, Left, Bottom, Tools, Status });
            // Each workspace's activation is republished as the Host's own event, with its
            // arguments wrapped in DataEventArgs.
            foreach (DeckWorkspace w in new[] { Left, Right, Bottom })
                w.SmartPartActivated += (s, e) => { if (SmartPartActivated != null) SmartPartActivated(s, new DataEventArgs<WorkspaceEventArgs>(e)); };
        }

        [EventPublication(EventNames.SmartPartActivated)]
        public event EventHandler<DataEventArgs<WorkspaceEventArgs>> SmartPartActivated;

        [EventSubscription(EventNames.NotificationAlertEvent)]
        public void OnAlert(object sender, DataEventArgs<Alert> e) { lock (Alerts) Alerts.Add(e.Data.Message); }

        [EventSubscription(EventNames.ColumnSelectorRequested)]
        public void OnColumns(object sender, DataEventArgs<ListViewTypes> e) { ColumnRequests.Add(e.Data); }
    }

    /// <summary>The program as the shell and MainModuleInit join it, with the Common, CommonControls and Watch modules.</summary>
    public class App : FormShellApplication<WorkItem, Host>, IDisposable
    {
        /// <summary>
        /// The temporary market file every App writes and the environment variable points to.
        /// </summary>
        public static readonly string Market = Path.Combine(Path.GetTempPath(), "pelnerix-watch-tests.xml");
        public static readonly List<string> Boxes = new List<string>();
        /// <summary>
        /// Result given to every message box; each App constructor sets it back to Cancel.
        /// </summary>
        public static DialogResult Answer = DialogResult.Cancel;

        static App()
        {
            // Set in the static constructor, so it is already in place when the first App is
            // built.
            Environment.SetEnvironmentVariable("PELNERIX_EBAY_DATA", Market);
            // Message boxes are noted and answered with Answer.
            new Thread(() =>
            {
                // Loops forever, scanning open forms every 100 ms. Any exception, such as a form
                // closing during the scan, is swallowed, and scanning goes on.
                for (; ; Thread.Sleep(100))
                    try
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                            {
                                // The caption is noted before the box is answered, so Box can wait
                                // on it.
                                lock (Boxes) Boxes.Add(f.Text);
                                // The result is set on the box's own thread through BeginInvoke.
                                // The pause that follows gives the box time to close so the next
                                // scan does not note it twice.
                                f.BeginInvoke(new MethodInvoker(() => f.DialogResult = Answer));
                                Thread.Sleep(300);
                            }
                    }
                    catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Given to the eBay queue and stored in the root state; tests read its counters such as
        /// GetSellerList.
        /// </summary>
        public readonly UsageStats Stats = new UsageStats();

        public App(params string[] items) : this(true, items) { }

        /// <summary>
        /// The market file is written first, then settings are reset, the noted boxes cleared and
        /// Answer set to Cancel, and only then is the app run. Passing reset as false keeps saved
        /// settings across a restart.
        /// </summary>
        public App(bool reset, string[] items)
        {
            Write(items);
            if (reset)
            {
                // Reset alone does not clear the saved file under Mono.
                Settings.Default.Reset();
                // Leaves one "Default" group and no remembered sellers.
                Settings.Default.WatchGroups = new StringCollection { "Default" };
                Settings.Default.Seller_Names = new StringCollection();
            }
            lock (Boxes) Boxes.Clear();
            Answer = DialogResult.Cancel;
            Run();
        }

        /// <summary>
        /// Site names match those the modules add to; they are registered once the shell exists.
        /// </summary>
        protected override void AfterShellCreated()
        {
            WorkItem root = RootWorkItem;
            root.UIExtensionSites.RegisterSite("ShellToolStrip", Shell.Tools);
            root.UIExtensionSites.RegisterSite("ShellStatus", Shell.Status);
            root.UIExtensionSites.RegisterSite("actionToolStripMenuItem", Shell.Action.DropDownItems);
            root.UIExtensionSites.RegisterSite("viewToolStripMenuItem", Shell.View.DropDownItems);
            root.Items.Add(new frmSplash(), "Splash");
        }

        /// <summary>
        /// CommonModuleInit loads first and the keys are set right after it. The services follow;
        /// they read connection limits from the settings as they now stand. The two other modules
        /// load last, once every service is in place.
        /// </summary>
        protected override void LoadModules()
        {
            WorkItem root = RootWorkItem;
            root.Items.AddNew<CommonModuleInit>().Load();
            // The keys CommonModuleInit reads beside the program, taken from beside the tests.
            typeof(FileIO).Assembly.GetType("PELNERIX.Common.Helpers.EbayApiContext").GetProperty("Keys")
                .SetValue(null, new FileIO().LoadKeys(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eBayKeys.xml")));
            root.Services.Add<FileIO>(new FileIO());
            root.Services.Add<AlerterService>(new AlerterService(root));
            root.Services.Add<WebQueueService>(new WebQueueService(Settings.Default.ConnectionLimit));
            root.Services.Add<EbayWebQueueService>(new EbayWebQueueService(Settings.Default.EbayApiConnectionLimit, Stats));
            root.Services.Add<CategoryService>(new CategoryService());
            root.Services.Add<ImageService>(new ImageService());
            root.Services.Add<WatchedAuctionsService>(new WatchedAuctionsService());
            root.Services.Add<Scheduler>(new Scheduler());
            PELNERIX.Common.Helpers.ErrorHandler.RootWorkItem = root;
            // The same list becomes both the scheduler's searches and the root's "Searches" state.
            root.State["Searches"] = root.Services.Get<Scheduler>().Searches = new List<Search>();
            root.State["UsageStatistics"] = new UsageStatsCollection { Stats };
            root.Items.AddNew<CommonControlsModuleInit>().Load();
            root.Items.AddNew<WatchModuleInit>().Load();
        }

        /// <summary>
        /// Shows the shell without a message loop of its own, so the constructor returns and tests
        /// drive the loop through Pump.
        /// </summary>
        protected override void Start() { Shell.Show(); }

        public WatchedAuctionsService Watch { get { return RootWorkItem.Services.Get<WatchedAuctionsService>(); } }

        /// <summary>
        /// The scheduler and both queues are stopped before the shell closes, then messages are
        /// pumped so the close completes.
        /// </summary>
        public void Dispose()
        {
            RootWorkItem.Services.Get<Scheduler>().Stop();
            RootWorkItem.Services.Get<EbayWebQueueService>().Stop();
            RootWorkItem.Services.Get<WebQueueService>().Stop();
            Shell.Close();
            Pump(300);
        }

        public static void Write(params string[] items) { WriteMarket("", items); }

        public static void WriteMarket(string attributes, string[] items)
        {
            // Example: WriteMarket("latency='800'", items) puts that attribute on the Marketplace
            // element, which holds one US site with category 1 "Cameras" and then the items.
            File.WriteAllText(Market, "<Marketplace categoryVersion='1' " + attributes + "><Site code='US'><Category id='1' name='Cameras'/></Site>" + string.Concat(items) + "</Marketplace>");
        }

        public static string Item(string id, string seller = "alice", string price = "20.00", int bids = 1)
        {
            // Item("7") gives title 'Lens 7', seller alice, price 20.00, one bid, quantity 1,
            // start -3600 and end 86400.
            return string.Format("<Item id='{0}' site='US' title='Lens {0}' seller='{1}' category='1' type='Auction' currency='USD' price='{2}' bids='{3}' quantity='1' start='-3600' end='86400'/>", id, seller, price, bids);
        }

        /// <summary>Runs the command as its menu item or button would.</summary>
        public void Exec(string command) { RootWorkItem.Commands[command].Execute(); Pump(100); }

        /// <summary>
        /// Looks up the child work item by id, then the item by id inside it.
        /// </summary>
        public T Part<T>(string workItem, string id) { return RootWorkItem.WorkItems.Get<WorkItem>(workItem).Items.Get<T>(id); }

        /// <summary>
        /// Searches all descendants by name and takes the first match; it throws if none is found.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

        /// <summary>
        /// Clicks the label's first link.
        /// </summary>
        public static void Link(LinkLabel link) { Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0])); }

        public static void Click(Control c) { Raise(c, "OnClick", EventArgs.Empty); }

        /// <summary>Raises the control's event as a user's click would.</summary>
        private static void Raise(Control c, string method, EventArgs e)
        {
            // Looks for a non-public instance method taking exactly the runtime type of e, then
            // pumps so the handler's queued work runs.
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
            Pump(100);
        }

        public static void Pump(int ms)
        {
            // Processes messages at least once, then every 10 ms until the time is up; Pump(100)
            // makes about ten rounds.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
        }

        public static void Until(Func<bool> condition, int seconds = 20)
        {
            // The condition is checked before each wait. The test fails once the deadline (20
            // seconds by default) has passed with the condition still false.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting");
                Pump(50);
            }
        }

        public static string Box(string caption)
        {
            // Waits for a box with this caption, then removes one noting, so a later Box with the
            // same caption waits for a new box.
            Until(() => { lock (Boxes) return Boxes.Contains(caption); });
            lock (Boxes) Boxes.Remove(caption);
            return caption;
        }
    }
}
