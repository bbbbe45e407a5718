/*
 * A view for importing auctions by seller. The user types or picks a seller name, and its buttons
 * raise StartImport, StopImport and Cancel. Whoever handles those events pushes back the
 * remembered names, a status line and the importing state through write-only properties.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.WatchModule.Interfaces;

namespace PELNERIX.WatchModule.Views
{
    [SmartPart]
    public partial class ImportSellerAuctions : UserControl, IImportAuctionsBySellerView
    {
        #region Constructors
        public ImportSellerAuctions()
        {
            InitializeComponent();
        }
        #endregion
        #region Properties
        public string SelectedSellerName
        {
            // Trimmed, so "  bob " is read as "bob"; a blank entry gives an empty string.
            get { return cbSellerName.Text.Trim(); }
        }
        /// <summary>
        /// Refills the remembered names and keeps the typed text.
        /// </summary>
        public StringCollection SellerNames
        {
            set
            {
                string text = cbSellerName.Text;
                cbSellerName.Items.Clear();
                // The value must not be null, since the foreach would throw on it.
                foreach (string name in value) cbSellerName.Items.Add(name);
                cbSellerName.Text = text;
            }
        }
        public string Status
        {
            set { lblStatus.Text = value; }
        }
        public bool IsImporting
        {
            set
            {
                // While importing, only Stop and Cancel can be clicked and the name cannot change;
                // Cancel stays enabled in both states.
                butStart.Enabled = !value;
                cbSellerName.Enabled = !value;
                butStop.Enabled = value;
            }
        }
        #endregion
        #region Events
        public event EventHandler StartImport;
        public event EventHandler StopImport;
        public event EventHandler Cancel;

        private void butStart_Click(object sender, EventArgs e)
        {
            // Each click is raised with this view as sender; with no subscriber, the click does
            // nothing.
            if (StartImport != null) StartImport(this, EventArgs.Empty);
        }
        private void butStop_Click(object sender, EventArgs e)
        {
            if (StopImport != null) StopImport(this, EventArgs.Empty);
        }
        private void butCancel_Click(object sender, EventArgs e)
        {
            if (Cancel != null) Cancel(this, EventArgs.Empty);
        }
        #endregion
    }
}
