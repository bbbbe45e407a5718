using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.Constants;

namespace PELNERIX.Shell
{
    /// <summary>
    /// Main window: menus, tool strip and status strip for the modules' UI extension sites, and
    /// the three workspaces the modules show their views in.
    /// </summary>
    public partial class frmShell : Form
    {
        #region Events

        [EventPublication(EventNames.StartServices)]
        public event EventHandler StartServices;

        [EventPublication(EventNames.SaveState)]
        public event EventHandler SaveState;

        [EventPublication(EventNames.StopServices)]
        public event EventHandler StopServices;

        [EventPublication(EventNames.SmartPartActivated)]
        public event EventHandler<DataEventArgs<WorkspaceEventArgs>> SmartPartActivated;

        #endregion

        public frmShell()
        {
            InitializeComponent();
        }

        #region Event Subscriptions

        [EventSubscription(EventNames.RestoreShell, ThreadOption.UserInterface)]
        public void OnRestoreShell(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }

        #endregion

        #region Command Handlers

        [CommandHandler(CommandNames.Exit)]
        public void OnExit(object sender, EventArgs e)
        {
            Close();
        }

        [CommandHandler(CommandNames.ShowAboutForm)]
        public void OnShowAboutForm(object sender, EventArgs e)
        {
            using (frmAbout frm = new frmAbout())
                frm.ShowDialog(this);
        }

        [CommandHandler(CommandNames.ShowValidationForm)]
        public void OnShowValidationForm(object sender, EventArgs e)
        {
            using (frmGetLicenseKey frm = new frmGetLicenseKey())
                frm.ShowDialog(this);
        }

        #endregion

        #region Form Events

        // Shown comes after the modules have loaded, so their services can start.
        private void frmShell_Shown(object sender, EventArgs e)
        {
            // Mono sizes the buttons the modules added before their images; lay them out again.
            toolStrip1.PerformLayout();
            if (StartServices != null)
                StartServices(this, EventArgs.Empty);
        }

        private void frmShell_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (SaveState != null)
                SaveState(this, EventArgs.Empty);
            if (StopServices != null)
                StopServices(this, EventArgs.Empty);
        }

        // Views the modules show while loading (shell not yet visible) are not published as activated.
        private void WorkSpace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
            if (SmartPartActivated != null && Visible)
                SmartPartActivated(sender, new DataEventArgs<WorkspaceEventArgs>(e));
        }

        #endregion
    }
}
