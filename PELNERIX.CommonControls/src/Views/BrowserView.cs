/*
 * Shows a web page in an embedded browser and echoes each requested address in the read-only box
 * above it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace PELNERIX.CommonControls.Views
{
    [SmartPart]
    public partial class BrowserView : UserControl
    {
        public BrowserView()
        {
            InitializeComponent();
        }

        public void Navigate(string url)
        {
            txtAddress.Text = url;
            webBrowser1.Navigate(url);
        }
    }
}
