namespace PELNERIX.CommonControls.Views
{
    partial class ColumnSelector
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
            this.lvHidden = new System.Windows.Forms.ListView();
            this.lvShown = new System.Windows.Forms.ListView();
            this.clmHidden = new System.Windows.Forms.ColumnHeader();
            this.clmShown = new System.Windows.Forms.ColumnHeader();
            this.butShow = new System.Windows.Forms.Button();
            this.butHide = new System.Windows.Forms.Button();
            this.butUp = new System.Windows.Forms.Button();
            this.butDown = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // titleControl1
            //
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.Size = new System.Drawing.Size(520, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "Select Columns";
            //
            // lvHidden
            //
            this.lvHidden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.clmHidden });
            this.lvHidden.FullRowSelect = true;
            this.lvHidden.HideSelection = false;
            this.lvHidden.Location = new System.Drawing.Point(12, 40);
            this.lvHidden.Name = "lvHidden";
            this.lvHidden.Size = new System.Drawing.Size(180, 260);
            this.lvHidden.TabIndex = 1;
            this.lvHidden.View = System.Windows.Forms.View.Details;
            //
            // clmHidden
            //
            this.clmHidden.Text = "Hidden Columns";
            this.clmHidden.Width = 170;
            //
            // butShow
            //
            this.butShow.Location = new System.Drawing.Point(204, 120);
            this.butShow.Name = "butShow";
            this.butShow.Size = new System.Drawing.Size(75, 23);
            this.butShow.TabIndex = 2;
            this.butShow.Text = "Show >";
            this.butShow.Click += new System.EventHandler(this.butShow_Click);
            //
            // butHide
            //
            this.butHide.Location = new System.Drawing.Point(204, 150);
            this.butHide.Name = "butHide";
            this.butHide.Size = new System.Drawing.Size(75, 23);
            this.butHide.TabIndex = 3;
            this.butHide.Text = "< Hide";
            this.butHide.Click += new System.EventHandler(this.butHide_Click);
            //
            // lvShown
            //
            this.lvShown.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.clmShown });
            this.lvShown.FullRowSelect = true;
            this.lvShown.HideSelection = false;
            this.lvShown.Location = new System.Drawing.Point(291, 40);
            this.lvShown.Name = "lvShown";
            this.lvShown.Size = new System.Drawing.Size(180, 260);
            this.lvShown.TabIndex = 4;
            this.lvShown.View = System.Windows.Forms.View.Details;
            //
            // clmShown
            //
            this.clmShown.Text = "Shown Columns (in order)";
            this.clmShown.Width = 170;
            //
            // butUp
            //
            this.butUp.Location = new System.Drawing.Point(483, 120);
            this.butUp.Name = "butUp";
            this.butUp.Size = new System.Drawing.Size(60, 23);
            this.butUp.TabIndex = 5;
            this.butUp.Text = "Up";
            this.butUp.Click += new System.EventHandler(this.butUp_Click);
            //
            // butDown
            //
            this.butDown.Location = new System.Drawing.Point(483, 150);
            this.butDown.Name = "butDown";
            this.butDown.Size = new System.Drawing.Size(60, 23);
            this.butDown.TabIndex = 6;
            this.butDown.Text = "Down";
            this.butDown.Click += new System.EventHandler(this.butDown_Click);
            //
            // butOK
            //
            this.butOK.Location = new System.Drawing.Point(315, 312);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 7;
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            //
            // butCancel
            //
            this.butCancel.Location = new System.Drawing.Point(396, 312);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            //
            // ColumnSelector
            //
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butDown);
            this.Controls.Add(this.butUp);
            this.Controls.Add(this.lvShown);
            this.Controls.Add(this.butHide);
            this.Controls.Add(this.butShow);
            this.Controls.Add(this.lvHidden);
            this.Controls.Add(this.titleControl1);
            this.Name = "ColumnSelector";
            this.Size = new System.Drawing.Size(560, 350);
            this.ResumeLayout(false);
        }

        #endregion

        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        private System.Windows.Forms.ListView lvHidden;
        private System.Windows.Forms.ListView lvShown;
        private System.Windows.Forms.ColumnHeader clmHidden;
        private System.Windows.Forms.ColumnHeader clmShown;
        private System.Windows.Forms.Button butShow;
        private System.Windows.Forms.Button butHide;
        private System.Windows.Forms.Button butUp;
        private System.Windows.Forms.Button butDown;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
    }
}
