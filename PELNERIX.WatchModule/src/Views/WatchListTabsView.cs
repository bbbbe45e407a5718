/*
 * Puts a title strip above a tab workspace that fills the rest of the control, and exposes a
 * write-only title setter plus the workspace itself so a caller can set the heading and add tabbed
 * views.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.WatchModule.Interfaces;

namespace PELNERIX.WatchModule.Views
{
    public partial class WatchListTabsView : UserControl, IWatchListTabsView
    {

        #region Constructors
        public WatchListTabsView()
        {
            InitializeComponent();
        }
        #endregion
        #region Properteis
        public string TitleText
        {
            set { this.titleControl1.TitleText = value; }
        }
        public TabWorkspace TabWorkspace
        {
            get { return this.tabWorkspace1; }
        }
        #endregion
    }


}
