namespace PELNERIX.Ticker
{
    partial class frmTicker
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTicker));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textScroller1 = new PELNERIX.Ticker.Views.TextScroller();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dockTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scrollSpeedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(284, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(31, 21);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // textScroller1
            // 
            this.textScroller1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textScroller1.BackColor = System.Drawing.SystemColors.Control;
            this.textScroller1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textScroller1.ContextMenuStrip = this.contextMenuStrip1;
            this.textScroller1.Location = new System.Drawing.Point(0, 0);
            this.textScroller1.Name = "textScroller1";
            this.textScroller1.ScrollSpeed = PELNERIX.Common.Constants.Enums.ScrollSpeeds.Normal;
            this.textScroller1.Size = new System.Drawing.Size(285, 21);
            this.textScroller1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dockTopToolStripMenuItem,
            this.dockBottomToolStripMenuItem,
            this.clearAllMessagesToolStripMenuItem,
            this.scrollSpeedToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(164, 114);
            // 
            // dockTopToolStripMenuItem
            // 
            this.dockTopToolStripMenuItem.Name = "dockTopToolStripMenuItem";
            this.dockTopToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.dockTopToolStripMenuItem.Text = "Dock Top";
            this.dockTopToolStripMenuItem.Click += new System.EventHandler(this.dockTopToolStripMenuItem_Click);
            // 
            // dockBottomToolStripMenuItem
            // 
            this.dockBottomToolStripMenuItem.Name = "dockBottomToolStripMenuItem";
            this.dockBottomToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.dockBottomToolStripMenuItem.Text = "Dock Bottom";
            this.dockBottomToolStripMenuItem.Click += new System.EventHandler(this.dockBottomToolStripMenuItem_Click);
            // 
            // clearAllMessagesToolStripMenuItem
            // 
            this.clearAllMessagesToolStripMenuItem.Name = "clearAllMessagesToolStripMenuItem";
            this.clearAllMessagesToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.clearAllMessagesToolStripMenuItem.Text = "Clear All Messages";
            this.clearAllMessagesToolStripMenuItem.Click += new System.EventHandler(this.clearAllMessagesToolStripMenuItem_Click);
            // 
            // scrollSpeedToolStripMenuItem
            // 
            this.scrollSpeedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fastToolStripMenuItem,
            this.normalToolStripMenuItem,
            this.slowToolStripMenuItem});
            this.scrollSpeedToolStripMenuItem.Name = "scrollSpeedToolStripMenuItem";
            this.scrollSpeedToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.scrollSpeedToolStripMenuItem.Text = "Scroll Speed";
            // 
            // fastToolStripMenuItem
            // 
            this.fastToolStripMenuItem.Name = "fastToolStripMenuItem";
            this.fastToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.fastToolStripMenuItem.Text = "Fast";
            this.fastToolStripMenuItem.Click += new System.EventHandler(this.fastToolStripMenuItem_Click);
            // 
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.normalToolStripMenuItem.Text = "Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.normalToolStripMenuItem_Click);
            // 
            // slowToolStripMenuItem
            // 
            this.slowToolStripMenuItem.Name = "slowToolStripMenuItem";
            this.slowToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.slowToolStripMenuItem.Text = "Slow";
            this.slowToolStripMenuItem.Click += new System.EventHandler(this.slowToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // frmTicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lime;
            this.ClientSize = new System.Drawing.Size(315, 50);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textScroller1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(315, 22);
            this.Name = "frmTicker";
            this.ShowInTaskbar = false;
            this.Text = "Form1";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Lime;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem dockTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dockBottomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllMessagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scrollSpeedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fastToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem slowToolStripMenuItem;
        internal PELNERIX.Ticker.Views.TextScroller textScroller1;
    }
}
