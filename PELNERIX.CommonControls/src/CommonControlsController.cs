using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls.WorkItems;

namespace PELNERIX.CommonControls
{
    /// <summary>
    /// Shows the start page on its command and keeps one shell toolbar button checked: the one
    /// of the view last activated.
    /// </summary>
    public class CommonControlsController : Controller
    {
        #region private and public fields

        private ToolStripButton _myToolStripButton = null;
        private ToolStrip _toolStrip = null;
        private WorkItem _rootWorkItem = null;

        /// <summary>
        /// The Start button; set by CommonControlsModuleInit once it sits on the shell toolbar,
        /// whose buttons OnToolBarButtonClick then unchecks.
        /// </summary>
        internal ToolStripButton MyToolStripButton
        {
            get { return _myToolStripButton; }
            set
            {
                _myToolStripButton = value;
                _toolStrip = value.Owner;
            }
        }

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        #endregion

        #region constructor

        [InjectionConstructor]
        public CommonControlsController([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Unchecks every shell toolbar button and checks the sender if it is one; a module that
        /// forwards a call from elsewhere checks its own button afterwards.
        /// </summary>
        public void OnToolBarButtonClick(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in _toolStrip.Items)
            {
                if (item is ToolStripButton)
                    ((ToolStripButton)item).Checked = false;
            }

            if (sender is ToolStripButton)
                ((ToolStripButton)sender).Checked = true;
        }

        [CommandHandler("ShowStartUpViews")]
        public void OnShowStartUpViews(object sender, EventArgs e)
        {
            RootWorkItem.WorkItems.Get<StartUpWorkItem>("StartUp").Run(RootWorkItem.Workspaces["RightWorkSpace"]);

            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Start Page - (Actived)");

            MyToolStripButton.Checked = true;
        }

        #endregion
    }
}
