namespace PELNERIX.CommonControls.Views
{
    partial class BrowserView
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
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            //
            // txtAddress
            //
            this.txtAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.ReadOnly = true;
            this.txtAddress.TabIndex = 0;
            //
            // webBrowser1
            //
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.TabIndex = 1;
            //
            // BrowserView
            //
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.txtAddress);
            this.Name = "BrowserView";
            this.Size = new System.Drawing.Size(600, 200);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
