namespace PELNERIX.CommonControls.Views
{
    partial class StartUpView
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
            this.grpSearches = new System.Windows.Forms.GroupBox();
            this.lblSearches = new System.Windows.Forms.Label();
            this.grpWatches = new System.Windows.Forms.GroupBox();
            this.lblWatches = new System.Windows.Forms.Label();
            this.grpStatistics = new System.Windows.Forms.GroupBox();
            this.lblStatistics = new System.Windows.Forms.Label();
            this.grpSearches.SuspendLayout();
            this.grpWatches.SuspendLayout();
            this.grpStatistics.SuspendLayout();
            this.SuspendLayout();
            //
            // titleControl1
            //
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.Size = new System.Drawing.Size(600, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "PELNERIX Start Page";
            //
            // grpSearches
            //
            this.grpSearches.Controls.Add(this.lblSearches);
            this.grpSearches.Location = new System.Drawing.Point(12, 40);
            this.grpSearches.Name = "grpSearches";
            this.grpSearches.Size = new System.Drawing.Size(220, 130);
            this.grpSearches.TabIndex = 1;
            this.grpSearches.TabStop = false;
            this.grpSearches.Text = "Searches";
            //
            // lblSearches
            //
            this.lblSearches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSearches.Name = "lblSearches";
            this.lblSearches.TabIndex = 0;
            //
            // grpWatches
            //
            this.grpWatches.Controls.Add(this.lblWatches);
            this.grpWatches.Location = new System.Drawing.Point(12, 180);
            this.grpWatches.Name = "grpWatches";
            this.grpWatches.Size = new System.Drawing.Size(220, 130);
            this.grpWatches.TabIndex = 2;
            this.grpWatches.TabStop = false;
            this.grpWatches.Text = "Watches";
            //
            // lblWatches
            //
            this.lblWatches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWatches.Name = "lblWatches";
            this.lblWatches.TabIndex = 0;
            //
            // grpStatistics
            //
            this.grpStatistics.Controls.Add(this.lblStatistics);
            this.grpStatistics.Location = new System.Drawing.Point(250, 40);
            this.grpStatistics.Name = "grpStatistics";
            this.grpStatistics.Size = new System.Drawing.Size(320, 270);
            this.grpStatistics.TabIndex = 3;
            this.grpStatistics.TabStop = false;
            this.grpStatistics.Text = "Usage Statistics";
            //
            // lblStatistics
            //
            this.lblStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatistics.Name = "lblStatistics";
            this.lblStatistics.TabIndex = 0;
            //
            // StartUpView
            //
            this.Controls.Add(this.grpStatistics);
            this.Controls.Add(this.grpWatches);
            this.Controls.Add(this.grpSearches);
            this.Controls.Add(this.titleControl1);
            this.Name = "StartUpView";
            this.Size = new System.Drawing.Size(600, 330);
            this.grpSearches.ResumeLayout(false);
            this.grpWatches.ResumeLayout(false);
            this.grpStatistics.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        private System.Windows.Forms.GroupBox grpSearches;
        internal System.Windows.Forms.Label lblSearches;
        private System.Windows.Forms.GroupBox grpWatches;
        internal System.Windows.Forms.Label lblWatches;
        private System.Windows.Forms.GroupBox grpStatistics;
        internal System.Windows.Forms.Label lblStatistics;
    }
}
