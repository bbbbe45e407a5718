namespace PELNERIX.SearchModule.Views
{
    partial class SearchDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDetails));
            this.label1 = new System.Windows.Forms.Label();
            this.txtSearchTerm = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ddlSite = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCategory = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLastRan = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtResults = new System.Windows.Forms.TextBox();
            this.butChangeCategory = new System.Windows.Forms.Button();
            this.butSearchNow = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPriceFrom = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPriceTo = new System.Windows.Forms.TextBox();
            this.cbPayPal = new System.Windows.Forms.CheckBox();
            this.cbSearchDescription = new System.Windows.Forms.CheckBox();
            this.ddlSortOrder = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.butShowSearchTermBuilder = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pbFlag = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtNextRun = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.butDelete = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ddlMinutes = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.ddlHours = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ddlDays = new System.Windows.Forms.ComboBox();
            this.txtRepeatDuration = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbIsScheduled = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.ddlCountryFilter = new System.Windows.Forms.ComboBox();
            this.cbLocationFilter = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtStore = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.butClearAllExcludedAuctions = new System.Windows.Forms.Button();
            this.butRemoveExcludedAuction = new System.Windows.Forms.Button();
            this.lbExcludedAuctions = new System.Windows.Forms.ListBox();
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.butRemoveExcludedSeller = new System.Windows.Forms.Button();
            this.lbExcludedSellers = new System.Windows.Forms.ListBox();
            this.butAddExcludedSeller = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.txtAddExcludeSeller = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.butRemoveIncludedSellers = new System.Windows.Forms.Button();
            this.lbIncludedSellers = new System.Windows.Forms.ListBox();
            this.butAddIncludeSeller = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.txtAddIncludeSeller = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbAlertOnlyWithResults = new System.Windows.Forms.CheckBox();
            this.cbAlertOnSearchComplete = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.butClearResults = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFlag)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(310, 45);
            this.label1.TabIndex = 4;
            this.label1.Text = "Enter the search expression here. Complex search expressions can be created by clicking the adjacent button.";
            // 
            // txtSearchTerm
            // 
            this.txtSearchTerm.Location = new System.Drawing.Point(15, 64);
            this.txtSearchTerm.Name = "txtSearchTerm";
            this.txtSearchTerm.Size = new System.Drawing.Size(272, 20);
            this.txtSearchTerm.TabIndex = 0;
            this.txtSearchTerm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearchTerm_KeyUp);
            this.txtSearchTerm.TextChanged += new System.EventHandler(this.txtSearchTerm_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "eBay Site";
            // 
            // ddlSite
            // 
            this.ddlSite.FormattingEnabled = true;
            this.ddlSite.Location = new System.Drawing.Point(87, 40);
            this.ddlSite.Name = "ddlSite";
            this.ddlSite.Size = new System.Drawing.Size(198, 21);
            this.ddlSite.TabIndex = 0;
            this.ddlSite.SelectedIndexChanged += new System.EventHandler(this.ddlSite_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(12, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Category";
            // 
            // txtCategory
            // 
            this.txtCategory.Location = new System.Drawing.Point(87, 67);
            this.txtCategory.Name = "txtCategory";
            this.txtCategory.ReadOnly = true;
            this.txtCategory.Size = new System.Drawing.Size(200, 20);
            this.txtCategory.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(12, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Last Ran";
            // 
            // txtLastRan
            // 
            this.txtLastRan.Location = new System.Drawing.Point(87, 40);
            this.txtLastRan.Name = "txtLastRan";
            this.txtLastRan.ReadOnly = true;
            this.txtLastRan.Size = new System.Drawing.Size(106, 20);
            this.txtLastRan.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(199, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Matches";
            // 
            // txtResults
            // 
            this.txtResults.Location = new System.Drawing.Point(253, 40);
            this.txtResults.Name = "txtResults";
            this.txtResults.ReadOnly = true;
            this.txtResults.Size = new System.Drawing.Size(69, 20);
            this.txtResults.TabIndex = 1;
            // 
            // butChangeCategory
            // 
            this.butChangeCategory.BackColor = System.Drawing.SystemColors.Control;
            this.butChangeCategory.Location = new System.Drawing.Point(295, 66);
            this.butChangeCategory.Name = "butChangeCategory";
            this.butChangeCategory.Size = new System.Drawing.Size(27, 23);
            this.butChangeCategory.TabIndex = 1;
            this.butChangeCategory.Text = "...";
            this.butChangeCategory.UseVisualStyleBackColor = false;
            this.butChangeCategory.Click += new System.EventHandler(this.butChangeCategory_Click);
            // 
            // butSearchNow
            // 
            this.butSearchNow.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butSearchNow.Location = new System.Drawing.Point(396, 6);
            this.butSearchNow.Name = "butSearchNow";
            this.butSearchNow.Size = new System.Drawing.Size(93, 23);
            this.butSearchNow.TabIndex = 2;
            this.butSearchNow.Text = "Search Now";
            this.butSearchNow.UseVisualStyleBackColor = true;
            this.butSearchNow.Click += new System.EventHandler(this.butSearchNow_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(195, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "to";
            // 
            // txtPriceFrom
            // 
            this.txtPriceFrom.Location = new System.Drawing.Point(87, 23);
            this.txtPriceFrom.Name = "txtPriceFrom";
            this.txtPriceFrom.Size = new System.Drawing.Size(99, 20);
            this.txtPriceFrom.TabIndex = 0;
            this.txtPriceFrom.Leave += new System.EventHandler(this.txtPriceFrom_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(12, 26);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Price from";
            // 
            // txtPriceTo
            // 
            this.txtPriceTo.Location = new System.Drawing.Point(223, 23);
            this.txtPriceTo.Name = "txtPriceTo";
            this.txtPriceTo.Size = new System.Drawing.Size(99, 20);
            this.txtPriceTo.TabIndex = 1;
            this.txtPriceTo.Leave += new System.EventHandler(this.txtPriceTo_Leave);
            // 
            // cbPayPal
            // 
            this.cbPayPal.AutoSize = true;
            this.cbPayPal.BackColor = System.Drawing.Color.Transparent;
            this.cbPayPal.Location = new System.Drawing.Point(52, 76);
            this.cbPayPal.Name = "cbPayPal";
            this.cbPayPal.Size = new System.Drawing.Size(101, 17);
            this.cbPayPal.TabIndex = 3;
            this.cbPayPal.Text = "Accepts PayPal";
            this.cbPayPal.UseVisualStyleBackColor = false;
            this.cbPayPal.CheckedChanged += new System.EventHandler(this.cbPayPal_CheckedChanged);
            // 
            // cbSearchDescription
            // 
            this.cbSearchDescription.AutoSize = true;
            this.cbSearchDescription.BackColor = System.Drawing.Color.Transparent;
            this.cbSearchDescription.Location = new System.Drawing.Point(162, 76);
            this.cbSearchDescription.Name = "cbSearchDescription";
            this.cbSearchDescription.Size = new System.Drawing.Size(125, 17);
            this.cbSearchDescription.TabIndex = 4;
            this.cbSearchDescription.Text = "Search in description";
            this.cbSearchDescription.UseVisualStyleBackColor = false;
            this.cbSearchDescription.CheckedChanged += new System.EventHandler(this.cbSearchDescription_CheckedChanged);
            // 
            // ddlSortOrder
            // 
            this.ddlSortOrder.FormattingEnabled = true;
            this.ddlSortOrder.Location = new System.Drawing.Point(86, 49);
            this.ddlSortOrder.Name = "ddlSortOrder";
            this.ddlSortOrder.Size = new System.Drawing.Size(236, 21);
            this.ddlSortOrder.TabIndex = 2;
            this.ddlSortOrder.SelectedIndexChanged += new System.EventHandler(this.ddlSortOrder_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(11, 52);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Sort Order";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox2.BackgroundImage")));
            this.groupBox2.Controls.Add(this.butShowSearchTermBuilder);
            this.groupBox2.Controls.Add(this.txtSearchTerm);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(335, 129);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Search Term";
            // 
            // butShowSearchTermBuilder
            // 
            this.butShowSearchTermBuilder.BackColor = System.Drawing.SystemColors.Control;
            this.butShowSearchTermBuilder.Location = new System.Drawing.Point(295, 62);
            this.butShowSearchTermBuilder.Name = "butShowSearchTermBuilder";
            this.butShowSearchTermBuilder.Size = new System.Drawing.Size(27, 23);
            this.butShowSearchTermBuilder.TabIndex = 5;
            this.butShowSearchTermBuilder.Text = "...";
            this.butShowSearchTermBuilder.UseVisualStyleBackColor = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox3.BackgroundImage")));
            this.groupBox3.Controls.Add(this.pbFlag);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.ddlSite);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.txtCategory);
            this.groupBox3.Controls.Add(this.butChangeCategory);
            this.groupBox3.Location = new System.Drawing.Point(344, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(335, 129);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Search Web Site and Category Selection";
            // 
            // pbFlag
            // 
            this.pbFlag.Location = new System.Drawing.Point(300, 46);
            this.pbFlag.Name = "pbFlag";
            this.pbFlag.Size = new System.Drawing.Size(16, 11);
            this.pbFlag.TabIndex = 28;
            this.pbFlag.TabStop = false;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(12, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(251, 21);
            this.label10.TabIndex = 27;
            this.label10.Text = "Select your addtional searching options.";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox4.BackgroundImage")));
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.txtNextRun);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.txtLastRan);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.txtResults);
            this.groupBox4.Location = new System.Drawing.Point(344, 543);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(335, 129);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Search Status Information";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(12, 69);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(52, 13);
            this.label17.TabIndex = 30;
            this.label17.Text = "Next Run";
            // 
            // txtNextRun
            // 
            this.txtNextRun.Location = new System.Drawing.Point(87, 66);
            this.txtNextRun.Name = "txtNextRun";
            this.txtNextRun.ReadOnly = true;
            this.txtNextRun.Size = new System.Drawing.Size(106, 20);
            this.txtNextRun.TabIndex = 29;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(12, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(317, 21);
            this.label11.TabIndex = 28;
            this.label11.Text = "This sections contains current status information.";
            // 
            // butDelete
            // 
            this.butDelete.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butDelete.Location = new System.Drawing.Point(198, 6);
            this.butDelete.Name = "butDelete";
            this.butDelete.Size = new System.Drawing.Size(93, 23);
            this.butDelete.TabIndex = 0;
            this.butDelete.Text = "Delete Search";
            this.butDelete.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.AutoScrollMinSize = new System.Drawing.Size(696, 463);
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.groupBox2);
            this.flowLayoutPanel1.Controls.Add(this.groupBox3);
            this.flowLayoutPanel1.Controls.Add(this.groupBox5);
            this.flowLayoutPanel1.Controls.Add(this.groupBox6);
            this.flowLayoutPanel1.Controls.Add(this.groupBox7);
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            this.flowLayoutPanel1.Controls.Add(this.groupBox11);
            this.flowLayoutPanel1.Controls.Add(this.groupBox9);
            this.flowLayoutPanel1.Controls.Add(this.groupBox10);
            this.flowLayoutPanel1.Controls.Add(this.groupBox4);
            this.flowLayoutPanel1.Controls.Add(this.groupBox8);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 32);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(696, 411);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox5.BackgroundImage")));
            this.groupBox5.Controls.Add(this.txtPriceFrom);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.cbSearchDescription);
            this.groupBox5.Controls.Add(this.txtPriceTo);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.cbPayPal);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.ddlSortOrder);
            this.groupBox5.Location = new System.Drawing.Point(3, 138);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(335, 129);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Addtional Search Parameters";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox6.BackgroundImage")));
            this.groupBox6.Controls.Add(this.ddlMinutes);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.ddlHours);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.ddlDays);
            this.groupBox6.Controls.Add(this.txtRepeatDuration);
            this.groupBox6.Controls.Add(this.label13);
            this.groupBox6.Controls.Add(this.cbIsScheduled);
            this.groupBox6.Controls.Add(this.label12);
            this.groupBox6.Location = new System.Drawing.Point(344, 138);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(335, 129);
            this.groupBox6.TabIndex = 7;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Repeat Schedule";
            // 
            // ddlMinutes
            // 
            this.ddlMinutes.FormattingEnabled = true;
            this.ddlMinutes.Location = new System.Drawing.Point(261, 67);
            this.ddlMinutes.Name = "ddlMinutes";
            this.ddlMinutes.Size = new System.Drawing.Size(61, 21);
            this.ddlMinutes.TabIndex = 2;
            this.ddlMinutes.SelectedIndexChanged += new System.EventHandler(this.ddlRepeatDuration_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Location = new System.Drawing.Point(219, 70);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(44, 13);
            this.label16.TabIndex = 37;
            this.label16.Text = "Minutes";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(117, 70);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(35, 13);
            this.label15.TabIndex = 35;
            this.label15.Text = "Hours";
            // 
            // ddlHours
            // 
            this.ddlHours.FormattingEnabled = true;
            this.ddlHours.Location = new System.Drawing.Point(154, 67);
            this.ddlHours.Name = "ddlHours";
            this.ddlHours.Size = new System.Drawing.Size(61, 21);
            this.ddlHours.TabIndex = 1;
            this.ddlHours.SelectedIndexChanged += new System.EventHandler(this.ddlRepeatDuration_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(12, 70);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(31, 13);
            this.label14.TabIndex = 33;
            this.label14.Text = "Days";
            // 
            // ddlDays
            // 
            this.ddlDays.FormattingEnabled = true;
            this.ddlDays.Location = new System.Drawing.Point(52, 67);
            this.ddlDays.Name = "ddlDays";
            this.ddlDays.Size = new System.Drawing.Size(61, 21);
            this.ddlDays.TabIndex = 0;
            this.ddlDays.SelectedIndexChanged += new System.EventHandler(this.ddlRepeatDuration_SelectedIndexChanged);
            // 
            // txtRepeatDuration
            // 
            this.txtRepeatDuration.Location = new System.Drawing.Point(223, 38);
            this.txtRepeatDuration.Name = "txtRepeatDuration";
            this.txtRepeatDuration.ReadOnly = true;
            this.txtRepeatDuration.Size = new System.Drawing.Size(99, 20);
            this.txtRepeatDuration.TabIndex = 31;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(129, 40);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 13);
            this.label13.TabIndex = 30;
            this.label13.Text = "Repeat Duration:";
            // 
            // cbIsScheduled
            // 
            this.cbIsScheduled.AutoSize = true;
            this.cbIsScheduled.BackColor = System.Drawing.Color.Transparent;
            this.cbIsScheduled.Location = new System.Drawing.Point(15, 39);
            this.cbIsScheduled.Name = "cbIsScheduled";
            this.cbIsScheduled.Size = new System.Drawing.Size(110, 17);
            this.cbIsScheduled.TabIndex = 3;
            this.cbIsScheduled.Text = "Enable Scheduler";
            this.cbIsScheduled.UseVisualStyleBackColor = false;
            this.cbIsScheduled.CheckedChanged += new System.EventHandler(this.cbIsScheduled_CheckedChanged);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(12, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(310, 21);
            this.label12.TabIndex = 28;
            this.label12.Text = "Set the automated search repeat here.";
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox7.BackgroundImage")));
            this.groupBox7.Controls.Add(this.ddlCountryFilter);
            this.groupBox7.Controls.Add(this.cbLocationFilter);
            this.groupBox7.Controls.Add(this.label19);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Location = new System.Drawing.Point(3, 273);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(335, 129);
            this.groupBox7.TabIndex = 8;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Location Filter";
            // 
            // ddlCountryFilter
            // 
            this.ddlCountryFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlCountryFilter.FormattingEnabled = true;
            this.ddlCountryFilter.Location = new System.Drawing.Point(80, 70);
            this.ddlCountryFilter.Name = "ddlCountryFilter";
            this.ddlCountryFilter.Size = new System.Drawing.Size(236, 21);
            this.ddlCountryFilter.TabIndex = 1;
            this.ddlCountryFilter.SelectedIndexChanged += new System.EventHandler(this.ddlCountryFilter_SelectedIndexChanged);
            // 
            // cbLocationFilter
            // 
            this.cbLocationFilter.AutoSize = true;
            this.cbLocationFilter.BackColor = System.Drawing.Color.Transparent;
            this.cbLocationFilter.Location = new System.Drawing.Point(15, 47);
            this.cbLocationFilter.Name = "cbLocationFilter";
            this.cbLocationFilter.Size = new System.Drawing.Size(100, 17);
            this.cbLocationFilter.TabIndex = 0;
            this.cbLocationFilter.Text = "Filter by country";
            this.cbLocationFilter.UseVisualStyleBackColor = false;
            this.cbLocationFilter.CheckedChanged += new System.EventHandler(this.cbLocationFilter_CheckedChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(12, 73);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(68, 13);
            this.label19.TabIndex = 27;
            this.label19.Text = "Country Filter";
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(12, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(310, 29);
            this.label18.TabIndex = 4;
            this.label18.Text = "If you want to restrict the search results to only one country, select it from the below list.";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.txtStore);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(344, 273);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(335, 129);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "eBay Store Filter";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(12, 43);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(63, 13);
            this.label20.TabIndex = 30;
            this.label20.Text = "Store Name";
            // 
            // txtStore
            // 
            this.txtStore.Location = new System.Drawing.Point(87, 40);
            this.txtStore.Name = "txtStore";
            this.txtStore.Size = new System.Drawing.Size(235, 20);
            this.txtStore.TabIndex = 29;
            this.txtStore.TextChanged += new System.EventHandler(this.txtStore_TextChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(317, 21);
            this.label2.TabIndex = 28;
            this.label2.Text = "Enter the name of the eBay store you wish to search.";
            // 
            // groupBox11
            // 
            this.groupBox11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox11.BackgroundImage")));
            this.groupBox11.Controls.Add(this.butClearAllExcludedAuctions);
            this.groupBox11.Controls.Add(this.butRemoveExcludedAuction);
            this.groupBox11.Controls.Add(this.lbExcludedAuctions);
            this.groupBox11.Controls.Add(this.label27);
            this.groupBox11.Location = new System.Drawing.Point(3, 408);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(335, 129);
            this.groupBox11.TabIndex = 13;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Excluded Auctions";
            // 
            // butClearAllExcludedAuctions
            // 
            this.butClearAllExcludedAuctions.BackColor = System.Drawing.SystemColors.Control;
            this.butClearAllExcludedAuctions.Location = new System.Drawing.Point(255, 67);
            this.butClearAllExcludedAuctions.Name = "butClearAllExcludedAuctions";
            this.butClearAllExcludedAuctions.Size = new System.Drawing.Size(67, 23);
            this.butClearAllExcludedAuctions.TabIndex = 34;
            this.butClearAllExcludedAuctions.Text = "Clear All";
            this.butClearAllExcludedAuctions.UseVisualStyleBackColor = false;
            this.butClearAllExcludedAuctions.Click += new System.EventHandler(this.butClearAllExcludedAuctions_Click);
            // 
            // butRemoveExcludedAuction
            // 
            this.butRemoveExcludedAuction.BackColor = System.Drawing.SystemColors.Control;
            this.butRemoveExcludedAuction.Location = new System.Drawing.Point(255, 38);
            this.butRemoveExcludedAuction.Name = "butRemoveExcludedAuction";
            this.butRemoveExcludedAuction.Size = new System.Drawing.Size(67, 23);
            this.butRemoveExcludedAuction.TabIndex = 33;
            this.butRemoveExcludedAuction.Text = "Remove";
            this.butRemoveExcludedAuction.UseVisualStyleBackColor = false;
            this.butRemoveExcludedAuction.Click += new System.EventHandler(this.butRemoveExcludedAuction_Click);
            // 
            // lbExcludedAuctions
            // 
            this.lbExcludedAuctions.FormattingEnabled = true;
            this.lbExcludedAuctions.HorizontalScrollbar = true;
            this.lbExcludedAuctions.Location = new System.Drawing.Point(14, 40);
            this.lbExcludedAuctions.Name = "lbExcludedAuctions";
            this.lbExcludedAuctions.Size = new System.Drawing.Size(231, 82);
            this.lbExcludedAuctions.TabIndex = 32;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.Transparent;
            this.label27.Location = new System.Drawing.Point(12, 16);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(317, 21);
            this.label27.TabIndex = 28;
            this.label27.Text = "The listed auctions will be excluded from the search results";
            // 
            // groupBox9
            // 
            this.groupBox9.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox9.BackgroundImage")));
            this.groupBox9.Controls.Add(this.butRemoveExcludedSeller);
            this.groupBox9.Controls.Add(this.lbExcludedSellers);
            this.groupBox9.Controls.Add(this.butAddExcludedSeller);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.txtAddExcludeSeller);
            this.groupBox9.Controls.Add(this.label23);
            this.groupBox9.Location = new System.Drawing.Point(344, 408);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(335, 129);
            this.groupBox9.TabIndex = 11;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "eBay Seller Exclusion";
            // 
            // butRemoveExcludedSeller
            // 
            this.butRemoveExcludedSeller.BackColor = System.Drawing.SystemColors.Control;
            this.butRemoveExcludedSeller.Location = new System.Drawing.Point(255, 67);
            this.butRemoveExcludedSeller.Name = "butRemoveExcludedSeller";
            this.butRemoveExcludedSeller.Size = new System.Drawing.Size(67, 23);
            this.butRemoveExcludedSeller.TabIndex = 33;
            this.butRemoveExcludedSeller.Text = "Remove";
            this.butRemoveExcludedSeller.UseVisualStyleBackColor = false;
            this.butRemoveExcludedSeller.Click += new System.EventHandler(this.butRemoveExcludedSeller_Click);
            // 
            // lbExcludedSellers
            // 
            this.lbExcludedSellers.FormattingEnabled = true;
            this.lbExcludedSellers.Location = new System.Drawing.Point(18, 66);
            this.lbExcludedSellers.Name = "lbExcludedSellers";
            this.lbExcludedSellers.Size = new System.Drawing.Size(231, 56);
            this.lbExcludedSellers.TabIndex = 32;
            // 
            // butAddExcludedSeller
            // 
            this.butAddExcludedSeller.BackColor = System.Drawing.SystemColors.Control;
            this.butAddExcludedSeller.Location = new System.Drawing.Point(255, 38);
            this.butAddExcludedSeller.Name = "butAddExcludedSeller";
            this.butAddExcludedSeller.Size = new System.Drawing.Size(67, 23);
            this.butAddExcludedSeller.TabIndex = 31;
            this.butAddExcludedSeller.Text = "Add";
            this.butAddExcludedSeller.UseVisualStyleBackColor = false;
            this.butAddExcludedSeller.Click += new System.EventHandler(this.butAddExcludedSeller_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Location = new System.Drawing.Point(12, 43);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(64, 13);
            this.label22.TabIndex = 30;
            this.label22.Text = "Seller Name";
            // 
            // txtAddExcludeSeller
            // 
            this.txtAddExcludeSeller.Location = new System.Drawing.Point(87, 40);
            this.txtAddExcludeSeller.Name = "txtAddExcludeSeller";
            this.txtAddExcludeSeller.Size = new System.Drawing.Size(162, 20);
            this.txtAddExcludeSeller.TabIndex = 29;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Location = new System.Drawing.Point(12, 16);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(317, 21);
            this.label23.TabIndex = 28;
            this.label23.Text = "Exclude auctions by the listed sellers";
            // 
            // groupBox10
            // 
            this.groupBox10.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox10.BackgroundImage")));
            this.groupBox10.Controls.Add(this.butRemoveIncludedSellers);
            this.groupBox10.Controls.Add(this.lbIncludedSellers);
            this.groupBox10.Controls.Add(this.butAddIncludeSeller);
            this.groupBox10.Controls.Add(this.label24);
            this.groupBox10.Controls.Add(this.txtAddIncludeSeller);
            this.groupBox10.Controls.Add(this.label25);
            this.groupBox10.Location = new System.Drawing.Point(3, 543);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(335, 129);
            this.groupBox10.TabIndex = 12;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "eBay Seller Inclusion";
            // 
            // butRemoveIncludedSellers
            // 
            this.butRemoveIncludedSellers.BackColor = System.Drawing.SystemColors.Control;
            this.butRemoveIncludedSellers.Location = new System.Drawing.Point(255, 66);
            this.butRemoveIncludedSellers.Name = "butRemoveIncludedSellers";
            this.butRemoveIncludedSellers.Size = new System.Drawing.Size(67, 23);
            this.butRemoveIncludedSellers.TabIndex = 33;
            this.butRemoveIncludedSellers.Text = "Remove";
            this.butRemoveIncludedSellers.UseVisualStyleBackColor = false;
            this.butRemoveIncludedSellers.Click += new System.EventHandler(this.butRemoveIncludedSellers_Click);
            // 
            // lbIncludedSellers
            // 
            this.lbIncludedSellers.FormattingEnabled = true;
            this.lbIncludedSellers.Location = new System.Drawing.Point(18, 66);
            this.lbIncludedSellers.Name = "lbIncludedSellers";
            this.lbIncludedSellers.Size = new System.Drawing.Size(231, 56);
            this.lbIncludedSellers.TabIndex = 32;
            // 
            // butAddIncludeSeller
            // 
            this.butAddIncludeSeller.BackColor = System.Drawing.SystemColors.Control;
            this.butAddIncludeSeller.Location = new System.Drawing.Point(255, 38);
            this.butAddIncludeSeller.Name = "butAddIncludeSeller";
            this.butAddIncludeSeller.Size = new System.Drawing.Size(67, 23);
            this.butAddIncludeSeller.TabIndex = 31;
            this.butAddIncludeSeller.Text = "Add";
            this.butAddIncludeSeller.UseVisualStyleBackColor = false;
            this.butAddIncludeSeller.Click += new System.EventHandler(this.butAddIncludeSeller_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.Location = new System.Drawing.Point(12, 43);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(64, 13);
            this.label24.TabIndex = 30;
            this.label24.Text = "Seller Name";
            // 
            // txtAddIncludeSeller
            // 
            this.txtAddIncludeSeller.Location = new System.Drawing.Point(87, 40);
            this.txtAddIncludeSeller.Name = "txtAddIncludeSeller";
            this.txtAddIncludeSeller.Size = new System.Drawing.Size(162, 20);
            this.txtAddIncludeSeller.TabIndex = 29;
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Location = new System.Drawing.Point(12, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(317, 21);
            this.label25.TabIndex = 28;
            this.label25.Text = "Only match auctions by the listed sellers";
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox8.BackgroundImage")));
            this.groupBox8.Controls.Add(this.cbAlertOnlyWithResults);
            this.groupBox8.Controls.Add(this.cbAlertOnSearchComplete);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Location = new System.Drawing.Point(3, 678);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(335, 129);
            this.groupBox8.TabIndex = 9;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Search Alert Settings";
            // 
            // cbAlertOnlyWithResults
            // 
            this.cbAlertOnlyWithResults.AutoSize = true;
            this.cbAlertOnlyWithResults.BackColor = System.Drawing.Color.Transparent;
            this.cbAlertOnlyWithResults.Enabled = false;
            this.cbAlertOnlyWithResults.Location = new System.Drawing.Point(14, 66);
            this.cbAlertOnlyWithResults.Name = "cbAlertOnlyWithResults";
            this.cbAlertOnlyWithResults.Size = new System.Drawing.Size(219, 17);
            this.cbAlertOnlyWithResults.TabIndex = 30;
            this.cbAlertOnlyWithResults.Text = "Only alert me when auctions are returned";
            this.cbAlertOnlyWithResults.UseVisualStyleBackColor = false;
            this.cbAlertOnlyWithResults.CheckedChanged += new System.EventHandler(this.cbAlertOnlyWithResults_CheckedChanged);
            // 
            // cbAlertOnSearchComplete
            // 
            this.cbAlertOnSearchComplete.AutoSize = true;
            this.cbAlertOnSearchComplete.BackColor = System.Drawing.Color.Transparent;
            this.cbAlertOnSearchComplete.Location = new System.Drawing.Point(15, 40);
            this.cbAlertOnSearchComplete.Name = "cbAlertOnSearchComplete";
            this.cbAlertOnSearchComplete.Size = new System.Drawing.Size(179, 17);
            this.cbAlertOnSearchComplete.TabIndex = 29;
            this.cbAlertOnSearchComplete.Text = "Alert me when search completes";
            this.cbAlertOnSearchComplete.UseVisualStyleBackColor = false;
            this.cbAlertOnSearchComplete.CheckedChanged += new System.EventHandler(this.cbAlertOnSearchComplete_CheckedChanged);
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(12, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(317, 21);
            this.label21.TabIndex = 28;
            this.label21.Text = "Use this section to set the alerter settings for this search.";
            // 
            // butClearResults
            // 
            this.butClearResults.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butClearResults.Location = new System.Drawing.Point(297, 6);
            this.butClearResults.Name = "butClearResults";
            this.butClearResults.Size = new System.Drawing.Size(93, 23);
            this.butClearResults.TabIndex = 1;
            this.butClearResults.Text = "Clear Results";
            this.butClearResults.UseVisualStyleBackColor = true;
            // 
            // SearchDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butClearResults);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.butSearchNow);
            this.Name = "SearchDetails";
            this.Size = new System.Drawing.Size(699, 446);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFlag)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSearchTerm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ddlSite;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCategory;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLastRan;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtResults;
        private System.Windows.Forms.Button butChangeCategory;
        private System.Windows.Forms.Button butSearchNow;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPriceFrom;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPriceTo;
        private System.Windows.Forms.CheckBox cbPayPal;
        private System.Windows.Forms.CheckBox cbSearchDescription;
        private System.Windows.Forms.ComboBox ddlSortOrder;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        internal System.Windows.Forms.Button butDelete;
        internal System.Windows.Forms.Button butClearResults;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox ddlDays;
        private System.Windows.Forms.TextBox txtRepeatDuration;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox cbIsScheduled;
        private System.Windows.Forms.ComboBox ddlMinutes;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox ddlHours;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtNextRun;
        private System.Windows.Forms.PictureBox pbFlag;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox ddlCountryFilter;
        private System.Windows.Forms.CheckBox cbLocationFilter;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox cbAlertOnlyWithResults;
        private System.Windows.Forms.CheckBox cbAlertOnSearchComplete;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtStore;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button butRemoveExcludedSeller;
        private System.Windows.Forms.ListBox lbExcludedSellers;
        private System.Windows.Forms.Button butAddExcludedSeller;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtAddExcludeSeller;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button butRemoveIncludedSellers;
        private System.Windows.Forms.ListBox lbIncludedSellers;
        private System.Windows.Forms.Button butAddIncludeSeller;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtAddIncludeSeller;
        private System.Windows.Forms.Label label25;
        internal System.Windows.Forms.Button butShowSearchTermBuilder;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Button butClearAllExcludedAuctions;
        private System.Windows.Forms.Button butRemoveExcludedAuction;
        private System.Windows.Forms.ListBox lbExcludedAuctions;
        private System.Windows.Forms.Label label27;
    }
}
