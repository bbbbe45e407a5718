/*
 * Runs the whole program inside the test domain and checks what a first start shows and what it
 * saves for the next start. The constructor prepares the module catalog, the eBay keys file and a
 * licence server process on port 8737. Dispose stops that process, deletes the saved state files
 * and removes the keys file if it was copied. Start runs the shell's Main through ExecuteAssembly
 * while a background thread answers the licence prompt and closes message boxes and the About
 * form. Once the shell is up, that thread runs a check on the shell's thread and then exits the
 * program. The single test starts twice, the second start reading what the first saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.Constants;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELNERIX.Shell.Tests
{
    /// <summary>
    /// Added to the root work item during the check so the event broker wires its subscription; it
    /// keeps the last URL published as URLSelected.
    /// </summary>
    public class UrlListener
    {
        public string Url;

        [EventSubscription(EventNames.URLSelected)]
        public void OnURLSelected(object sender, DataEventArgs<string> e) { Url = e.Data; }
    }

    /// <summary>
    /// Starts the program as a user does: its Main runs in this domain (so the shell is the entry
    /// assembly) with the licence-server stand-in running. A watcher answers for the person: it
    /// gives the licence prompt the key (if any), then continues the trial; notes and closes
    /// message boxes and the About form; once the shell is open and the scheduler's first eBay
    /// requests are answered, runs the check on the shell's thread, then File > Exit.
    /// </summary>
    public class ShellStartTests : IDisposable
    {
        /// <summary>
        /// The test output folder, where the built program and its data files are.
        /// </summary>
        private static readonly string Out = AppDomain.CurrentDomain.BaseDirectory;
        // The program keeps its files beside the running executable: here the test runner.
        private static readonly string Beside = Application.StartupPath;
        /// <summary>
        /// Deleted before and after each run, so a run starts with no saved state and the test can
        /// check which files got written.
        /// </summary>
        private static readonly string[] Files = { "Searches.bin", "WatchedItems.bin", "Categories.bin", "UsageStatistics.bin" };
        private readonly Process _licenseServer;
        /// <summary>
        /// True only when the constructor made the copy, so Dispose deletes only that copy.
        /// </summary>
        private readonly bool _keysCopied;
        /// <summary>
        /// Texts noted by the watcher thread and read by the asserts; writes take the lock.
        /// </summary>
        private readonly List<string> _seen = new List<string>();

        public ShellStartTests()
        {
            // The shipped catalog, less the modules not built yet.
            XDocument catalog = XDocument.Load(Path.Combine(Out, "..", "ProfileCatalog.xml"));
            // Modules built beside the tests stay as they are, those one folder up get a relative
            // path, and the rest are dropped.
            foreach (XElement m in catalog.Descendants().Where(x => x.Name.LocalName == "ModuleInfo").ToList())
            {
                string file = (string)m.Attribute("AssemblyFile");
                if (File.Exists(Path.Combine(Out, file))) continue;
                if (File.Exists(Path.Combine(Out, "..", file))) m.SetAttributeValue("AssemblyFile", "../" + file);
                else m.Remove();
            }
            catalog.Save(Path.Combine(Out, "ProfileCatalog.xml"));

            _keysCopied = !File.Exists(Path.Combine(Beside, "eBayKeys.xml"));
            if (_keysCopied) File.Copy(Path.Combine(Out, "eBayKeys.xml"), Path.Combine(Beside, "eBayKeys.xml"));
            DeleteFiles();

            // A port of its own, so a stand-in started by someone else cannot answer for it.
            Common.Settings.Default["Authentication_Url"] = "http://localhost:8737/authenticate";
            // Runs the licence server under mono with the port as its argument.
            _licenseServer = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Out, "PELNERIX.LicenseServer.exe") + "\" 8737") { UseShellExecute = false });
            // Tries the port every 200 ms; a refused connection fails the test only after 15
            // seconds.
            for (DateTime end = DateTime.Now.AddSeconds(15); ; Thread.Sleep(200))
                try { new TcpClient("localhost", 8737).Close(); break; }
                catch (SocketException) { Assert.True(DateTime.Now < end, "The licence server stand-in did not start"); }
        }

        public void Dispose()
        {
            if (!_licenseServer.HasExited) _licenseServer.Kill();
            DeleteFiles();
            if (_keysCopied) File.Delete(Path.Combine(Beside, "eBayKeys.xml"));
        }

        private static void DeleteFiles()
        {
            foreach (string f in Files) File.Delete(Path.Combine(Beside, f));
        }

        private static void Click(WorkItem root, string site, string text)
        {
            // Single throws unless exactly one menu item on the site has this text.
            root.UIExtensionSites[site].OfType<ToolStripMenuItem>().Single(i => i.Text == text).PerformClick();
        }

        private WorkItem Start(string key, Action<WorkItem, Form> check)
        {
            WorkItem root = null;
            Exception failure = null;
            // keyGiven starts true when no key is passed, so the prompt goes straight to
            // continuing the trial.
            bool done = false, posted = false, keyGiven = key == null;
            var handled = new HashSet<Form>();
            // requestsBy stays at MaxValue until the shell is first seen.
            DateTime end = DateTime.Now.AddSeconds(90), requestsBy = DateTime.MaxValue;
            new Thread(() =>
            {
                // Polls every 100 ms until Main returns; exceptions, such as from forms closing
                // meanwhile, are swallowed so polling goes on.
                for (; !done; Thread.Sleep(100))
                    try
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray().Where(f => f.Visible))
                        {
                            if (f is frmGetLicenseKey)
                            {
                                // Each prompt's trial-days text is noted once, so the count of
                                // notes equals the number of prompts shown.
                                if (handled.Add(f)) lock (_seen) _seen.Add(f.Controls["lblTrialDays"].Text);
                                if (!keyGiven)
                                {
                                    keyGiven = true;
                                    // BeginInvoke makes the change on the form's own thread.
                                    f.BeginInvoke((MethodInvoker)(() => { f.Controls["txtLicenseKey"].Text = key; ((Button)f.Controls["butValidate"]).PerformClick(); }));
                                }
                                else if (key == null || _seen.Any(s => s.Contains("licence key")))
                                    f.BeginInvoke((MethodInvoker)((Button)f.Controls["butContinueTrial"]).PerformClick);
                            }
                            else if ((f is frmAbout || f.GetType().Name == "MessageBoxForm") && handled.Add(f))
                            {
                                // Uses the private msgbox_text field where the form has one,
                                // otherwise joins its controls' texts.
                                lock (_seen) _seen.Add(f.Text + ": " + (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)
                                    ?? string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))));
                                f.BeginInvoke((MethodInvoker)f.Close);
                            }
                            else if (f is frmShell && !posted && ErrorHandler.RootWorkItem != null && ErrorHandler.RootWorkItem.Items.FindByType<frmShell>().Contains(f))
                            {
                                root = ErrorHandler.RootWorkItem;
                                if (requestsBy == DateTime.MaxValue) requestsBy = DateTime.Now.AddSeconds(20);
                                UsageStats stats = ((UsageStatsCollection)root.State[StateNames.UsageStatistics]).CurrentSessionStats;
                                // Waits until the official-time and category requests add up to at
                                // least 2, or 20 seconds after the shell was first seen.
                                if (stats.GetEbayOfficialTime + stats.GetCategories < 2 && DateTime.Now < requestsBy) continue;
                                posted = true;
                                f.BeginInvoke((MethodInvoker)(() =>
                                {
                                    // A failed check is kept, not thrown, so Exit still runs and
                                    // Main returns; it is rethrown below.
                                    try { check(root, f); }
                                    catch (Exception e) { failure = e; }
                                    Click(root, "fileToolStripMenuItem", "Exit");
                                }));
                            }
                        }
                        // Past the 90-second limit every open form is closed so ExecuteAssembly
                        // can return.
                        if (DateTime.Now > end)
                            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.BeginInvoke((MethodInvoker)f.Close);
                    }
                    catch (Exception) { }
            }) { IsBackground = true }.Start();

            // Returns only when the program's Main ends.
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Out, "PELNERIX.Shell.exe"));
            done = true;
            Assert.True(posted, "The shell did not open in time");
            if (failure != null) throw new Exception("Check failed", failure);
            return root;
        }

        [Fact]
        public void StartRefusesTheKeyRunsTheTrialAndSavesStateThatTheNextStartReads()
        {
            UrlListener urls = null;
            WorkItem root = Start("TEST-KEY-0001", (r, shell) =>
            {
                Assert.Equal(new[] { "File", "Action", "View", "Help" }, shell.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                Assert.Contains(shell.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>(), i => i.Text == "Ready");
                urls = r.Items.AddNew<UrlListener>();
                Click(r, "helpToolStripMenuItem", "Browse Help");
                Click(r, "helpToolStripMenuItem", "About");
                // This reopens the prompt, so the trial text is expected from two prompts.
                Click(r, "helpToolStripMenuItem", "Validate License Key");
                ((List<Search>)r.State[StateNames.Searches]).Add(new Search { Title = "kept" });
            });

            string trial = "Trial days remaining: " + ConnectivityAndAuthentication.TrialDaysRemaining;
            // Two notes of the same trial text: one from the start-up prompt and one from the
            // menu.
            Assert.Equal(2, _seen.Count(s => s == trial));
            Assert.Contains(_seen, s => s.Contains("The licence key was refused."));
            Assert.False(ConnectivityAndAuthentication.IsAuthenticated);
            Assert.True(string.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey));
            Assert.Contains(_seen, s => s.StartsWith("About PELNERIX: PELNERIX - Auction Watcher Version 1.0.0.0"));
            Assert.DoesNotContain(_seen, s => s.Contains("error"));
            // Browse Help must publish the help page URL, which the listener caught.
            Assert.Equal(Common.Settings.Default.HelpPage_URL, urls.Url);

            foreach (Type t in new[] { typeof(FileIO), typeof(AlerterService), typeof(WebQueueService), typeof(EbayWebQueueService),
                typeof(CategoryService), typeof(ImageService), typeof(WatchedAuctionsService), typeof(Scheduler) })
                Assert.NotNull(root.Services.Get(t));
            Assert.NotNull(root.Items.Get("MainController"));
            Assert.Subset(new HashSet<string>(root.Workspaces.Select(w => w.Key)), new HashSet<string> { "LeftWorkSpace", "RightWorkSpace", "BottomWorkSpace" });
            UsageStats session = ((UsageStatsCollection)root.State[StateNames.UsageStatistics]).CurrentSessionStats;
            // Exactly one of each request was counted in this session.
            Assert.Equal(1, session.GetEbayOfficialTime);
            Assert.Equal(1, session.GetCategories);
            // After Exit the scheduler has stopped and all four state files exist.
            Assert.False(root.Services.Get<Scheduler>().IsRunning);
            foreach (string f in Files) Assert.True(File.Exists(Path.Combine(Beside, f)), f);

            // Second start with no key: continues the trial and reads the saved files.
            WorkItem next = Start(null, (r, shell) => { });
            Assert.Equal("kept", ((List<Search>)next.State[StateNames.Searches]).Single().Title);
            // Two session entries: one from the first start and one from this start.
            Assert.Equal(2, ((UsageStatsCollection)next.State[StateNames.UsageStatistics]).Count);
        }
    }
}
