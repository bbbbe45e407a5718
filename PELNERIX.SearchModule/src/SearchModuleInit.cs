/*
 * Registers the search feature with the host shell when the module loads. Load first checks trial
 * and license state, then updates the splash text and creates the search controller. It then adds
 * a toolbar button and menu entries wired to shared commands, and finally starts the search
 * navigator in the left workspace. Everything is read from or registered in the injected root work
 * item, so the named items, commands, extension sites and workspace it uses must already exist
 * there.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using System.Windows.Forms;
using System.Drawing;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Services;

namespace PELNERIX.SearchModule
{
    public class SearchModuleInit : ModuleInit
    {
        /// <summary>
        /// Root work item that every lookup and registration in this module goes through.
        /// </summary>
        private WorkItem _rootWorkItem;
        public WorkItem RootWorkItem
        {
            get
            {
                return _rootWorkItem;
            }
            set
            {
                this._rootWorkItem = value;
            }
        }

        /// <summary>
        /// ObjectBuilder builds the module through this constructor and supplies the root work item
        /// as a service dependency.
        /// </summary>
        [InjectionConstructor()]
        public SearchModuleInit( [ServiceDependency] WorkItem rootWorkItem)
        {

            this.RootWorkItem = rootWorkItem;
        }

        public override void Load()
        {

            // Stops loading without adding any UI when the trial is used up and the user is not
            // authenticated; for example, 0 days remaining and not authenticated returns here,
            // while an authenticated user passes this check whatever the day count.
            if (PELNERIX.Common.Helpers.ConnectivityAndAuthentication.TrialDaysRemaining < 1 && !Common.Helpers.ConnectivityAndAuthentication.IsAuthenticated)
            {
                return;
            }
            // An authenticated user without a license key also gets no search module.
            if (Common.Helpers.ConnectivityAndAuthentication.IsAuthenticated && string.IsNullOrEmpty(Common.Helpers.ConnectivityAndAuthentication.LicenseKey))
                return;

            // The base load runs only once both checks have passed.
            base.Load();

            // The splash form may not be registered, so its text is updated only when it is found.
            Common.frmSplash sp = this.RootWorkItem.Items.Get<Common.frmSplash>("Splash");
            if (sp != null)
                sp.ShowDisplayText("Loading Search Module. Please Wait...");

            // This command creates an instance of the controller.
            this.RootWorkItem.Items.AddNew<SearchController>("SearchController");
            //Add buttons to the top toolbar 
            AddToolBarButtons();

            //Add buttons to the main top menu
            AddMainMenuItems();

            // The navigator is created last, after the controller and commands are in place, and
            // is run in the workspace registered as "LeftWorkSpace".
            this.RootWorkItem.WorkItems.AddNew<WorkItems.SearchNavigatorWorkItem>("SearchNavigator");
            RootWorkItem.Items.Get<WorkItems.SearchNavigatorWorkItem>("SearchNavigator").Run(RootWorkItem.Workspaces["LeftWorkSpace"]);


        }

        /// <summary>
        /// This function Add buttons to the top toolbar 
        /// </summary>
        private void AddToolBarButtons()
        {
            ToolStripButton toolStripButton = null;
            toolStripButton = new ToolStripButton("Searches");
            // The button's image is read from the shared image service.
            toolStripButton.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Search16x16.bmp");
            toolStripButton.ToolTipText = "View Your Saved Searches";
            // Clicking the button executes the "ShowSearchViews" command.
            RootWorkItem.Commands["ShowSearchViews"].AddInvoker(toolStripButton, "Click");
            RootWorkItem.UIExtensionSites["ShellToolStrip"].Add(toolStripButton);
            // The same click also goes to the common controls controller's handler, so one click
            // reaches both that handler and the command.
            toolStripButton.Click += new EventHandler(this.RootWorkItem.Items.Get<PELNERIX.CommonControls.CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            // The controller keeps the button, so the controller must be created before this
            // method runs, as Load does.
            this.RootWorkItem.Items.Get<SearchController>("SearchController").MyToolStripButton = toolStripButton;
        }

        /// <summary>
        /// This function Add buttons to the main top menu
        /// </summary>
        private void AddMainMenuItems()
        {
            ToolStripMenuItem newMenuItem = null;

            // Parent menu item; the four command items below become its drop-down entries.
            ToolStripMenuItem searchesMenuItem = new ToolStripMenuItem("Searches");
            searchesMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Search16x16.bmp");
            
            // The newMenuItem variable is reused for each child item, and each item is bound to
            // its command before being added.
            newMenuItem = new ToolStripMenuItem("Create New");
            newMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Add16x16.bmp");
            RootWorkItem.Commands["NewSearh"].AddInvoker(newMenuItem, "Click");
            searchesMenuItem.DropDownItems.Add(newMenuItem);

            newMenuItem = new ToolStripMenuItem("Execute All");
            newMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Search16x16.bmp");
            RootWorkItem.Commands["SearchAllNow"].AddInvoker(newMenuItem, "Click");
            searchesMenuItem.DropDownItems.Add(newMenuItem); 


            newMenuItem = new ToolStripMenuItem("Clear All Results");
            newMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Erase16x16.bmp");
            RootWorkItem.Commands["ClearAllSearchResults"].AddInvoker(newMenuItem, "Click");
            searchesMenuItem.DropDownItems.Add(newMenuItem);

            newMenuItem = new ToolStripMenuItem("Select Result List Columns");
            newMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Tool16x16.bmp");
            RootWorkItem.Commands["SelectSearchListColumns"].AddInvoker(newMenuItem, "Click");
            searchesMenuItem.DropDownItems.Add(newMenuItem); 
            
            // The finished submenu is placed under the "actionToolStripMenuItem" extension site.
            RootWorkItem.UIExtensionSites["actionToolStripMenuItem"].Add(searchesMenuItem);

            // The View menu entry mirrors the toolbar button, with the same click handler and the
            // "ShowSearchViews" command.
            newMenuItem = new ToolStripMenuItem("Searches");
            newMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Search16x16.bmp");
            RootWorkItem.UIExtensionSites["viewToolStripMenuItem"].Add(newMenuItem);
            newMenuItem.Click += new EventHandler(this.RootWorkItem.Items.Get<PELNERIX.CommonControls.CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            RootWorkItem.Commands["ShowSearchViews"].AddInvoker(newMenuItem, "Click");
        }
    }
}
