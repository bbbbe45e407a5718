namespace PELNERIX.SearchModule.Views
{
    partial class NavTabsView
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
            this.tabWorkspace1 = new Microsoft.Practices.CompositeUI.WinForms.TabWorkspace();
            this.titleControl1 = new PELNERIX.CommonControls.Views.TitleControl();
            this.SuspendLayout();
            // 
            // tabWorkspace1
            // 
            this.tabWorkspace1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabWorkspace1.Location = new System.Drawing.Point(3, 31);
            this.tabWorkspace1.Name = "tabWorkspace1";
            this.tabWorkspace1.SelectedIndex = 0;
            this.tabWorkspace1.Size = new System.Drawing.Size(195, 298);
            this.tabWorkspace1.TabIndex = 2;
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Image = PELNERIX.SearchModule.Properties.Resources.Search16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = System.Drawing.SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = System.Drawing.SystemColors.ControlLight;
            this.titleControl1.Size = new System.Drawing.Size(201, 25);
            this.titleControl1.TabIndex = 1;
            this.titleControl1.TitleText = "Searches";
            // 
            // NavTabsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tabWorkspace1);
            this.Controls.Add(this.titleControl1);
            this.Name = "NavTabsView";
            this.Size = new System.Drawing.Size(201, 332);
            this.ResumeLayout(false);
        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        internal Microsoft.Practices.CompositeUI.WinForms.TabWorkspace tabWorkspace1;
    }
}
