namespace PELNERIX.Shell
{
    partial class frmGetLicenseKey
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTrialDays = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.butValidate = new System.Windows.Forms.Button();
            this.butContinueTrial = new System.Windows.Forms.Button();
            this.butPurchase = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTrialDays
            // 
            this.lblTrialDays.AutoSize = true;
            this.lblTrialDays.Location = new System.Drawing.Point(12, 15);
            this.lblTrialDays.Name = "lblTrialDays";
            this.lblTrialDays.Size = new System.Drawing.Size(120, 13);
            this.lblTrialDays.TabIndex = 0;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.Location = new System.Drawing.Point(12, 45);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(68, 13);
            this.lblLicenseKey.TabIndex = 1;
            this.lblLicenseKey.Text = "Licence Key:";
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(90, 42);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(290, 20);
            this.txtLicenseKey.TabIndex = 2;
            // 
            // butValidate
            // 
            this.butValidate.Location = new System.Drawing.Point(90, 80);
            this.butValidate.Name = "butValidate";
            this.butValidate.Size = new System.Drawing.Size(90, 23);
            this.butValidate.TabIndex = 3;
            this.butValidate.Text = "Validate";
            this.butValidate.Click += new System.EventHandler(this.butValidate_Click);
            // 
            // butContinueTrial
            // 
            this.butContinueTrial.Location = new System.Drawing.Point(190, 80);
            this.butContinueTrial.Name = "butContinueTrial";
            this.butContinueTrial.Size = new System.Drawing.Size(90, 23);
            this.butContinueTrial.TabIndex = 4;
            this.butContinueTrial.Text = "Continue Trial";
            this.butContinueTrial.Click += new System.EventHandler(this.butContinueTrial_Click);
            // 
            // butPurchase
            // 
            this.butPurchase.Location = new System.Drawing.Point(290, 80);
            this.butPurchase.Name = "butPurchase";
            this.butPurchase.Size = new System.Drawing.Size(90, 23);
            this.butPurchase.TabIndex = 5;
            this.butPurchase.Text = "Purchase";
            this.butPurchase.Click += new System.EventHandler(this.butPurchase_Click);
            // 
            // frmGetLicenseKey
            // 
            this.AcceptButton = this.butValidate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butContinueTrial;
            this.ClientSize = new System.Drawing.Size(394, 118);
            this.Controls.Add(this.lblTrialDays);
            this.Controls.Add(this.lblLicenseKey);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.butValidate);
            this.Controls.Add(this.butContinueTrial);
            this.Controls.Add(this.butPurchase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetLicenseKey";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PELNERIX - Licence Key";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTrialDays;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Button butValidate;
        private System.Windows.Forms.Button butContinueTrial;
        private System.Windows.Forms.Button butPurchase;
    }
}
