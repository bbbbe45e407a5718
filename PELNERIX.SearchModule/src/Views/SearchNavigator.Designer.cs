namespace PELNERIX.SearchModule.Views
{
    partial class SearchNavigator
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchNavigator));
            this.lvSearches = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.searchNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.titleControl1 = new PELNERIX.CommonControls.Views.TitleControl();
            this.lbRemove = new System.Windows.Forms.LinkLabel();
            this.lbAddnew = new System.Windows.Forms.LinkLabel();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvSearches
            // 
            this.lvSearches.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSearches.AutoArrange = false;
            this.lvSearches.ContextMenuStrip = this.contextMenuStrip1;
            this.lvSearches.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvSearches.HideSelection = false;
            this.lvSearches.LabelWrap = false;
            this.lvSearches.Location = new System.Drawing.Point(3, 72);
            this.lvSearches.Name = "lvSearches";
            this.lvSearches.Size = new System.Drawing.Size(190, 273);
            this.lvSearches.SmallImageList = this.imageList1;
            this.lvSearches.TabIndex = 5;
            this.lvSearches.UseCompatibleStateImageBehavior = false;
            this.lvSearches.View = System.Windows.Forms.View.List;
            this.lvSearches.Click += new System.EventHandler(this.lvSearches_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchNowToolStripMenuItem,
            this.clearResultsToolStripMenuItem,
            this.deleteSearchToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            // 
            // searchNowToolStripMenuItem
            // 
            this.searchNowToolStripMenuItem.Image = global::PELNERIX.SearchModule.Properties.Resources.Search16x16;
            this.searchNowToolStripMenuItem.Name = "searchNowToolStripMenuItem";
            this.searchNowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.searchNowToolStripMenuItem.Text = "Search Now";
            this.searchNowToolStripMenuItem.Click += new System.EventHandler(this.searchNowToolStripMenuItem_Click);
            // 
            // clearResultsToolStripMenuItem
            // 
            this.clearResultsToolStripMenuItem.Image = global::PELNERIX.SearchModule.Properties.Resources.Erase16x16;
            this.clearResultsToolStripMenuItem.Name = "clearResultsToolStripMenuItem";
            this.clearResultsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.clearResultsToolStripMenuItem.Text = "Clear Results";
            this.clearResultsToolStripMenuItem.Click += new System.EventHandler(this.clearResultsToolStripMenuItem_Click);
            // 
            // deleteSearchToolStripMenuItem
            // 
            this.deleteSearchToolStripMenuItem.Image = global::PELNERIX.SearchModule.Properties.Resources.Delete16x16;
            this.deleteSearchToolStripMenuItem.Name = "deleteSearchToolStripMenuItem";
            this.deleteSearchToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteSearchToolStripMenuItem.Text = "Delete Search";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Search16x16.bmp");
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Image = global::PELNERIX.SearchModule.Properties.Resources.Search16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = System.Drawing.SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = System.Drawing.SystemColors.ControlLight;
            this.titleControl1.Size = new System.Drawing.Size(196, 25);
            this.titleControl1.TabIndex = 4;
            this.titleControl1.TitleText = "My Searches";
            // 
            // lbRemove
            // 
            this.lbRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbRemove.AutoEllipsis = true;
            this.lbRemove.Image = global::PELNERIX.SearchModule.Properties.Resources.Delete16x16;
            this.lbRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRemove.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbRemove.Location = new System.Drawing.Point(11, 50);
            this.lbRemove.Name = "lbRemove";
            this.lbRemove.Size = new System.Drawing.Size(173, 19);
            this.lbRemove.TabIndex = 3;
            this.lbRemove.TabStop = true;
            this.lbRemove.Text = "      Delete selected search";
            this.lbRemove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbAddnew
            // 
            this.lbAddnew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAddnew.AutoEllipsis = true;
            this.lbAddnew.Image = global::PELNERIX.SearchModule.Properties.Resources.Add16x16;
            this.lbAddnew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbAddnew.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbAddnew.Location = new System.Drawing.Point(11, 31);
            this.lbAddnew.Name = "lbAddnew";
            this.lbAddnew.Size = new System.Drawing.Size(173, 19);
            this.lbAddnew.TabIndex = 2;
            this.lbAddnew.TabStop = true;
            this.lbAddnew.Text = "      Add new search";
            this.lbAddnew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SearchNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvSearches);
            this.Controls.Add(this.titleControl1);
            this.Controls.Add(this.lbRemove);
            this.Controls.Add(this.lbAddnew);
            this.Name = "SearchNavigator";
            this.Size = new System.Drawing.Size(196, 348);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        internal System.Windows.Forms.LinkLabel lbAddnew;
        internal System.Windows.Forms.LinkLabel lbRemove;
        private System.Windows.Forms.ListView lvSearches;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem searchNowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearResultsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem deleteSearchToolStripMenuItem;
    }
}
