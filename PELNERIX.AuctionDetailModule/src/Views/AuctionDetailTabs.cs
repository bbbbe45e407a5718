/*
 * Shows a title bar docked at the top over a tab workspace that fills the rest, with both built by
 * InitializeComponent when the control is constructed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.AuctionDetailModule;
using PELNERIX.AuctionDetailModule.Properties;
using PELNERIX.CommonControls.Views;

namespace PELNERIX.AuctionDetailModule.Views
{
    public class AuctionDetailTabs : UserControl
    {
        private IContainer components;
        private TitleControl titleControl1;
        /// <summary>
        /// Internal, so other code in the assembly can reach the tab workspace directly.
        /// </summary>
        internal TabWorkspace tabWorkspace1;

        public AuctionDetailTabs()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The workspace is added before the title, so WinForms docks the title first and the Fill
        /// workspace takes only the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleControl1 = new TitleControl();
            this.tabWorkspace1 = new TabWorkspace();
            this.SuspendLayout();
            // 
            // titleControl1
            // 
            this.titleControl1.Dock = DockStyle.Top;
            this.titleControl1.Image = Resources.Tablet16x16;
            this.titleControl1.Location = new Point(0, 0);
            this.titleControl1.Name = "titleControl1";
            this.titleControl1.NonHighlightDark = SystemColors.ControlDark;
            this.titleControl1.NonHighlightLight = SystemColors.ControlLight;
            this.titleControl1.Size = new Size(631, 25);
            this.titleControl1.TabIndex = 0;
            this.titleControl1.TitleText = "Auction Details";
            // 
            // tabWorkspace1
            // 
            this.tabWorkspace1.Dock = DockStyle.Fill;
            this.tabWorkspace1.Location = new Point(0, 25);
            this.tabWorkspace1.Name = "tabWorkspace1";
            this.tabWorkspace1.SelectedIndex = 0;
            this.tabWorkspace1.Size = new Size(631, 348);
            this.tabWorkspace1.TabIndex = 1;
            // 
            // AuctionDetailTabs
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabWorkspace1);
            this.Controls.Add(this.titleControl1);
            this.Name = "AuctionDetailTabs";
            this.Size = new Size(631, 373);
            this.ResumeLayout(false);
        }
    }
}
