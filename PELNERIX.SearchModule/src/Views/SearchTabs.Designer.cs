namespace PELNERIX.SearchModule.Views
{
    partial class SearchTabs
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
            this.titleControl1.Image = PELNERIX.SearchModule.Properties.Resources.Search16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = System.Drawing.SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = System.Drawing.SystemColors.ControlLight;
            this.titleControl1.Size = new System.Drawing.Size(603, 25);
            this.titleControl1.TabIndex = 2;
            this.titleControl1.TitleText = "Search Tabs";
            // 
            // tabWorkspace1
            // 
            this.tabWorkspace1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabWorkspace1.Location = new System.Drawing.Point(0, 25);
            this.tabWorkspace1.Name = "tabWorkspace1";
            this.tabWorkspace1.SelectedIndex = 0;
            this.tabWorkspace1.Size = new System.Drawing.Size(603, 301);
            this.tabWorkspace1.TabIndex = 3;
            // 
            // SearchTabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tabWorkspace1);
            this.Controls.Add(this.titleControl1);
            this.Name = "SearchTabs";
            this.Size = new System.Drawing.Size(603, 326);
            this.ResumeLayout(false);
        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        internal Microsoft.Practices.CompositeUI.WinForms.TabWorkspace tabWorkspace1;
    }
}
