using System;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.UIElements;
using PELNERIX.Common;

namespace PELNERIX.FeedbackModule
{
    /// <summary>
    /// This class serves as the controller for the PELNERIX.FeedbackModule CAB DLL. Its job is to respond to
    /// user interface commands by invoking appropriate actions (e.g., handling events). One controller
    /// class per module is the suggested best practice.
    /// </summary>

    public class FeedbackModuleController : Controller
    {
        #region private and public fields

        /// <summary>
        /// Stays null until FeedbackModuleInit sets it after adding the toolbar button, which
        /// happens only when Load passes the license check.
        /// </summary>
        internal ToolStripButton MyToolStripButton
        {
            get { return _myToolStripButton; }
            set { _myToolStripButton = value; }
        }
        private ToolStripButton _myToolStripButton = null;

        /// <summary>
        /// The WorkItem holding the "ShowFeedbackView" command that this controller handles.
        /// </summary>
        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }
        private WorkItem _rootWorkItem = null;

        #endregion

        #region constructor

        /// <summary>
        /// ObjectBuilder calls this when FeedbackModuleInit adds the controller with AddNew, and it
        /// fills rootWorkItem from the registered services.
        /// </summary>
        [InjectionConstructor]
        public FeedbackModuleController([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Handles the event handler that is external (to this module) that wants
        /// to show the FeedbackModule, the user has clicked the show view button.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        [CommandHandler("ShowFeedbackView")]
        public void OnShowFeedbackView(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
