/*
 * Adds the common controls to the shell when the module loads, unless the license check fails, in
 * which case nothing is registered. Load registers the shared CommonControlsController, then adds
 * a Start toolbar button and a Start Page menu item, then creates the browser and start-up child
 * work items and runs each in its workspace. The order matters: both UI helpers look the
 * controller up by its name, and each child work item is fetched by name right after it is added.
 * Both UI elements invoke the ShowStartUpViews command and also call the controller's click
 * handler directly.
 */
using System;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using PELNERIX.Common.Services;
using PELNERIX.CommonControls.WorkItems;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common;
using PELNERIX.Common.Helpers;

namespace PELNERIX.CommonControls
{
    public class CommonControlsModuleInit : ModuleInit
    {
        private WorkItem _rootWorkItem;

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        /// <summary>
        /// The container supplies the root work item, and every lookup in this class goes through
        /// it.
        /// </summary>
        [InjectionConstructor]
        public CommonControlsModuleInit ( [ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Load stops early in two cases: an unauthenticated user with a trial-day count below 1
        /// (for example 0), or an authenticated user with a null or empty license key. An
        /// unauthenticated user with 5 trial days left still loads.
        /// </summary>
        public override void Load()
        {
            //dont load if no license
            if ((ConnectivityAndAuthentication.TrialDaysRemaining < 1 && !ConnectivityAndAuthentication.IsAuthenticated) || 
                (ConnectivityAndAuthentication.IsAuthenticated && String.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey)))
                return;

            base.Load();

            // The splash may not be registered, so the text is shown only when the lookup finds
            // it.
            frmSplash splash = RootWorkItem.Items.Get<frmSplash>("Splash");

            //display text on splash
            if (splash != null)
            {
                splash.ShowDisplayText("Loading Common Controls Module. Please Wait...");
            }

            // This must come before AddToolBarButtons and AddMainMenuItems, because both fetch the
            // controller by this name to wire up their Click handlers.
            this.RootWorkItem.Items.AddNew<CommonControlsController>("CommonControlsController");

            AddToolBarButtons();

            AddMainMenuItems();

            RootWorkItem.WorkItems.AddNew<BrowserWorkItem>("Browser");

            RootWorkItem.WorkItems.AddNew<StartUpWorkItem>("StartUp");

            //load up web browser which is displayed in the bottom of mdi
            RootWorkItem.Items.Get<BrowserWorkItem>("Browser").Run(RootWorkItem.Workspaces["BottomWorkSpace"]);

            //open the start up page
            RootWorkItem.Items.Get<StartUpWorkItem>("StartUp").Run(RootWorkItem.Workspaces["RightWorkSpace"]);
        }

        private void AddToolBarButtons()
        {
            ToolStripButton toolBarButton = null;

            //add button to menu bar. allows us to display the start page if required
            toolBarButton = new ToolStripButton("Start");
            toolBarButton.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Start16x16.bmp");
            toolBarButton.ToolTipText = "View The PELNERIX Start Page";
            // The button starts checked, matching the start page opened at the end of Load.
            toolBarButton.Checked = true;
            RootWorkItem.Commands["ShowStartUpViews"].AddInvoker(toolBarButton, "Click");

            RootWorkItem.UIExtensionSites["ShellToolStrip"].Add<ToolStripButton>(toolBarButton);

            //attach the event to the click event of the button
            toolBarButton.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            // The controller keeps this button instance, so this must run after the button is
            // created.
            RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").MyToolStripButton = toolBarButton;
        }

        private void AddMainMenuItems()
        {
            ToolStripMenuItem menuItem = null;

            menuItem = new ToolStripMenuItem("Start Page");
            menuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Start16x16.bmp");
            
            RootWorkItem.UIExtensionSites["viewToolStripMenuItem"].Add<ToolStripMenuItem>(menuItem);
            menuItem.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            // The menu item follows the same pattern as the toolbar button, so a click fires both
            // the command and the controller handler.
            RootWorkItem.Commands["ShowStartUpViews"].AddInvoker(menuItem, "Click");
        }
    }
}
