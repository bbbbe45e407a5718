/*
 * Tests for the Email module, each running on a freshly built App. App builds a Host form,
 * registers its strips and menu as UI extension sites, adds the services and state, and loads the
 * CommonControls and Email modules. Start is overridden to only show the shell, so Run returns to
 * the constructor without entering a message loop, and the tests process window messages
 * themselves with Pump. A test raises notification alerts through AlerterService, opens the panel
 * from its Email button, clicks its buttons, and checks the pending list, the .eml files in the
 * Mail folder and the usage counts. A background thread started once closes any error message box,
 * so that failures show up in the asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls;
using PELNERIX.EmailModule.Views;
using Xunit;
using static PELNERIX.Common.Constants.Enums;
using static PELNERIX.EmailModule.Tests.App;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.EmailModule.Tests
{
    /// <summary>The shell's parts the modules use: tool strip, View menu, status strip and workspaces.</summary>
    public class Host : Form
    {
        public readonly ToolStrip Tools = new ToolStrip();
        public readonly ToolStripMenuItem View = new ToolStripMenuItem("View");
        public readonly StatusStrip Status = new StatusStrip();
        /// <summary>
        /// Right is added first, so WinForms docks it last and it fills the space the bottom
        /// workspace and strips leave.
        /// </summary>
        public readonly DeckWorkspace Right = new DeckWorkspace { Name = "RightWorkSpace", Dock = DockStyle.Fill };
        public readonly DeckWorkspace Bottom = new DeckWorkspace { Name = "BottomWorkSpace", Dock = DockStyle.Bottom, Height = 50 };

        public Host()
        {
            Size = new System.Drawing.Size(900, 700);
            Controls.AddRange(new Control[] { Right, Bottom, Tools, Status });
        }
    }

    /// <summary>The program as the shell and MainModuleInit join it, with the CommonControls and Email modules loaded.</summary>
    public class App : FormShellApplication<WorkItem, Host>, IDisposable
    {
        /// <summary>
        /// Mails reads the .eml files in this folder. The constructor empties it, so each test sees
        /// only its own messages.
        /// </summary>
        public const string Mail = "/tmp/pelnerix-email-tests";
        /// <summary>
        /// Given to the eBay queue and set as the only entry in "UsageStatistics". The tests read
        /// EmailsSent from it.
        /// </summary>
        public readonly UsageStats Stats = new UsageStats();

        /// <summary>
        /// A static constructor runs once, before the first App is built, so only one closing
        /// thread ever runs.
        /// </summary>
        static App()
        {
            // Error message boxes are closed so that a failure shows in the asserts.
            new Thread(() =>
            {
                // Every 200 ms it looks for message box forms and closes each one on its own UI
                // thread through BeginInvoke. Errors, such as the form list changing during the
                // scan, are ignored, and the next pass tries again.
                for (; ; Thread.Sleep(200))
                    try { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) f.BeginInvoke(new MethodInvoker(f.Close)); }
                    catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public App(Action<Settings> settings = null)
        {
            // A recursive delete followed by a fresh create leaves the folder empty, whatever an
            // earlier test left there.
            if (Directory.Exists(Mail)) Directory.Delete(Mail, true);
            Directory.CreateDirectory(Mail);
            // Settings are reset first, so one test's changes, such as a RepeatDuration of 1,
            // never carry into the next App.
            Settings.Default.Reset();
            Settings.Default["LogErrorsToFile"] = false;
            Settings.Default.EnableEmailNotifications = true;
            // Two recipients, whose order is the one the "To:" line and the reset test expect.
            Settings.Default.Recipients.AddRange(new[] { "ann@example.org", "bob@example.org" });
            // The callback runs after the defaults, so it can override them. It also runs before
            // Run, because LoadModules reads the connection limits from these settings.
            if (settings != null) settings(Settings.Default);
            // Creates the shell and calls AfterShellCreated, LoadModules and Start. Because Start
            // only shows the form, control comes back here.
            Run();
        }

        protected override void AfterShellCreated()
        {
            RootWorkItem.UIExtensionSites.RegisterSite("ShellToolStrip", Shell.Tools);
            RootWorkItem.UIExtensionSites.RegisterSite("ShellStatus", Shell.Status);
            RootWorkItem.UIExtensionSites.RegisterSite("viewToolStripMenuItem", Shell.View.DropDownItems);
        }

        protected override void LoadModules()
        {
            WorkItem root = RootWorkItem;
            root.Services.Add<FileIO>(new FileIO());
            root.Services.Add<AlerterService>(new AlerterService(root));
            root.Services.Add<WebQueueService>(new WebQueueService(Settings.Default.ConnectionLimit));
            root.Services.Add<EbayWebQueueService>(new EbayWebQueueService(Settings.Default.EbayApiConnectionLimit, Stats));
            root.Services.Add<CategoryService>(new CategoryService());
            root.Services.Add<ImageService>(new ImageService());
            root.Services.Add<WatchedAuctionsService>(new WatchedAuctionsService());
            root.Services.Add<Scheduler>(new Scheduler());
            // Sets the work item on ErrorHandler before the modules load.
            ErrorHandler.RootWorkItem = root;
            root.State["Searches"] = new List<Search>();
            // A collection initializer: the collection holds Stats as its only entry.
            root.State["UsageStatistics"] = new UsageStatsCollection { Stats };
            // Each module init is built through the root work item and loaded directly,
            // CommonControls before Email.
            root.Items.AddNew<CommonControlsModuleInit>().Load();
            root.Items.AddNew<EmailModuleInit>().Load();
        }

        /// <summary>
        /// No message loop is started here, so the tests must pump messages themselves.
        /// </summary>
        protected override void Start() { Shell.Show(); }

        public void Dispose()
        {
            // The scheduler and both queues are stopped before the shell is closed. Pump then lets
            // the close messages run before the next test builds a new App.
            RootWorkItem.Services.Get<Scheduler>().Stop();
            RootWorkItem.Services.Get<EbayWebQueueService>().Stop();
            RootWorkItem.Services.Get<WebQueueService>().Stop();
            Shell.Close();
            Pump(200);
        }

        /// <summary>Opens the panel from its tool strip button.</summary>
        public EmailControlView Open()
        {
            // Single fails unless exactly one tool strip item is named "Email".
            Shell.Tools.Items.Cast<ToolStripItem>().Single(b => b.Text == "Email").PerformClick();
            // Gives the click's UI work 100 ms to show the panel in the right workspace.
            Pump(100);
            return (EmailControlView)Shell.Right.ActiveSmartPart;
        }

        public void Raise(object source, string message)
        {
            // Every alert is a NotificationAlert, and only its source changes. A Search, an
            // AuctionItem or null decides which setting applies.
            RootWorkItem.Services.Get<AlerterService>().RaiseAlert(new Alert(AlertTypes.NotificationAlert, "title", message, source));
        }

        public static string[] Mails() { return Directory.GetFiles(Mail, "*.eml").Select(File.ReadAllText).ToArray(); }

        public static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

        public static string[] Pending(EmailControlView view) { return Find<ListBox>(view, "lbPendingAlerts").Items.Cast<string>().ToArray(); }

        /// <summary>
        /// Each click is followed by 100 ms of message processing, so results posted back to the UI
        /// are in place before the asserts.
        /// </summary>
        public static void Click(Control parent, string name) { Find<Button>(parent, name).PerformClick(); Pump(100); }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // A do-while loop, so messages are processed at least once even when ms is 0 or
            // negative.
            do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
        }
    }

    public class EmailJobsTests
    {
        [Theory]
        [InlineData(true, true, true, "search", true)]
        [InlineData(true, true, true, "auction", true)]
        [InlineData(true, false, true, "search", false)]
        [InlineData(true, true, false, "auction", false)]
        [InlineData(false, true, true, "search", false)]
        [InlineData(true, true, true, "none", false)]
        public void NotificationAlertsAreQueuedOnlyForTheEnabledKinds(bool enabled, bool searches, bool auctions, string source, bool queued)
        {
            // The callback sets the three switches for this row. With the search switch off, a
            // search alert is dropped, and with notifications off nothing is queued at all.
            using (App app = new App(s => { s.EnableEmailNotifications = enabled; s.SearchCompleteAlerts = searches; s.WatchedAuctionAlerts = auctions; }))
            {
                EmailControlView view = app.Open();
                // "none" passes a null source, which is not queued even when every switch is on.
                app.Raise(source == "search" ? new Search() : source == "auction" ? (object)new AuctionItem() : null, "Alert A");
                Assert.Equal(queued ? new[] { "Alert A" } : new string[0], Pending(view));
                Assert.Equal(queued ? 1 : 0, view.PendingAlerts.Count);
            }
        }

        [Fact]
        public void SendNowMailsTheQueueToEveryRecipientOncePerSend()
        {
            using (App app = new App())
            {
                // Raised before the panel is opened, yet it still appears in the mail, together
                // with the alert raised afterwards.
                app.Raise(new Search(), "Search: Lens Complete. Matched Results: 2");
                EmailControlView view = app.Open();
                app.Raise(new AuctionItem(), "Lens 7 - Price changed");
                // One second earlier than now, to allow for clock resolution when LastSent and
                // LastChecked are compared.
                DateTime before = DateTime.Now.AddSeconds(-1);
                Click(view, "butSendNow");
                // Assert.Single both checks there is exactly one file and returns its text.
                string mail = Assert.Single(Mails());
                // All recipients go into one message, in list order, joined by ", ".
                Assert.Contains("To: ann@example.org, bob@example.org", mail);
                Assert.Contains("Search: Lens Complete. Matched Results: 2", mail);
                Assert.Contains("Lens 7 - Price changed", mail);
                Assert.Empty(Pending(view));
                Assert.Equal(1, app.Stats.EmailsSent);
                Assert.True(Settings.Default.LastSent > before && Settings.Default.LastChecked > before);
                // The panel shows LastSent in the format Transform.DateToString produces.
                Assert.Equal(Transform.DateToString(Settings.Default.LastSent), Find<TextBox>(view, "txtLastSent").Text);
                // Nothing queued: nothing sent.
                Click(view, "butSendNow");
                app.Raise(new Search(), "Second");
                Click(view, "butSendNow");
                // The empty send made no file, so only "Second" adds one. The file count and
                // EmailsSent both reach 2.
                Assert.Equal(2, Mails().Length);
                Assert.Equal(2, app.Stats.EmailsSent);
            }
        }

        [Fact]
        public void ClearListEmptiesTheQueueWithoutSending()
        {
            using (App app = new App())
            {
                EmailControlView view = app.Open();
                app.Raise(new Search(), "Alert A");
                Click(view, "butClearPendingAlerts");
                Assert.Empty(Pending(view));
                // Sending after the queue was cleared writes no file.
                Click(view, "butSendNow");
                Assert.Empty(Mails());
            }
        }

        [Fact]
        public void ResetUndoesRecipientsAddedOrRemovedSinceTheLastSave()
        {
            using (App app = new App())
            {
                EmailControlView view = app.Open();
                ListBox box = Find<ListBox>(view, "lbRecipients");
                Find<TextBox>(view, "txtNewEmail").Text = "cy@example.org";
                Click(view, "butAddEmail");
                box.SelectedItem = "ann@example.org";
                Click(view, "butRemoveEmail");
                // Add appends the new address at the end, and Remove takes out the selected one.
                Assert.Equal(new[] { "bob@example.org", "cy@example.org" }, box.Items.Cast<string>());
                Click(view, "butReset");
                Click(view, "butSave");
                // Reset brings back the saved pair, and Save then stores that pair unchanged.
                Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, box.Items.Cast<string>());
                Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, Settings.Default.Recipients.Cast<string>());
            }
        }

        [Fact]
        public void TheQueueIsSentEveryRepeatDurationAndAtOnceWhenTheDurationChanges()
        {
            // With RepeatDuration 1, the test expects the timer to have sent the queue within the
            // 1600 ms that follow.
            using (App app = new App(s => s.RepeatDuration = 1))
            {
                EmailControlView view = app.Open();
                app.Raise(new Search(), "Alert A");
                Pump(1600);
                Assert.Single(Mails());
                app.Raise(new Search(), "Alert B");
                // Picking entry 10 and saving stores 600 and sends the queued Alert B at once, so
                // there are two mails without any wait.
                Find<ComboBox>(view, "ddlMinutes").SelectedIndex = 10;
                Click(view, "butSave");
                Assert.Equal(600, Settings.Default.RepeatDuration);
                Assert.Equal(2, Mails().Length);
                Pump(1200);
                // No further mail arrives within 1200 ms of the change.
                Assert.Equal(2, Mails().Length);
            }
        }
    }
}
