/*
 * Starts the whole program once, on its own STA thread with a message loop, for the Search module
 * tests. Begin writes a marketplace XML file, points PELNERIX_EBAY_DATA at it and resets settings.
 * It also starts a thread that records each message box and answers it with the button named in
 * Answer, then waits until the shell is shown. LoadModules adds the services and state, hands the
 * "Searches" list to the Scheduler, adds a Listener and loads the CommonControls and Search
 * modules. The static helpers run UI work through Shell.Invoke, wait with Until, and count the
 * runs the Listener records for a search.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.SearchModule.Tests
{
    /// <summary>The shell's parts the modules use: menus, tool bar, status bar and the three workspaces.</summary>
    public class TestShell : Form
    {
        public readonly MenuStrip Menu = new MenuStrip();
        public readonly ToolStrip Tools = new ToolStrip();
        public readonly StatusStrip Status = new StatusStrip();
        public readonly ToolStripMenuItem ActionMenu = new ToolStripMenuItem("Action"), ViewMenu = new ToolStripMenuItem("View");

        public TestShell()
        {
            Size = new Size(1100, 800);
            // The Fill workspace is added first, so WinForms docks it last, after the menu, tool
            // bar, status bar and the left and bottom workspaces.
            Controls.Add(new DeckWorkspace { Name = "RightWorkSpace", Dock = DockStyle.Fill });
            Controls.Add(new DeckWorkspace { Name = "LeftWorkSpace", Dock = DockStyle.Left, Width = 250 });
            Controls.Add(new DeckWorkspace { Name = "BottomWorkSpace", Dock = DockStyle.Bottom, Height = 60 });
            Menu.Items.AddRange(new ToolStripItem[] { ActionMenu, ViewMenu });
            Controls.AddRange(new Control[] { Status, Tools, Menu });
        }
    }

    /// <summary>Notes each search the queue service has run.</summary>
    public class Listener
    {
        /// <summary>
        /// Filled on the publishing thread and read by Runs on the test thread, so both sides lock
        /// the list.
        /// </summary>
        public readonly List<Search> Ran = new List<Search>();

        [EventSubscription("topic://PELNERIX/SearchDetailChanged")]
        public void OnSearchDetailChanged(object sender, DataEventArgs<Search> e)
        {
            // Only notices sent by EbayWebQueueService count as runs. Changes published by
            // anything else are ignored.
            if (sender is EbayWebQueueService) lock (Ran) Ran.Add(e.Data);
        }
    }

    /// <summary>
    /// The program on its own UI thread: the services MainModuleInit registers, then the
    /// CommonControls and Search modules loaded into the root work item.
    /// </summary>
    public class App : FormShellApplication<WorkItem, TestShell>
    {
        public static readonly string Market = Path.Combine(Path.GetTempPath(), "pelnerix-search-tests.xml");
        /// <summary>
        /// Text of every message box seen, under a lock. Until adds it to the timeout message.
        /// </summary>
        public static readonly List<string> Boxes = new List<string>();
        /// <summary>
        /// The text of the button the box thread clicks. If a box has no such button, it is closed
        /// instead.
        /// </summary>
        public static string Answer = "OK";
        public static App Current;
        private static readonly ManualResetEvent Ready = new ManualResetEvent(false);

        /// <summary>Starts the program once, before the first test.</summary>
        public static void Begin()
        {
            // WaitOne(0) returns at once, so every call after a successful start does nothing.
            if (Ready.WaitOne(0)) return;
            Environment.SetEnvironmentVariable("PELNERIX_EBAY_DATA", Market);
            Write();
            PELNERIX.Tests.ProgramFiles.Load();
            Common.Settings.Default.Reset();
            // "1" matches the categoryVersion that Write puts in the marketplace file.
            Common.Settings.Default.Ebay_Category_Version = "1";
            // Message boxes are noted and answered with the button named in Answer.
            new Thread(() =>
            {
                for (; ; Thread.Sleep(100))
                    try
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                            {
                                // The message text is read from a non-public field by reflection,
                                // so it can be included in timeout messages.
                                lock (Boxes) Boxes.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                                Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == Answer);
                                // The click or close runs on the box's own thread. The 300 ms
                                // pause gives the box time to close before the next scan.
                                f.BeginInvoke(new MethodInvoker(() => { if (b != null) b.PerformClick(); else f.Close(); }));
                                Thread.Sleep(300);
                            }
                    }
                    catch (Exception) { }
            }) { IsBackground = true }.Start();
            // The program runs on its own background STA thread. Its message loop keeps that
            // thread busy, which is why tests go through On to reach the UI.
            Thread ui = new Thread(() => { App app = new App(); app.Run(); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Fails the first test if the shell has not been shown within 60 seconds.
            Assert.True(Ready.WaitOne(60000), "The shell did not start");
        }

        public readonly UsageStats Stats = new UsageStats();
        public Listener L;

        protected override void AfterShellCreated()
        {
            RootWorkItem.UIExtensionSites.RegisterSite("ShellToolStrip", Shell.Tools);
            RootWorkItem.UIExtensionSites.RegisterSite("ShellStatus", Shell.Status);
            RootWorkItem.UIExtensionSites.RegisterSite("actionToolStripMenuItem", Shell.ActionMenu.DropDownItems);
            RootWorkItem.UIExtensionSites.RegisterSite("viewToolStripMenuItem", Shell.ViewMenu.DropDownItems);
        }

        protected override void LoadModules()
        {
            WorkItem root = RootWorkItem;
            root.Services.Add<FileIO>(new FileIO());
            root.Services.Add<AlerterService>(new AlerterService(root));
            root.Services.Add<WebQueueService>(new WebQueueService(1));
            root.Services.Add<EbayWebQueueService>(new EbayWebQueueService(2, Stats));
            root.Services.Add<CategoryService>(new CategoryService());
            root.Services.Add<ImageService>(new ImageService());
            root.Services.Add<WatchedAuctionsService>(new WatchedAuctionsService());
            root.Services.Add<Scheduler>(new Scheduler());
            root.State["Searches"] = new List<Search>();
            root.State["UsageStatistics"] = new UsageStatsCollection { Stats };
            // The scheduler gets the same list object stored in state, so searches added there are
            // the ones it sees.
            root.Services.Get<Scheduler>().Searches = (List<Search>)root.State["Searches"];
            // Created through the root work item, so its EventSubscription is wired to the topic.
            L = root.Items.AddNew<Listener>();
            root.Services.Get<ModuleLoaderService>().Load(root, typeof(CommonControlsModuleInit).Assembly, typeof(SearchModuleInit).Assembly);
        }

        protected override void Start()
        {
            // Current is set before base.Start, because base.Start shows the shell and runs the
            // message loop, and the helpers need Current from then on.
            Current = this;
            Shell.Shown += delegate { Ready.Set(); };
            base.Start();
        }

        public static WorkItem Root { get { return Current.RootWorkItem; } }
        public static List<Search> Searches { get { return (List<Search>)Root.State["Searches"]; } }

        /// <summary>
        /// Invoke blocks until the delegate has run on the UI thread, then returns its result.
        /// </summary>
        public static T On<T>(Func<T> f) { return (T)Current.Shell.Invoke(f); }
        public static void On(Action a) { Current.Shell.Invoke(a); }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void Click(Control parent, string name) { On(() => Find<Button>(parent, name).PerformClick()); }

        /// <summary>Clicks Action > Searches > the named entry.</summary>
        public static void Menu(string text)
        {
            // Single fails unless exactly one "Searches" menu and exactly one entry with the given
            // text exist.
            On(() => Current.Shell.ActionMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == "Searches")
                .DropDownItems.OfType<ToolStripItem>().Single(m => m.Text == text).PerformClick());
        }

        /// <summary>The marketplace: US categories Cameras (Lenses, Bodies) and Books, and the items.</summary>
        public static void Write(params string[] items)
        {
            // One US site, with Cameras (11 Lenses, 12 Bodies) and Books (2). The item elements
            // follow the site inside the root element.
            File.WriteAllText(Market, "<Marketplace categoryVersion='1'><Site code='US'><Category id='1' name='Cameras'>" +
                "<Category id='11' name='Lenses'/><Category id='12' name='Bodies'/></Category><Category id='2' name='Books'/></Site>" +
                string.Concat(items) + "</Marketplace>");
        }

        public static string Item(string id, string title, string seller, string price, string category = "12")
        {
            // The category defaults to "12", which is Bodies in the file Write produces.
            return string.Format("<Item id='{0}' title='{1}' seller='{2}' price='{3}' category='{4}' start='-3600'/>", id, title, seller, price, category);
        }

        public static void Until(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // On timeout it fails with every message box text seen so far. Otherwise it polls
                // every 50 ms.
                if (DateTime.Now >= end) lock (Boxes) Assert.True(false, "Timed out waiting; messages: " + string.Join(" | ", Boxes));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Counts the recorded runs that compare equal to search using ==, under the list's lock.
        /// </summary>
        public static int Runs(Search search) { lock (Current.L.Ran) return Current.L.Ran.Count(s => s == search); }
    }
}
