using System;
using System.Windows.Forms;

namespace PELNERIX.Common
{
    /// <summary>
    /// Start-up screen, shown with ShowDialog on its own thread while the modules load; its
    /// methods may be called from any thread.
    /// </summary>
    public partial class frmSplash : Form
    {
        #region Attributes

        private bool _closeRequested;

        #endregion

        public frmSplash()
        {
            InitializeComponent();
        }

        #region Methods

        public void ShowDisplayText(string text)
        {
            if (InvokeRequired && Visible)
            {
                BeginInvoke(new Action<string>(ShowDisplayText), text);
                return;
            }
            lblStatus.Text = text;
        }

        public void ChangeTopLevel(bool topMost)
        {
            if (InvokeRequired && Visible)
            {
                Invoke(new Action<bool>(ChangeTopLevel), topMost);
                return;
            }
            TopMost = topMost;
        }

        public void CloseSplash()
        {
            _closeRequested = true;
            if (InvokeRequired && Visible)
            {
                BeginInvoke(new MethodInvoker(Close));
            }
            else if (Visible)
            {
                Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Closing may have been asked before the form was first shown.
            if (_closeRequested)
            {
                Close();
            }
        }

        #endregion
    }
}
