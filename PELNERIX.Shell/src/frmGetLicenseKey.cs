/*
 * Shows the trial days left and lets the user validate a licence key, continue the trial or open
 * the purchase page; an accepted key and Continue Trial close the dialog through DialogResult.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using PELNERIX.Common.Helpers;

namespace PELNERIX.Shell
{
    /// <summary>
    /// Asks for a licence key, showing the trial days left. A key is stored only once the licence
    /// server accepts it.
    /// </summary>
    public partial class frmGetLicenseKey : Form
    {
        public frmGetLicenseKey()
        {
            InitializeComponent();
            // Negative remaining days are shown as 0, so -3 reads "Trial days remaining: 0".
            lblTrialDays.Text = String.Format("Trial days remaining: {0}",
                Math.Max(ConnectivityAndAuthentication.TrialDaysRemaining, 0));
        }

        private void butValidate_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed before checking, so the stored key is the one that
            // was checked.
            string key = txtLicenseKey.Text.Trim();

            if (ConnectivityAndAuthentication.Authenticate(key))
            {
                ConnectivityAndAuthentication.LicenseKey = key;
                MessageBox.Show(this, "The licence key was accepted. Thank you for registering.",
                    "Licence Key", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A refused key leaves DialogResult unset, so the dialog stays open for another
                // try.
                MessageBox.Show(this, "The licence key was refused.", "Licence Key",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void butContinueTrial_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void butPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                // Any error opening the page is ignored and the dialog stays open.
                Process.Start(new ProcessStartInfo(Common.Settings.Default.Purchase_URL));
            }
            catch (Exception) { }
        }
    }
}
