namespace PELNERIX.WatchModule.Views
{
    partial class WatchListTabsView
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
            this.titleControl1 = new PELNERIX.CommonControls.Views.TitleControl();
            this.tabWorkspace1 = new Microsoft.Practices.CompositeUI.WinForms.TabWorkspace();
            this.SuspendLayout();
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Image = global::PELNERIX.WatchModule.Properties.Resources.Eyes16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = System.Drawing.SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = System.Drawing.SystemColors.ControlLight;
            this.titleControl1.Size = new System.Drawing.Size(672, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "Title Text";
            // 
            // tabWorkspace1
            // 
            this.tabWorkspace1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabWorkspace1.Location = new System.Drawing.Point(0, 25);
            this.tabWorkspace1.Name = "tabWorkspace1";
            this.tabWorkspace1.SelectedIndex = 0;
            this.tabWorkspace1.Size = new System.Drawing.Size(672, 386);
            this.tabWorkspace1.TabIndex = 1;
            // 
            // WatchListTabsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabWorkspace1);
            this.Controls.Add(this.titleControl1);
            this.Name = "WatchListTabsView";
            this.Size = new System.Drawing.Size(672, 411);
            this.ResumeLayout(false);

        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        internal Microsoft.Practices.CompositeUI.WinForms.TabWorkspace tabWorkspace1;
    }
}
