/*
 * Collects alerts from the notification topic into an in-memory list that the email control view
 * shares by reference. It flushes them as one mail on a Windows Forms timer, on the Send Now
 * command, or when the repeat duration changes. Every flush restarts the timer, so the interval
 * counts from the last check. After each change to the list, the view is told to refresh if it
 * exists. The view, its button invokers and the list link are set up once, on the first
 * ShowEmailView command.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using PELNERIX.EmailModule.Views;
using ErrorLevel = PELNERIX.Common.Constants.Enums.ErrorLevel;

namespace PELNERIX.EmailModule
{
    /// <summary>
    /// Shows the email control panel, queues the notification alerts of the ticked kinds and mails
    /// them to the recipients on Send Now and every RepeatDuration seconds.
    /// </summary>
    public class EmailModuleController : Controller
    {
        #region private and public fields

        private const string ViewName = "EmailControlView";

        /// <summary>
        /// The view holds this same instance, so it sees additions and clears without copying. The
        /// field is readonly, so the list is only ever cleared, never replaced.
        /// </summary>
        private readonly List<Alert> _pendingAlerts = new List<Alert>();
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so OnCheckEmailNow runs there just
        /// like the command and event handlers do.
        /// </summary>
        private readonly Timer _timer = new Timer();

        internal ToolStripButton MyToolStripButton
        {
            get { return _myToolStripButton; }
            set { _myToolStripButton = value; }
        }
        private ToolStripButton _myToolStripButton = null;

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }
        private WorkItem _rootWorkItem = null;

        #endregion

        #region constructor

        [InjectionConstructor]
        public EmailModuleController([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
            _timer.Tick += new EventHandler(OnCheckEmailNow);
            // The timer runs from the moment the controller is built, before any view exists.
            RestartTimer();
        }

        #endregion

        #region event handlers

        [CommandHandler("ShowEmailView")]
        public void OnShowEmailView(object sender, EventArgs e)
        {
            EmailControlView view = RootWorkItem.Items.Get<EmailControlView>(ViewName);
            // The view is created and wired only once. Later calls reuse the registered instance,
            // so the Send Now and Clear buttons never gain duplicate invokers.
            if (view == null)
            {
                view = RootWorkItem.Items.AddNew<EmailControlView>(ViewName);
                view.PendingAlerts = _pendingAlerts;
                RootWorkItem.Commands["CheckEmailNow"].AddInvoker(view.butSendNow, "Click");
                RootWorkItem.Commands["ClearPendingEmailAlerts"].AddInvoker(view.butClearPendingAlerts, "Click");
            }
            view.UpdateStateControls();
            RootWorkItem.Workspaces["RightWorkSpace"].Show(view);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Email Notifications - (Actived)");
            // MyToolStripButton must already have been assigned by the module initialiser before
            // this command can run.
            MyToolStripButton.Checked = true;
        }

        /// <summary>
        /// Queues search-complete alerts (source Search) and watched-auction alerts (source
        /// AuctionItem) when email notifications and that kind of alert are enabled.
        /// </summary>
        [EventSubscription("topic://PELNERIX/NotificationAlertEvent", ThreadOption.UserInterface)]
        public void OnNotificationAlertEvent(object sender, DataEventArgs<Alert> e)
        {
            // Both the master switch and the switch for that kind of alert must be on. An alert
            // whose source is neither a Search nor an AuctionItem is dropped.
            if (Settings.Default.EnableEmailNotifications
                && ((e.Data.Source is Search && Settings.Default.SearchCompleteAlerts)
                || (e.Data.Source is AuctionItem && Settings.Default.WatchedAuctionAlerts)))
            {
                _pendingAlerts.Add(e.Data);
                UpdateStateControls();
            }
        }

        [EventSubscription("topic://PELNERIX/EmailRepeatDurationChanged", ThreadOption.UserInterface)]
        public void OnEmailRepeatDurationChanged(object sender, EventArgs e)
        {
            // A new duration takes effect by running a full check, whose RestartTimer reads the
            // new value.
            OnCheckEmailNow(sender, e);
        }

        /// <summary>
        /// Mails the queued alerts in one message to every recipient, then empties the queue. The
        /// next check is due RepeatDuration seconds after this one.
        /// </summary>
        [CommandHandler("CheckEmailNow")]
        public void OnCheckEmailNow(object sender, EventArgs e)
        {
            // The timer is restarted first, so even a failed send schedules the next check a full
            // interval later. LastChecked is updated whether or not anything is sent.
            RestartTimer();
            Settings.Default.LastChecked = DateTime.Now;
            try
            {
                // With no alerts or no recipients, nothing is sent and the queue is kept for a
                // later check.
                if (_pendingAlerts.Count > 0 && Settings.Default.Recipients.Count > 0)
                {
                    using (MailMessage message = new MailMessage())
                    {
                        foreach (string recipient in Settings.Default.Recipients)
                            message.To.Add(recipient);
                        // With three queued alerts, the subject reads "PELNERIX - 3 Alert(s)". The
                        // body then has three lines, each giving the alert's creation time in
                        // brackets followed by its message.
                        message.Subject = "PELNERIX - " + _pendingAlerts.Count + " Alert(s)";
                        foreach (Alert alert in _pendingAlerts)
                            message.Body += "[" + Transform.DateToString(alert.Created) + "] - " + alert.Message + Environment.NewLine;
                        SmtpClient client = new SmtpClient();
                        // Mono's SmtpClient takes only the network part of the config; a pickup
                        // folder there is taken as relative to the program's folder.
                        SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                        if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                        {
                            client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                            // The configured pickup path is joined to the program folder.
                            // Path.Combine returns the configured path unchanged when that path is
                            // already absolute.
                            client.PickupDirectoryLocation = Path.Combine(Application.StartupPath, smtp.SpecifiedPickupDirectory.PickupDirectoryLocation);
                        }
                        client.Send(message);
                    }
                    // The queue is cleared, and the send time and EmailsSent count are recorded,
                    // only after Send returns. An exception therefore leaves the alerts queued for
                    // the next check.
                    _pendingAlerts.Clear();
                    Settings.Default.LastSent = DateTime.Now;
                    ((UsageStatsCollection)RootWorkItem.State["UsageStatistics"]).CurrentSessionStats.EmailsSent++;
                }
            }
            catch (Exception ex)
            {
                // The failure is wrapped with the method name and reported at display level
                // instead of being thrown, and the view is still refreshed below.
                ErrorHandler.OnError(new Exception("Error: Method 'EmailModuleController.OnCheckEmailNow' has failed.", ex), ErrorLevel.Display);
            }
            UpdateStateControls();
        }

        [CommandHandler("ClearPendingEmailAlerts")]
        public void OnClearPendingEmailAlerts(object sender, EventArgs e)
        {
            _pendingAlerts.Clear();
            UpdateStateControls();
        }

        #endregion

        #region private-local methods

        private void RestartTimer()
        {
            _timer.Stop();
            // RepeatDuration is in seconds and is converted to milliseconds, so 300 gives a 300000
            // ms interval. The Interval setter rejects zero or negative values, so the duration
            // must be at least 1.
            _timer.Interval = Settings.Default.RepeatDuration * 1000;
            _timer.Start();
        }

        /// <summary>
        /// Does nothing until OnShowEmailView has created and registered the view.
        /// </summary>
        private void UpdateStateControls()
        {
            EmailControlView view = RootWorkItem.Items.Get<EmailControlView>(ViewName);
            if (view != null)
                view.UpdateStateControls();
        }

        #endregion
    }
}
