using System;
using System.Windows.Forms;

namespace PELNERIX.Shell
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            lblVersion.Text = "Version " + typeof(frmAbout).Assembly.GetName().Version;
        }
    }
}
