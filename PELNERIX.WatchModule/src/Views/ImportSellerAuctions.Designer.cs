namespace PELNERIX.WatchModule.Views
{
    partial class ImportSellerAuctions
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
            this.label1 = new System.Windows.Forms.Label();
            this.cbSellerName = new System.Windows.Forms.ComboBox();
            this.butStart = new System.Windows.Forms.Button();
            this.butStop = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Image = global::PELNERIX.WatchModule.Properties.Resources.Add16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.Size = new System.Drawing.Size(480, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "Import Auctions By Seller Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Seller Name:";
            // 
            // cbSellerName
            // 
            this.cbSellerName.Location = new System.Drawing.Point(100, 39);
            this.cbSellerName.Name = "cbSellerName";
            this.cbSellerName.Size = new System.Drawing.Size(200, 21);
            this.cbSellerName.TabIndex = 2;
            // 
            // butStart
            // 
            this.butStart.Location = new System.Drawing.Point(100, 70);
            this.butStart.Name = "butStart";
            this.butStart.Size = new System.Drawing.Size(75, 23);
            this.butStart.TabIndex = 3;
            this.butStart.Text = "Start";
            this.butStart.Click += new System.EventHandler(this.butStart_Click);
            // 
            // butStop
            // 
            this.butStop.Enabled = false;
            this.butStop.Location = new System.Drawing.Point(181, 70);
            this.butStop.Name = "butStop";
            this.butStop.Size = new System.Drawing.Size(75, 23);
            this.butStop.TabIndex = 4;
            this.butStop.Text = "Stop";
            this.butStop.Click += new System.EventHandler(this.butStop_Click);
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(262, 70);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Cancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 106);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 6;
            // 
            // ImportSellerAuctions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butStop);
            this.Controls.Add(this.butStart);
            this.Controls.Add(this.cbSellerName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleControl1);
            this.Name = "ImportSellerAuctions";
            this.Size = new System.Drawing.Size(480, 140);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbSellerName;
        private System.Windows.Forms.Button butStart;
        private System.Windows.Forms.Button butStop;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label lblStatus;
    }
}
