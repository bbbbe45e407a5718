namespace PELNERIX.WatchModule.Views
{
    partial class WatchNavigator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WatchNavigator));
            this.lbAddnew = new System.Windows.Forms.LinkLabel();
            this.lbDeleteWatch = new System.Windows.Forms.LinkLabel();
            this.lvWatches = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearWatchedItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshWatchItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.lbClearWatches = new System.Windows.Forms.LinkLabel();
            this.titleControl1 = new PELNERIX.CommonControls.Views.TitleControl();
            this.txtAuctionId = new System.Windows.Forms.TextBox();
            this.lbAddAuctionId = new System.Windows.Forms.LinkLabel();
            this.llbImportBySellerId = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbAddnew
            // 
            this.lbAddnew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAddnew.AutoEllipsis = true;
            this.lbAddnew.Image = global::PELNERIX.WatchModule.Properties.Resources.Add16x16;
            this.lbAddnew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbAddnew.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbAddnew.Location = new System.Drawing.Point(11, 66);
            this.lbAddnew.Name = "lbAddnew";
            this.lbAddnew.Size = new System.Drawing.Size(171, 19);
            this.lbAddnew.TabIndex = 1;
            this.lbAddnew.TabStop = true;
            this.lbAddnew.Text = "      Add new watch group";
            this.lbAddnew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lbAddnew, "Add a new watch group");
            this.lbAddnew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbAddnew_LinkClicked);
            // 
            // lbDeleteWatch
            // 
            this.lbDeleteWatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDeleteWatch.AutoEllipsis = true;
            this.lbDeleteWatch.Image = global::PELNERIX.WatchModule.Properties.Resources.Delete16x16;
            this.lbDeleteWatch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbDeleteWatch.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbDeleteWatch.Location = new System.Drawing.Point(11, 182);
            this.lbDeleteWatch.Name = "lbDeleteWatch";
            this.lbDeleteWatch.Size = new System.Drawing.Size(171, 19);
            this.lbDeleteWatch.TabIndex = 3;
            this.lbDeleteWatch.TabStop = true;
            this.lbDeleteWatch.Text = "      Deleted selected watch group";
            this.lbDeleteWatch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lbDeleteWatch, "Delete the selected watch group");
            this.lbDeleteWatch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbDeleteWatch_LinkClicked);
            // 
            // lvWatches
            // 
            this.lvWatches.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvWatches.ContextMenuStrip = this.contextMenuStrip1;
            this.lvWatches.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvWatches.HideSelection = false;
            this.lvWatches.LabelWrap = false;
            this.lvWatches.Location = new System.Drawing.Point(3, 204);
            this.lvWatches.MultiSelect = false;
            this.lvWatches.Name = "lvWatches";
            this.lvWatches.Size = new System.Drawing.Size(188, 139);
            this.lvWatches.SmallImageList = this.imageList1;
            this.lvWatches.TabIndex = 4;
            this.toolTip1.SetToolTip(this.lvWatches, "Select the watch group you wish to view");
            this.lvWatches.UseCompatibleStateImageBehavior = false;
            this.lvWatches.View = System.Windows.Forms.View.List;
            this.lvWatches.Click += new System.EventHandler(this.lvWatches_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearWatchedItemsToolStripMenuItem,
            this.refreshWatchItemsToolStripMenuItem,
            this.deleteWatchToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(177, 70);
            // 
            // clearWatchedItemsToolStripMenuItem
            // 
            this.clearWatchedItemsToolStripMenuItem.Image = global::PELNERIX.WatchModule.Properties.Resources.Erase16x16;
            this.clearWatchedItemsToolStripMenuItem.Name = "clearWatchedItemsToolStripMenuItem";
            this.clearWatchedItemsToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.clearWatchedItemsToolStripMenuItem.Text = "Clear Watched Items";
            this.clearWatchedItemsToolStripMenuItem.Click += new System.EventHandler(this.clearWatchedItemsToolStripMenuItem_Click);
            // 
            // refreshWatchItemsToolStripMenuItem
            // 
            this.refreshWatchItemsToolStripMenuItem.Image = global::PELNERIX.WatchModule.Properties.Resources.Eyes16x16;
            this.refreshWatchItemsToolStripMenuItem.Name = "refreshWatchItemsToolStripMenuItem";
            this.refreshWatchItemsToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.refreshWatchItemsToolStripMenuItem.Text = "Refresh Watch Items";
            this.refreshWatchItemsToolStripMenuItem.Click += new System.EventHandler(this.refreshWatchItemsToolStripMenuItem_Click);
            // 
            // deleteWatchToolStripMenuItem
            // 
            this.deleteWatchToolStripMenuItem.Image = global::PELNERIX.WatchModule.Properties.Resources.Delete16x16;
            this.deleteWatchToolStripMenuItem.Name = "deleteWatchToolStripMenuItem";
            this.deleteWatchToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.deleteWatchToolStripMenuItem.Text = "Delete Watch";
            this.deleteWatchToolStripMenuItem.Click += new System.EventHandler(this.deleteWatchToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Eyes16x16.bmp");
            // 
            // txtGroup
            // 
            this.txtGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGroup.Location = new System.Drawing.Point(31, 88);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.Size = new System.Drawing.Size(160, 20);
            this.txtGroup.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtGroup, "Insert a new watch group name");
            this.txtGroup.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtGroup_KeyUp);
            // 
            // lbClearWatches
            // 
            this.lbClearWatches.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbClearWatches.AutoEllipsis = true;
            this.lbClearWatches.Image = global::PELNERIX.WatchModule.Properties.Resources.Erase16x16;
            this.lbClearWatches.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbClearWatches.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbClearWatches.Location = new System.Drawing.Point(11, 28);
            this.lbClearWatches.Name = "lbClearWatches";
            this.lbClearWatches.Size = new System.Drawing.Size(171, 19);
            this.lbClearWatches.TabIndex = 0;
            this.lbClearWatches.TabStop = true;
            this.lbClearWatches.Text = "      Clear all watched items";
            this.lbClearWatches.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lbClearWatches, "Remove all watched auctions from all watch groups");
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Image = global::PELNERIX.WatchModule.Properties.Resources.Eyes16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = System.Drawing.SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = System.Drawing.SystemColors.ControlLight;
            this.titleControl1.Size = new System.Drawing.Size(194, 25);
            this.titleControl1.TabIndex = 4;
            this.titleControl1.TitleText = "My Watched Items";
            // 
            // txtAuctionId
            // 
            this.txtAuctionId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAuctionId.Location = new System.Drawing.Point(31, 133);
            this.txtAuctionId.Name = "txtAuctionId";
            this.txtAuctionId.Size = new System.Drawing.Size(160, 20);
            this.txtAuctionId.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtAuctionId, "Insert the auction Id you wish to import");
            this.txtAuctionId.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtAuctionId_KeyUp);
            // 
            // lbAddAuctionId
            // 
            this.lbAddAuctionId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAddAuctionId.AutoEllipsis = true;
            this.lbAddAuctionId.Image = global::PELNERIX.WatchModule.Properties.Resources.Add16x16;
            this.lbAddAuctionId.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbAddAuctionId.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbAddAuctionId.Location = new System.Drawing.Point(11, 111);
            this.lbAddAuctionId.Name = "lbAddAuctionId";
            this.lbAddAuctionId.Size = new System.Drawing.Size(171, 19);
            this.lbAddAuctionId.TabIndex = 5;
            this.lbAddAuctionId.TabStop = true;
            this.lbAddAuctionId.Text = "      Add an auction by Id";
            this.lbAddAuctionId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lbAddAuctionId, "Add the specifed auction id to the selected watch group");
            this.lbAddAuctionId.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbAddAuctionId_LinkClicked);
            // 
            // llbImportBySellerId
            // 
            this.llbImportBySellerId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llbImportBySellerId.AutoEllipsis = true;
            this.llbImportBySellerId.Image = global::PELNERIX.WatchModule.Properties.Resources.Add16x16;
            this.llbImportBySellerId.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbImportBySellerId.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbImportBySellerId.Location = new System.Drawing.Point(11, 47);
            this.llbImportBySellerId.Name = "llbImportBySellerId";
            this.llbImportBySellerId.Size = new System.Drawing.Size(171, 19);
            this.llbImportBySellerId.TabIndex = 7;
            this.llbImportBySellerId.TabStop = true;
            this.llbImportBySellerId.Text = "      Import by Seller Name";
            this.llbImportBySellerId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.llbImportBySellerId, "Import the items for sale by the specified seller Id");
            // 
            // WatchNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lbClearWatches);
            this.Controls.Add(this.llbImportBySellerId);
            this.Controls.Add(this.txtAuctionId);
            this.Controls.Add(this.lvWatches);
            this.Controls.Add(this.lbAddAuctionId);
            this.Controls.Add(this.titleControl1);
            this.Controls.Add(this.txtGroup);
            this.Controls.Add(this.lbDeleteWatch);
            this.Controls.Add(this.lbAddnew);
            this.Name = "WatchNavigator";
            this.Size = new System.Drawing.Size(194, 346);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        internal System.Windows.Forms.LinkLabel lbAddnew;
        internal System.Windows.Forms.LinkLabel lbDeleteWatch;
        private System.Windows.Forms.ListView lvWatches;
        private System.Windows.Forms.TextBox txtGroup;
        internal System.Windows.Forms.LinkLabel lbClearWatches;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearWatchedItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshWatchItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteWatchToolStripMenuItem;
        private System.Windows.Forms.TextBox txtAuctionId;
        internal System.Windows.Forms.LinkLabel lbAddAuctionId;
        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.LinkLabel llbImportBySellerId;
    }
}
