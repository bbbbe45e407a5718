/*
 * Provides a settings panel for email notifications that reads its values from Settings.Default
 * and writes them back only when Save is clicked; Reset reloads them into the controls. The repeat
 * interval is stored as a count of seconds but edited through three combo boxes whose selected
 * index equals days, hours and minutes. Intervals below MinRepeatDuration are pushed up to that
 * minimum. UpdateStateControls fills the status fields from Settings and from PendingAlerts, which
 * the caller sets beforehand. When a save changes the interval, EmailRepeatDurationChanged is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PELNERIX.CommonControls.Views;
using PELNERIX.Common.DataObjects;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.Common.Helpers;
using PELNERIX.Common;

namespace PELNERIX.EmailModule.Views
{
    [SmartPart]
    public class EmailControlView : UserControl
    {
        // Fields
        private List<Alert> _pendingAlerts;

        // Methods
        public EmailControlView()
        {
            // PopulateDDLs must run before PopulateControls, because setting SelectedIndex on an
            // empty combo box throws. EnableControls is called directly because setting
            // cbEnableEmails.Checked raises CheckedChanged only when the value actually changes.
            this.InitializeComponent();
            this.PopulateDDLs();
            this.PopulateControls();
            this.EnableControls(Settings.Default.EnableEmailNotifications);
        }

        /// <summary>
        /// The seconds part is dropped. For example, 5400 seconds gives indices 0, 1 and 30. Days
        /// must be 0 to 7 to match the eight items in ddlDays. Each assignment raises
        /// SelectedIndexChanged, so RepeatDurationDDL_SelectedIndexChanged runs between the three
        /// steps.
        /// </summary>
        private void ApplyTimeSpanToDDLs(TimeSpan duration)
        {
            if (duration.TotalSeconds < Settings.Default.MinRepeatDuration)
            {
                // The four-argument constructor takes days, hours, minutes and seconds, so the
                // minimum is read as seconds.
                duration = new TimeSpan(0, 0, 0, Settings.Default.MinRepeatDuration);
            }
            this.ddlDays.SelectedIndex = duration.Days;
            this.ddlHours.SelectedIndex = duration.Hours;
            this.ddlMinutes.SelectedIndex = duration.Minutes;
        }

        /// <summary>
        /// Only checks for an "@". Duplicates are ignored silently, and the change stays in the
        /// list box until Save copies it to Settings.Default.Recipients; Reset drops it.
        /// </summary>
        private void butAddEmail_Click(object sender, EventArgs e)
        {
            string item = this.txtNewEmail.Text;
            if (string.IsNullOrEmpty(item))
            {
                MessageBox.Show("No email address entered. Please insert a valid email address and try again", "No Email Address Entered", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (!item.Contains("@"))
            {
                MessageBox.Show("The entered email address is not valid. Please insert a valid email address and try again", "No Email Address Entered", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (!this.lbRecipients.Items.Contains(item))
            {
                this.lbRecipients.Items.Add(item);
            }
        }

        /// <summary>
        /// Several items can be removed at once.
        /// </summary>
        private void butRemoveEmail_Click(object sender, EventArgs e)
        {
            if (this.lbRecipients.SelectedItems.Count != 0)
            {
                // Removes from the list box only, so Reset can still undo it; the selection is
                // copied first because removing items changes SelectedItems.
                string[] items = new string[this.lbRecipients.SelectedItems.Count];
                this.lbRecipients.SelectedItems.CopyTo(items, 0);
                foreach (string item in items)
                {
                    this.lbRecipients.Items.Remove(item);
                }
            }
        }

        private void butReset_Click(object sender, EventArgs e)
        {
            this.PopulateControls();
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            this.UpdateSettings();
        }

        private void cbEnableEmails_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableControls(this.cbEnableEmails.Checked);
        }

        /// <summary>
        /// cbEnableEmails sits in groupBox5, which is never disabled here, so the user can always
        /// switch the panel back on.
        /// </summary>
        private void EnableControls(bool enable)
        {
            this.cbSearchCompleteAlerts.Enabled = enable;
            this.cbWatchedAuctionAlerts.Enabled = enable;
            this.groupBox1.Enabled = enable;
            this.groupBox2.Enabled = enable;
            this.groupBox3.Enabled = enable;
            this.groupBox4.Enabled = enable;
        }

        /// <summary>
        /// The seconds are always 0. A stored RepeatDuration of 90 is shown as 0/0/1 and reads back
        /// as 60, so the next save counts as a change and raises the event.
        /// </summary>
        private TimeSpan GetDDLTime()
        {
            return new TimeSpan(this.ddlDays.SelectedIndex, this.ddlHours.SelectedIndex, this.ddlMinutes.SelectedIndex, 0);
        }

        private void PopulateControls()
        {
            this.ApplyTimeSpanToDDLs(new TimeSpan(0, 0, 0, Settings.Default.RepeatDuration));
            this.cbSearchCompleteAlerts.Checked = Settings.Default.SearchCompleteAlerts;
            this.cbWatchedAuctionAlerts.Checked = Settings.Default.WatchedAuctionAlerts;
            this.cbEnableEmails.Checked = Settings.Default.EnableEmailNotifications;
            this.PopulateRecipientsListBox();
        }

        private void PopulateDDLs()
        {
            this.ddlDays.Items.Clear();
            this.ddlHours.Items.Clear();
            this.ddlMinutes.Items.Clear();
            // Items are the integers from 0 upward, so each index equals its value.
            for (int i = 0; i < 60; i++)
            {
                this.ddlMinutes.Items.Add(i);
            }
            for (int j = 0; j < 24; j++)
            {
                this.ddlHours.Items.Add(j);
            }
            for (int k = 0; k < 8; k++)
            {
                this.ddlDays.Items.Add(k);
            }
        }

        /// <summary>
        /// Replaces the list box contents with the saved list, which discards any unsaved adds or
        /// removals.
        /// </summary>
        private void PopulateRecipientsListBox()
        {
            this.lbRecipients.Items.Clear();
            foreach (string str in Settings.Default.Recipients)
            {
                this.lbRecipients.Items.Add(str);
            }
        }

        private void RepeatDurationDDL_SelectedIndexChanged(object sender, EventArgs e)
        {
            TimeSpan span = this.GetDDLTime();
            // With a minimum of 300 and a pick of 0/0/2 (120 seconds), the combos are reset to
            // 0/0/5. The span passed to Transform is then the clamped one.
            if (span.TotalSeconds < Settings.Default.MinRepeatDuration)
            {
                // The three-argument constructor takes hours, minutes and seconds, so this is the
                // same minimum in seconds as in ApplyTimeSpanToDDLs.
                span = new TimeSpan(0, 0, Settings.Default.MinRepeatDuration);
                this.ApplyTimeSpanToDDLs(span);
            }
            this.txtRepeatDuration.Text = Transform.TimeSpanToString(span);
        }

        internal void UpdateSettings()
        {
            Settings.Default.SearchCompleteAlerts = this.cbSearchCompleteAlerts.Checked;
            Settings.Default.WatchedAuctionAlerts = this.cbWatchedAuctionAlerts.Checked;
            // The event fires only on a real change. It is raised after RepeatDuration is updated
            // in memory but before Save() persists anything.
            if (Settings.Default.RepeatDuration != (int)this.GetDDLTime().TotalSeconds)
            {
                Settings.Default.RepeatDuration = (int)this.GetDDLTime().TotalSeconds;
                if (this.EmailRepeatDurationChanged != null)
                {
                    this.EmailRepeatDurationChanged(this, new EventArgs());
                }
            }
            Settings.Default.EnableEmailNotifications = this.cbEnableEmails.Checked;
            // The saved recipients are replaced as a whole, in list box order.
            Settings.Default.Recipients.Clear();
            foreach (string str in this.lbRecipients.Items)
            {
                Settings.Default.Recipients.Add(str);
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// Any exception while reading or formatting a value shows "Never" in place of that value.
        /// </summary>
        internal void UpdateStateControls()
        {
            try
            {
                this.txtLastSent.Text = Transform.DateToString(Settings.Default.LastSent);
            }
            catch (Exception)
            {
                this.txtLastSent.Text = "Never";
            }
            try
            {
                DateTime lastChecked = Settings.Default.LastChecked;
                this.txtLastChecked.Text = Transform.DateToString(lastChecked);
                // The next check is the last check plus RepeatDuration seconds; for example, 10:00
                // plus 3600 gives 11:00.
                this.txtNextCheck.Text = Transform.DateToString(lastChecked.AddSeconds(Settings.Default.RepeatDuration));
            }
            catch (Exception)
            {
                // Only txtLastChecked is reset on failure, so txtNextCheck keeps whatever text it
                // showed before.
                this.txtLastChecked.Text = "Never";
            }
            this.lbPendingAlerts.Items.Clear();
            // If PendingAlerts is null, the list is simply left empty.
            if (this.PendingAlerts != null)
            {
                foreach (Alert alert in this.PendingAlerts)
                {
                    this.lbPendingAlerts.Items.Add(alert.Message);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Five group boxes sit inside a scrolling flow panel, and the Save and Reset buttons are
        /// anchored top-right above it. The combo boxes, checkboxes and Add, Remove, Save and Reset
        /// buttons are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EmailControlView));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.butSave = new Button();
            this.butReset = new Button();
            this.groupBox5 = new GroupBox();
            this.cbEnableEmails = new CheckBox();
            this.cbSearchCompleteAlerts = new CheckBox();
            this.cbWatchedAuctionAlerts = new CheckBox();
            this.label17 = new Label();
            this.groupBox1 = new GroupBox();
            this.butRemoveEmail = new Button();
            this.lbRecipients = new ListBox();
            this.butAddEmail = new Button();
            this.txtNewEmail = new TextBox();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.ddlMinutes = new ComboBox();
            this.txtRepeatDuration = new TextBox();
            this.label13 = new Label();
            this.label16 = new Label();
            this.label15 = new Label();
            this.ddlHours = new ComboBox();
            this.label14 = new Label();
            this.ddlDays = new ComboBox();
            this.label2 = new Label();
            this.groupBox3 = new GroupBox();
            this.butClearPendingAlerts = new Button();
            this.butSendNow = new Button();
            this.lbPendingAlerts = new ListBox();
            this.label7 = new Label();
            this.groupBox4 = new GroupBox();
            this.txtLastChecked = new TextBox();
            this.label6 = new Label();
            this.txtNextCheck = new TextBox();
            this.label5 = new Label();
            this.txtLastSent = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.titleControl1 = new TitleControl();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.AutoScrollMinSize = new Size(660, 443);
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.groupBox5);
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            this.flowLayoutPanel1.Controls.Add(this.groupBox2);
            this.flowLayoutPanel1.Controls.Add(this.groupBox3);
            this.flowLayoutPanel1.Controls.Add(this.groupBox4);
            this.flowLayoutPanel1.Location = new Point(0, 62);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(664, 448);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // butSave
            // 
            this.butSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.butSave.Location = new Point(571, 32);
            this.butSave.Name = "butSave";
            this.butSave.Size = new Size(75, 23);
            this.butSave.TabIndex = 2;
            this.butSave.Text = "Save";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new EventHandler(this.butSave_Click);
            // 
            // butReset
            // 
            this.butReset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.butReset.Location = new Point(490, 32);
            this.butReset.Name = "butReset";
            this.butReset.Size = new Size(75, 23);
            this.butReset.TabIndex = 3;
            this.butReset.Text = "Reset";
            this.butReset.UseVisualStyleBackColor = true;
            this.butReset.Click += new EventHandler(this.butReset_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.BackgroundImage = (Image)resources.GetObject("groupBox5.BackgroundImage");
            this.groupBox5.Controls.Add(this.cbEnableEmails);
            this.groupBox5.Controls.Add(this.cbSearchCompleteAlerts);
            this.groupBox5.Controls.Add(this.cbWatchedAuctionAlerts);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Location = new Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(321, 141);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Alert Type Picker";
            // 
            // cbEnableEmails
            // 
            this.cbEnableEmails.AutoSize = true;
            this.cbEnableEmails.BackColor = Color.Transparent;
            this.cbEnableEmails.Location = new Point(81, 58);
            this.cbEnableEmails.Name = "cbEnableEmails";
            this.cbEnableEmails.Size = new Size(148, 17);
            this.cbEnableEmails.TabIndex = 3;
            this.cbEnableEmails.Text = "Enable Email Notifications";
            this.cbEnableEmails.UseVisualStyleBackColor = false;
            this.cbEnableEmails.CheckedChanged += new EventHandler(this.cbEnableEmails_CheckedChanged);
            // 
            // cbSearchCompleteAlerts
            // 
            this.cbSearchCompleteAlerts.AutoSize = true;
            this.cbSearchCompleteAlerts.BackColor = Color.Transparent;
            this.cbSearchCompleteAlerts.Location = new Point(81, 104);
            this.cbSearchCompleteAlerts.Name = "cbSearchCompleteAlerts";
            this.cbSearchCompleteAlerts.Size = new Size(136, 17);
            this.cbSearchCompleteAlerts.TabIndex = 2;
            this.cbSearchCompleteAlerts.Text = "Search Complete Alerts";
            this.cbSearchCompleteAlerts.UseVisualStyleBackColor = false;
            // 
            // cbWatchedAuctionAlerts
            // 
            this.cbWatchedAuctionAlerts.AutoSize = true;
            this.cbWatchedAuctionAlerts.BackColor = Color.Transparent;
            this.cbWatchedAuctionAlerts.Location = new Point(81, 81);
            this.cbWatchedAuctionAlerts.Name = "cbWatchedAuctionAlerts";
            this.cbWatchedAuctionAlerts.Size = new Size(138, 17);
            this.cbWatchedAuctionAlerts.TabIndex = 1;
            this.cbWatchedAuctionAlerts.Text = "Watched Auction Alerts";
            this.cbWatchedAuctionAlerts.UseVisualStyleBackColor = false;
            // 
            // label17
            // 
            this.label17.BackColor = Color.Transparent;
            this.label17.Location = new Point(6, 16);
            this.label17.Name = "label17";
            this.label17.Size = new Size(309, 31);
            this.label17.TabIndex = 0;
            this.label17.Text = "Select the types of alert messages you wish to be emailed about";
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = (Image)resources.GetObject("groupBox1.BackgroundImage");
            this.groupBox1.Controls.Add(this.butRemoveEmail);
            this.groupBox1.Controls.Add(this.lbRecipients);
            this.groupBox1.Controls.Add(this.butAddEmail);
            this.groupBox1.Controls.Add(this.txtNewEmail);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(330, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(321, 141);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Email Recipient List";
            // 
            // butRemoveEmail
            // 
            this.butRemoveEmail.BackColor = SystemColors.Control;
            this.butRemoveEmail.Location = new Point(240, 81);
            this.butRemoveEmail.Name = "butRemoveEmail";
            this.butRemoveEmail.Size = new Size(75, 23);
            this.butRemoveEmail.TabIndex = 4;
            this.butRemoveEmail.Text = "Remove";
            this.butRemoveEmail.UseVisualStyleBackColor = false;
            this.butRemoveEmail.Click += new EventHandler(this.butRemoveEmail_Click);
            // 
            // lbRecipients
            // 
            this.lbRecipients.FormattingEnabled = true;
            this.lbRecipients.Location = new Point(9, 81);
            this.lbRecipients.Name = "lbRecipients";
            this.lbRecipients.Size = new Size(225, 56);
            this.lbRecipients.TabIndex = 3;
            // 
            // butAddEmail
            // 
            this.butAddEmail.BackColor = SystemColors.Control;
            this.butAddEmail.Location = new Point(240, 52);
            this.butAddEmail.Name = "butAddEmail";
            this.butAddEmail.Size = new Size(75, 23);
            this.butAddEmail.TabIndex = 2;
            this.butAddEmail.Text = "Add";
            this.butAddEmail.UseVisualStyleBackColor = false;
            this.butAddEmail.Click += new EventHandler(this.butAddEmail_Click);
            // 
            // txtNewEmail
            // 
            this.txtNewEmail.Location = new Point(9, 52);
            this.txtNewEmail.Name = "txtNewEmail";
            this.txtNewEmail.Size = new Size(225, 20);
            this.txtNewEmail.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(309, 33);
            this.label1.TabIndex = 0;
            this.label1.Text = "Add and remove the recipient email addresses here:";
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImage = (Image)resources.GetObject("groupBox2.BackgroundImage");
            this.groupBox2.Controls.Add(this.ddlMinutes);
            this.groupBox2.Controls.Add(this.txtRepeatDuration);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.ddlHours);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.ddlDays);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new Point(3, 150);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(321, 141);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Email Dispatch Scheduler";
            // 
            // ddlMinutes
            // 
            this.ddlMinutes.FormattingEnabled = true;
            this.ddlMinutes.Location = new Point(252, 82);
            this.ddlMinutes.Name = "ddlMinutes";
            this.ddlMinutes.Size = new Size(51, 21);
            this.ddlMinutes.TabIndex = 48;
            this.ddlMinutes.SelectedIndexChanged += new EventHandler(this.RepeatDurationDDL_SelectedIndexChanged);
            // 
            // txtRepeatDuration
            // 
            this.txtRepeatDuration.Location = new Point(153, 50);
            this.txtRepeatDuration.Name = "txtRepeatDuration";
            this.txtRepeatDuration.ReadOnly = true;
            this.txtRepeatDuration.Size = new Size(99, 20);
            this.txtRepeatDuration.TabIndex = 53;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = Color.Transparent;
            this.label13.Location = new Point(57, 52);
            this.label13.Name = "label13";
            this.label13.Size = new Size(94, 13);
            this.label13.TabIndex = 52;
            this.label13.Text = "Check Frequency:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = Color.Transparent;
            this.label16.Location = new Point(202, 85);
            this.label16.Name = "label16";
            this.label16.Size = new Size(44, 13);
            this.label16.TabIndex = 51;
            this.label16.Text = "Minutes";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = Color.Transparent;
            this.label15.Location = new Point(104, 85);
            this.label15.Name = "label15";
            this.label15.Size = new Size(35, 13);
            this.label15.TabIndex = 50;
            this.label15.Text = "Hours";
            // 
            // ddlHours
            // 
            this.ddlHours.FormattingEnabled = true;
            this.ddlHours.Location = new Point(145, 82);
            this.ddlHours.Name = "ddlHours";
            this.ddlHours.Size = new Size(51, 21);
            this.ddlHours.TabIndex = 47;
            this.ddlHours.SelectedIndexChanged += new EventHandler(this.RepeatDurationDDL_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = Color.Transparent;
            this.label14.Location = new Point(6, 85);
            this.label14.Name = "label14";
            this.label14.Size = new Size(31, 13);
            this.label14.TabIndex = 49;
            this.label14.Text = "Days";
            // 
            // ddlDays
            // 
            this.ddlDays.FormattingEnabled = true;
            this.ddlDays.Location = new Point(47, 82);
            this.ddlDays.Name = "ddlDays";
            this.ddlDays.Size = new Size(51, 21);
            this.ddlDays.TabIndex = 46;
            this.ddlDays.SelectedIndexChanged += new EventHandler(this.RepeatDurationDDL_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(309, 31);
            this.label2.TabIndex = 0;
            this.label2.Text = "Set the email sending frequencey here:";
            // 
            // groupBox3
            // 
            this.groupBox3.BackgroundImage = (Image)resources.GetObject("groupBox3.BackgroundImage");
            this.groupBox3.Controls.Add(this.butClearPendingAlerts);
            this.groupBox3.Controls.Add(this.butSendNow);
            this.groupBox3.Controls.Add(this.lbPendingAlerts);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new Point(330, 150);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(321, 141);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Queued Alerts";
            // 
            // butClearPendingAlerts
            // 
            this.butClearPendingAlerts.BackColor = SystemColors.Control;
            this.butClearPendingAlerts.Location = new Point(240, 79);
            this.butClearPendingAlerts.Name = "butClearPendingAlerts";
            this.butClearPendingAlerts.Size = new Size(75, 23);
            this.butClearPendingAlerts.TabIndex = 6;
            this.butClearPendingAlerts.Text = "Clear List";
            this.butClearPendingAlerts.UseVisualStyleBackColor = false;
            // 
            // butSendNow
            // 
            this.butSendNow.BackColor = SystemColors.Control;
            this.butSendNow.Location = new Point(240, 50);
            this.butSendNow.Name = "butSendNow";
            this.butSendNow.Size = new Size(75, 23);
            this.butSendNow.TabIndex = 5;
            this.butSendNow.Text = "Send Now";
            this.butSendNow.UseVisualStyleBackColor = false;
            // 
            // lbPendingAlerts
            // 
            this.lbPendingAlerts.FormattingEnabled = true;
            this.lbPendingAlerts.HorizontalScrollbar = true;
            this.lbPendingAlerts.Location = new Point(9, 50);
            this.lbPendingAlerts.Name = "lbPendingAlerts";
            this.lbPendingAlerts.Size = new Size(225, 82);
            this.lbPendingAlerts.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(6, 16);
            this.label7.Name = "label7";
            this.label7.Size = new Size(309, 31);
            this.label7.TabIndex = 0;
            this.label7.Text = "This section lists all the alert messages that are pending dispatch by email";
            // 
            // groupBox4
            // 
            this.groupBox4.BackgroundImage = (Image)resources.GetObject("groupBox4.BackgroundImage");
            this.groupBox4.Controls.Add(this.txtLastChecked);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.txtNextCheck);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.txtLastSent);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Location = new Point(3, 297);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(321, 141);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Email Notification Status";
            // 
            // txtLastChecked
            // 
            this.txtLastChecked.Location = new Point(137, 50);
            this.txtLastChecked.Name = "txtLastChecked";
            this.txtLastChecked.ReadOnly = true;
            this.txtLastChecked.Size = new Size(115, 20);
            this.txtLastChecked.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(64, 53);
            this.label6.Name = "label6";
            this.label6.Size = new Size(72, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Last checked";
            // 
            // txtNextCheck
            // 
            this.txtNextCheck.Location = new Point(138, 102);
            this.txtNextCheck.Name = "txtNextCheck";
            this.txtNextCheck.ReadOnly = true;
            this.txtNextCheck.Size = new Size(114, 20);
            this.txtNextCheck.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(65, 105);
            this.label5.Name = "label5";
            this.label5.Size = new Size(62, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Next check";
            // 
            // txtLastSent
            // 
            this.txtLastSent.Location = new Point(138, 76);
            this.txtLastSent.Name = "txtLastSent";
            this.txtLastSent.ReadOnly = true;
            this.txtLastSent.Size = new Size(115, 20);
            this.txtLastSent.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(65, 79);
            this.label4.Name = "label4";
            this.label4.Size = new Size(50, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Last sent";
            // 
            // label3
            // 
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new Size(309, 31);
            this.label3.TabIndex = 0;
            this.label3.Text = "The status of the email notifciations is shown below:";
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = DockStyle.Top;
            this.titleControl1.Image = PELNERIX.EmailModule.Properties.Resources.Email16x16;
            this.titleControl1.Location = new Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = SystemColors.ControlLight;
            this.titleControl1.Size = new Size(664, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "Email Notifications Control Panel";
            // 
            // EmailControlView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.butReset);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.titleControl1);
            this.Name = "EmailControlView";
            this.Size = new Size(664, 510);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }

        // Properties
        public List<Alert> PendingAlerts
        {
            // UpdateStateControls is the only shown reader, so assign this property before calling
            // it.
            get
            {
                return this._pendingAlerts;
            }
            set
            {
                this._pendingAlerts = value;
            }
        }

        // Events
        [EventPublication("topic://PELNERIX/EmailRepeatDurationChanged")]
        public event EventHandler EmailRepeatDurationChanged;

        // Fields
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private IContainer components;
        private Button butRemoveEmail;
        private ListBox lbRecipients;
        private Button butAddEmail;
        private TextBox txtNewEmail;
        private Label label1;
        private ComboBox ddlMinutes;
        private TextBox txtRepeatDuration;
        private Label label13;
        private Label label16;
        private Label label15;
        private ComboBox ddlHours;
        private Label label14;
        private ComboBox ddlDays;
        private Label label2;
        private ListBox lbPendingAlerts;
        private Label label7;
        private TextBox txtLastSent;
        private Label label4;
        private Label label3;
        private TextBox txtLastChecked;
        private Label label6;
        private TextBox txtNextCheck;
        private Label label5;
        private TitleControl titleControl1;
        private Label label17;
        private CheckBox cbSearchCompleteAlerts;
        private CheckBox cbWatchedAuctionAlerts;
        private Button butSave;
        private Button butReset;
        /// <summary>
        /// butSendNow and butClearPendingAlerts get no Click handler in this class. Being internal,
        /// they can be wired from elsewhere in the assembly.
        /// </summary>
        internal Button butSendNow;
        private CheckBox cbEnableEmails;
        internal Button butClearPendingAlerts;
    }
}
