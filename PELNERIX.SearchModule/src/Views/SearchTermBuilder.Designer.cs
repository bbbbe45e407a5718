namespace PELNERIX.SearchModule.Views
{
    partial class SearchTermBuilder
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
            this.ddlOperator = new System.Windows.Forms.ComboBox();
            this.txtWord = new System.Windows.Forms.TextBox();
            this.butAdd = new System.Windows.Forms.Button();
            this.lbWords = new System.Windows.Forms.ListBox();
            this.butRemove = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTerm = new System.Windows.Forms.TextBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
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
            this.titleControl1.Size = new System.Drawing.Size(420, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "Search Term Builder";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(390, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "Add words with how they join the term: AND words must all be present, any one of the OR words, NOT words are excluded.";
            // 
            // ddlOperator
            // 
            this.ddlOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlOperator.Location = new System.Drawing.Point(15, 72);
            this.ddlOperator.Name = "ddlOperator";
            this.ddlOperator.Size = new System.Drawing.Size(60, 21);
            this.ddlOperator.TabIndex = 2;
            // 
            // txtWord
            // 
            this.txtWord.Location = new System.Drawing.Point(81, 72);
            this.txtWord.Name = "txtWord";
            this.txtWord.Size = new System.Drawing.Size(240, 20);
            this.txtWord.TabIndex = 3;
            // 
            // butAdd
            // 
            this.butAdd.Image = PELNERIX.SearchModule.Properties.Resources.Add16x16;
            this.butAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butAdd.Location = new System.Drawing.Point(327, 70);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 4;
            this.butAdd.Text = "Add";
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // lbWords
            // 
            this.lbWords.Location = new System.Drawing.Point(15, 99);
            this.lbWords.Name = "lbWords";
            this.lbWords.Size = new System.Drawing.Size(306, 95);
            this.lbWords.TabIndex = 5;
            // 
            // butRemove
            // 
            this.butRemove.Image = PELNERIX.SearchModule.Properties.Resources.Delete16x16;
            this.butRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butRemove.Location = new System.Drawing.Point(327, 99);
            this.butRemove.Name = "butRemove";
            this.butRemove.Size = new System.Drawing.Size(75, 23);
            this.butRemove.TabIndex = 6;
            this.butRemove.Text = "Remove";
            this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 204);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "Search term:";
            // 
            // txtTerm
            // 
            this.txtTerm.Location = new System.Drawing.Point(15, 224);
            this.txtTerm.Name = "txtTerm";
            this.txtTerm.ReadOnly = true;
            this.txtTerm.Size = new System.Drawing.Size(387, 20);
            this.txtTerm.TabIndex = 8;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(246, 256);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 9;
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(327, 256);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 10;
            this.butCancel.Text = "Cancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // SearchTermBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.txtTerm);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.butRemove);
            this.Controls.Add(this.lbWords);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.txtWord);
            this.Controls.Add(this.ddlOperator);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleControl1);
            this.Name = "SearchTermBuilder";
            this.Size = new System.Drawing.Size(420, 292);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal PELNERIX.CommonControls.Views.TitleControl titleControl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ddlOperator;
        private System.Windows.Forms.TextBox txtWord;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.ListBox lbWords;
        private System.Windows.Forms.Button butRemove;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTerm;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
    }
}
