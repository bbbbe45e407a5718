using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Commands;
using System.Windows.Forms;
using PELNERIX.Common;
using PELNERIX.Common.Helpers;

namespace PELNERIX.FeedbackModule
{
    /// <summary>
    /// This is a module in itself.In such case, this class is derived from ModuleInit.
    /// </summary>
    public class FeedbackModuleInit : ModuleInit
    {
        #region private and public fields

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }
        private WorkItem _rootWorkItem = null;

        #endregion

        #region constructor

        /// <summary>
        /// ObjectBuilder fills rootWorkItem from the registered services when it builds the module.
        /// </summary>
        [InjectionConstructor]
        public FeedbackModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            // Injecting the root WorkItem
            RootWorkItem = rootWorkItem;
        }

        #endregion

        #region public methods

        /// <summary>
        /// This method is called automatically when initializing the PELNERIX.FeedbackModule CAB DLL.
        /// It returns without loading anything when the trial has run out or the license key is missing.
        /// </summary>
        public override void Load()
        {
            // Continues when an unauthenticated user has at least one trial day left, or an
            // authenticated user has a non-empty license key. With no authentication and
            // TrialDaysRemaining of 0, it returns here, so no controller, button or menu entry is
            // added.
            if ((!ConnectivityAndAuthentication.IsAuthenticated && ConnectivityAndAuthentication.TrialDaysRemaining < 1) || (ConnectivityAndAuthentication.IsAuthenticated && String.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey)))
                return;
            
            // The message is shown only when an item named "Splash" is registered, and a null
            // result is skipped.
            frmSplash mySplashScreen = RootWorkItem.Items.Get<frmSplash>("Splash");
            if (mySplashScreen != null)
                mySplashScreen.ShowDisplayText("Loading Feeback Viewer Module. Please Wait...");

            //Initialize the module
            base.Load();

            //instantiate the controller
            RootWorkItem.Items.AddNew<FeedbackModuleController>("FeedbackController");

            //add the toolbar button and main menu item into the shell
            AddToolBarButtons();
            AddMainMenuItems();
        }

        #endregion

        #region private-local methods

        /// <summary>
        /// Adds the toolbar button and attaches the existing ShowFeedbackView command on the root
        /// workitem that will be called when the toolbar (or main menu for that matter) button is clicked.
        /// Such is the power of CAB, we could also assign this push button's command to any other button
        /// or command via codebehind or XML files.
        /// </summary>
        private void AddToolBarButtons()
        {
            // Relies on Load having added "FeedbackController" first, and on "ShowFeedbackView",
            // "ShellToolStrip" and "CommonControlsController" already being in the root WorkItem.
            ToolStripButton toolBarButton = null;

            //create the push button
            toolBarButton = new ToolStripButton("Feedback");
            toolBarButton.Image = RootWorkItem.Services
                                .Get<PELNERIX.Common.Services.ImageService>()
                                .GetEmbeddedImage("Email16x16.bmp");

            toolBarButton.ToolTipText = "View the feedback viewer panel.";
            //attach the existing command
            RootWorkItem.Commands["ShowFeedbackView"].AddInvoker(toolBarButton, "Click");

            //add the button directly into the RootWorkItem shell for display.
            RootWorkItem.UIExtensionSites["ShellToolStrip"].Add<ToolStripButton>(toolBarButton);
            // This handler and the command invoker attached above both run on each click.
            toolBarButton.Click += new EventHandler(RootWorkItem.Items.Get<PELNERIX.CommonControls.CommonControlsController>("CommonControlsController").OnToolBarButtonClick);

            //Set the property to display or hide button when the smart part is enabled or disabled
            RootWorkItem.Items.Get<FeedbackModuleController>("FeedbackController").MyToolStripButton = toolBarButton;
        }

        /// <summary>
        /// Adds the main menu item to the RootWorkItem for a module that we know is present.
        /// </summary>
        private void AddMainMenuItems()
        {
            ToolStripMenuItem toolStripMenuItem = null;

            //create the menu item
            toolStripMenuItem = new ToolStripMenuItem("Feedback Viewer");
            // Uses the same image, command and extra Click handler as the toolbar button, so the
            // View menu entry acts like the button.
            toolStripMenuItem.Image = RootWorkItem.Services
                                .Get<PELNERIX.Common.Services.ImageService>()
                                .GetEmbeddedImage("Email16x16.bmp");
            //add the menu item directly into the RootWorkItem shell for display.
            RootWorkItem.UIExtensionSites["viewToolStripMenuItem"].Add<ToolStripMenuItem>(toolStripMenuItem);
            
            //add the event handler on click to simulate the toolbar button click
            toolStripMenuItem.Click += new EventHandler(RootWorkItem.Items.Get<PELNERIX.CommonControls.CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            
            //attach the existing command
            RootWorkItem.Commands["ShowFeedbackView"].AddInvoker(toolStripMenuItem, "Click");
        }

        #endregion
    }
}
