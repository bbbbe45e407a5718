namespace PELNERIX.Ticker.Views
{
    partial class TextScroller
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
            this.SuspendLayout();
            // 
            // TextScroller
            // 
            this.Name = "TextScroller";
            this.Size = new System.Drawing.Size(291, 21);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
