/*
 * Fixture for the Common service tests. App builds a root work item holding the Common services, a
 * status site and a Listener, which records what the services publish into lists that are only
 * touched under their own lock. A static constructor runs once before the first App. It points the
 * eBay data variable at a temp marketplace file, takes the time base, and starts a background
 * thread that closes any message box and keeps its text in Boxes. Write, Item and In build that
 * file, so a test can change the answers mid-run. Until and Wait poll with a timeout, because the
 * services work on their own threads. Dispose stops the scheduler and the eBay queue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using eBay.Service.Call;
using eBay.Service.Core.Sdk;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.Constants;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.Common.Tests
{
    /// <summary>Records what the services publish; pages a seller import on as the import work item does.</summary>
    public class Listener
    {
        /// <summary>
        /// These lists are filled from broker and queue threads, so every write goes through Add
        /// and every test read locks the list.
        /// </summary>
        public readonly List<Search> Searches = new List<Search>(), Failed = new List<Search>();
        public readonly List<Alert> Alerts = new List<Alert>();
        public readonly List<Tuple<object, Category>> Categories = new List<Tuple<object, Category>>();
        public readonly List<FullSellerDetail> Imports = new List<FullSellerDetail>();
        public readonly List<string> DeletedGroups = new List<string>();
        /// <summary>
        /// Changed only through Interlocked, since updates can arrive from more than one thread.
        /// </summary>
        public int Updates;

        [ServiceDependency]
        public EbayWebQueueService Queue { get; set; }

        [EventSubscription(EventNames.SearchDetailChanged)]
        public void OnSearch(object sender, DataEventArgs<Search> e) { Add(Searches, e.Data); }

        [EventSubscription(EventNames.SearchFailed)]
        public void OnFailed(object sender, DataEventArgs<Search> e) { Add(Failed, e.Data); }

        [EventSubscription(EventNames.NotificationAlertEvent)]
        public void OnAlert(object sender, DataEventArgs<Alert> e) { Add(Alerts, e.Data); }

        /// <summary>
        /// The sender is kept so a test can tell which object published a category.
        /// </summary>
        [EventSubscription(EventNames.CategoryLoaded)]
        public void OnCategory(object sender, DataEventArgs<Category> e) { Add(Categories, Tuple.Create(sender, e.Data)); }

        [EventSubscription(EventNames.WatchListUpdated)]
        public void OnUpdated(object sender, EventArgs e) { Interlocked.Increment(ref Updates); }

        [EventSubscription(EventNames.WatchGroupDeleted)]
        public void OnGroupDeleted(object sender, DataEventArgs<string> e) { Add(DeletedGroups, e.Data); }

        [EventSubscription(EventNames.ImportBySellerIDFinished)]
        public void OnImport(object sender, DataEventArgs<FullSellerDetail> e)
        {
            // An import with no error and fewer auctions than its total goes back on the queue
            // with the next page number. Only a finished or failed import is recorded. The 25-item
            // seller test ends on page 2, so one such requeue happened there.
            if (!e.Data.HasError && e.Data.Auctions.Count < e.Data.TotalAuctions)
            {
                e.Data.PageNumber += 1;
                Queue.Enqueue(e.Data);
            }
            else Add(Imports, e.Data);
        }

        /// <summary>
        /// Locks on the list itself, the same object Wait locks while it searches.
        /// </summary>
        private static void Add<T>(List<T> list, T item) { lock (list) list.Add(item); }
    }

    /// <summary>
    /// The Common services joined on a root work item as MainModuleInit joins them, answering from
    /// a marketplace file the test writes.
    /// </summary>
    public sealed class App : IDisposable
    {
        public static readonly string Market = Path.Combine(Path.GetTempPath(), "pelnerix-common-tests.xml");
        /// <summary>
        /// Shared by every test in the process, so a test clears it under the lock before acting
        /// and only its own boxes then match.
        /// </summary>
        public static readonly List<string> Boxes = new List<string>();
        private static readonly DateTime Base;

        static App()
        {
            // The variable is set and the file written before the eBay call below runs.
            Environment.SetEnvironmentVariable("PELNERIX_EBAY_DATA", Market);
            File.WriteAllText(Market, "<Marketplace/>");
            // The stand-in's times count from its first load, taken here.
            Base = DateTime.UtcNow;
            new GeteBayOfficialTimeCall(new ApiContext()).GeteBayOfficialTime();
            PELNERIX.Tests.ProgramFiles.Load();
            // Message boxes (limits, errors) are noted and closed.
            new Thread(() =>
            {
                // Polls every 100 ms for the life of the process; as a background thread it does
                // not keep the test host alive.
                for (; ; Thread.Sleep(100))
                    try
                    {
                        // Takes a copy because forms may open or close while the loop runs. Any
                        // exception is dropped and the next pass tries again.
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                            {
                                // A private field read by reflection; if it is absent, the text
                                // part is recorded as null.
                                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                                lock (Boxes) Boxes.Add(f.Text + ": " + (text == null ? null : text.GetValue(f)));
                                // The form is closed on its own UI thread, and the pause gives
                                // that close time before the next form is looked at.
                                f.BeginInvoke(new MethodInvoker(f.Close));
                                Thread.Sleep(300);
                            }
                    }
                    catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public readonly WorkItem Root = new WorkItem();
        public readonly UsageStats Stats = new UsageStats();
        public readonly Listener L;

        public App(params string[] items)
        {
            // The file is written first, so the services set up below read this test's items.
            Write(items);
            // Clears setting changes left by an earlier test. The connection limits read just
            // below come from these defaults.
            Settings.Default.Reset();
            // The error log would land beside the test runner.
            Settings.Default["LogErrorsToFile"] = false;
            Root.UIExtensionSites.RegisterSite("ShellStatus", new StatusStrip());
            Root.Services.Add<FileIO>(new FileIO());
            Root.Services.Add<AlerterService>(new AlerterService(Root));
            Root.Services.Add<WebQueueService>(new WebQueueService(Settings.Default.ConnectionLimit));
            Root.Services.Add<EbayWebQueueService>(new EbayWebQueueService(Settings.Default.EbayApiConnectionLimit, Stats));
            Root.Services.Add<CategoryService>(new CategoryService());
            Root.Services.Add<ImageService>(new ImageService());
            Root.Services.Add<WatchedAuctionsService>(new WatchedAuctionsService());
            Root.Services.Add<Scheduler>(new Scheduler());
            // Added last, so its queue dependency is filled from the services already registered.
            L = Root.Items.AddNew<Listener>();
        }

        public EbayWebQueueService Queue { get { return Root.Services.Get<EbayWebQueueService>(); } }
        public WatchedAuctionsService Watch { get { return Root.Services.Get<WatchedAuctionsService>(); } }

        public void Dispose()
        {
            // Stops the background work so it cannot publish into the next test.
            Root.Services.Get<Scheduler>().Stop();
            Queue.Stop();
        }

        /// <summary>Writes the marketplace: US categories Cameras (Lenses, Bodies) and Books, and the items.</summary>
        public static void Write(params string[] items)
        {
            // Rewrites the whole file on each call. Items follow the Site element, so changing one
            // item means passing all of them again.
            File.WriteAllText(Market, "<Marketplace categoryVersion='1'><Site code='US'><Category id='1' name='Cameras'>" +
                "<Category id='11' name='Lenses'/><Category id='12' name='Bodies'/></Category><Category id='2' name='Books'/></Site>" +
                string.Concat(items) + "</Marketplace>");
        }

        public static string Item(string id, string title, string seller, string price, string more = "")
        {
            // The more argument is inserted as raw extra attributes, such as bids='1' or an end
            // time from In.
            return string.Format("<Item id='{0}' title='{1}' seller='{2}' price='{3}' start='-3600' {4}/>", id, title, seller, price, more);
        }

        /// <summary>The stand-in's offset for a time the given seconds from now.</summary>
        public static string In(double seconds)
        {
            // Seconds since Base plus the offset, written in invariant culture so the decimal mark
            // is a point. For example, 40 s after Base, In(60) gives about "100".
            return ((DateTime.UtcNow - Base).TotalSeconds + seconds).ToString(CultureInfo.InvariantCulture);
        }

        public static void Until(Func<bool> condition, int seconds = 20)
        {
            // The condition is checked before the deadline, so one that turns true on the last
            // poll still passes; otherwise the assert fails the test.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// T is a class, so a null result means no match yet. The match is taken under the list's
        /// lock.
        /// </summary>
        public static T Wait<T>(List<T> list, Func<T, bool> match) where T : class
        {
            T found = null;
            Until(() => { lock (list) return (found = list.FirstOrDefault(match)) != null; });
            return found;
        }
    }
}
