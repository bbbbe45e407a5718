/*
 * Hosts a tab workspace under a "Searches" title, and all of its layout comes from the designer.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;

namespace PELNERIX.SearchModule.Views
{
    public partial class NavTabsView : UserControl
    { 
        public NavTabsView()
        {
            InitializeComponent();
        }
    }
}
