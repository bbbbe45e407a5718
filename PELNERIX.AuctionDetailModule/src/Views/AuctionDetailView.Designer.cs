namespace PELNERIX.AuctionDetailModule.Views
{
    partial class AuctionDetailView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picAuction = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lvDetails = new System.Windows.Forms.ListView();
            this.clmDetail = new System.Windows.Forms.ColumnHeader();
            this.clmValue = new System.Windows.Forms.ColumnHeader();
            this.llbItemURL = new System.Windows.Forms.LinkLabel();
            this.butClose = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picAuction)).BeginInit();
            this.SuspendLayout();
            // 
            // picAuction
            // 
            this.picAuction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picAuction.Location = new System.Drawing.Point(8, 8);
            this.picAuction.Name = "picAuction";
            this.picAuction.Size = new System.Drawing.Size(200, 200);
            this.picAuction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAuction.TabIndex = 0;
            this.picAuction.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(216, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(400, 34);
            this.lblTitle.TabIndex = 1;
            // 
            // lvDetails
            // 
            this.lvDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmDetail,
            this.clmValue});
            this.lvDetails.FullRowSelect = true;
            this.lvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDetails.Location = new System.Drawing.Point(216, 46);
            this.lvDetails.Name = "lvDetails";
            this.lvDetails.Size = new System.Drawing.Size(400, 300);
            this.lvDetails.TabIndex = 2;
            this.lvDetails.View = System.Windows.Forms.View.Details;
            // 
            // clmDetail
            // 
            this.clmDetail.Text = "Detail";
            this.clmDetail.Width = 110;
            // 
            // clmValue
            // 
            this.clmValue.Text = "Value";
            this.clmValue.Width = 260;
            // 
            // llbItemURL
            // 
            this.llbItemURL.Location = new System.Drawing.Point(8, 216);
            this.llbItemURL.Name = "llbItemURL";
            this.llbItemURL.Size = new System.Drawing.Size(200, 18);
            this.llbItemURL.TabIndex = 3;
            this.llbItemURL.TabStop = true;
            this.llbItemURL.Text = "View this auction in the browser";
            this.llbItemURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbItemURL_LinkClicked);
            // 
            // butClose
            // 
            this.butClose.Location = new System.Drawing.Point(8, 240);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 4;
            this.butClose.Text = "Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // AuctionDetailView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.llbItemURL);
            this.Controls.Add(this.lvDetails);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picAuction);
            this.Name = "AuctionDetailView";
            this.Size = new System.Drawing.Size(624, 354);
            ((System.ComponentModel.ISupportInitialize)(this.picAuction)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox picAuction;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ListView lvDetails;
        private System.Windows.Forms.ColumnHeader clmDetail;
        private System.Windows.Forms.ColumnHeader clmValue;
        private System.Windows.Forms.LinkLabel llbItemURL;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.Timer timer1;
    }
}
