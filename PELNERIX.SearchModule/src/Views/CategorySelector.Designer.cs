namespace PELNERIX.SearchModule.Views
{
    partial class CategorySelector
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pbFlag = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butOK = new System.Windows.Forms.Button();
            this.tvCategorySelector = new System.Windows.Forms.TreeView();
            this.lblSite = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.titleControl1 = new PELNERIX.CommonControls.Views.TitleControl();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFlag)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.groupBox1.BackgroundImage = PELNERIX.SearchModule.Properties.Resources.BGStrip;
            this.groupBox1.Controls.Add(this.pbFlag);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.butOK);
            this.groupBox1.Controls.Add(this.tvCategorySelector);
            this.groupBox1.Controls.Add(this.lblSite);
            this.groupBox1.Controls.Add(this.butCancel);
            this.groupBox1.Location = new System.Drawing.Point(95, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(405, 357);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search Category Selection";
            // 
            // pbFlag
            // 
            this.pbFlag.Location = new System.Drawing.Point(35, 59);
            this.pbFlag.Name = "pbFlag";
            this.pbFlag.Size = new System.Drawing.Size(16, 11);
            this.pbFlag.TabIndex = 16;
            this.pbFlag.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(393, 33);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the ebay category to search. Select \"All Categories\" to search the entire ebay directory.";
            // 
            // butOK
            // 
            this.butOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butOK.BackColor = System.Drawing.SystemColors.Control;
            this.butOK.Location = new System.Drawing.Point(296, 52);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(78, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = false;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // tvCategorySelector
            // 
            this.tvCategorySelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.tvCategorySelector.Location = new System.Drawing.Point(28, 81);
            this.tvCategorySelector.Name = "tvCategorySelector";
            this.tvCategorySelector.Size = new System.Drawing.Size(346, 255);
            this.tvCategorySelector.TabIndex = 2;
            this.tvCategorySelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCategorySelector_AfterSelect);
            this.tvCategorySelector.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvCategorySelector_AfterExpand);
            // 
            // lblSite
            // 
            this.lblSite.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSite.BackColor = System.Drawing.Color.Transparent;
            this.lblSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSite.Location = new System.Drawing.Point(58, 49);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(148, 29);
            this.lblSite.TabIndex = 15;
            this.lblSite.Text = "site";
            this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butCancel.BackColor = System.Drawing.SystemColors.Control;
            this.butCancel.Location = new System.Drawing.Point(212, 52);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(78, 23);
            this.butCancel.TabIndex = 0;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = false;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleControl1.Image = PELNERIX.SearchModule.Properties.Resources.Search16x16;
            this.titleControl1.Location = new System.Drawing.Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = System.Drawing.SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = System.Drawing.SystemColors.ControlLight;
            this.titleControl1.Size = new System.Drawing.Size(601, 25);
            this.titleControl1.TabIndex = 16;
            this.titleControl1.TitleText = "Category Selector";
            // 
            // CategorySelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.titleControl1);
            this.Name = "CategorySelector";
            this.Size = new System.Drawing.Size(601, 413);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbFlag)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView tvCategorySelector;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label lblSite;
        private PELNERIX.CommonControls.Views.TitleControl titleControl1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pbFlag;
    }
}
