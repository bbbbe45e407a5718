/*
 * Registers the watch module with the root work item at start-up, unless the licensing check stops
 * it. Load checks trial and license state, adds a WatchController and two child work items, then
 * builds a toolbar button and two menu entries. Each button and menu item is bound by name to a
 * command on the root work item, so a click runs whatever is registered for that command. Two of
 * them also call the shared CommonControlsController.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using PELNERIX.CommonControls;
using PELNERIX.Common;
using PELNERIX.Common.Services;
using System.Windows.Forms;
using PELNERIX.WatchModule.WorkItems;
using PELNERIX.Common.Helpers;

namespace PELNERIX.WatchModule
{
    public class WatchModuleInit : ModuleInit    {
        #region constructor
        /// <summary>
        /// The object builder calls this and supplies the root work item as a service. All later
        /// lookups of items, services, commands and UI sites go through it.
        /// </summary>
        [InjectionConstructor]
        public WatchModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }
        #endregion
        #region properties
        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }
        #endregion
        #region overrides
        /// <summary>
        /// If this returns early, base.Load is skipped, and none of the module's items, work items,
        /// command invokers or UI entries are created.
        /// </summary>
        public override void Load()
        {
            // && binds tighter than ||, so the module stays unloaded in two cases. One is a user
            // who is not authenticated with fewer than one trial day left, for example 0. The
            // other is an authenticated user with no license key. An unauthenticated user with
            // trial days left, or an authenticated one with a key, passes.
            if (ConnectivityAndAuthentication.TrialDaysRemaining < 1 && !ConnectivityAndAuthentication.IsAuthenticated
                || ConnectivityAndAuthentication.IsAuthenticated && string.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey))
            {
                return;
            }
            base.Load();

            frmSplash splash = RootWorkItem.Items.Get<frmSplash>("Splash");
            // The splash is optional. When no item named Splash is registered, the message is
            // skipped.
            if (splash != null) splash.ShowDisplayText("Loading Watch Module. Please Wait...");

            // The controller must be registered before AddToolBarButtons runs, because that method
            // fetches it by this name to hand it the new button.
            RootWorkItem.Items.AddNew<WatchController>("WatchController");

            RootWorkItem.WorkItems.AddNew<WatchListWorkItem>("WatchList");
            RootWorkItem.WorkItems.AddNew<WatchNavigatorWorkItem>("WatchNavigation");
 
            AddToolBarButtons();
            AddMainMenuItems();
        }
        #endregion
        #region helper
        /// <summary>
        /// Creates the Watches button and binds its Click to the ShowWatchViews command. It places
        /// the button on the ShellToolStrip site and gives it to the WatchController.
        /// </summary>
        private void AddToolBarButtons()
        {
            ToolStripButton button = null;

            button = new ToolStripButton("Watches");
            button.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Eyes16x16.bmp");
            button.ToolTipText = "View Your Watched Auctions";

            RootWorkItem.Commands["ShowWatchViews"].AddInvoker(button, "Click");
            RootWorkItem.UIExtensionSites["ShellToolStrip"].Add(button);
            // Click now has two subscribers: the command invoker added above, then the
            // controller's OnToolBarButtonClick.
            button.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);

            // Relies on Load having added the WatchController under exactly this name.
            RootWorkItem.Items.Get<WatchController>("WatchController").MyToolStripButton = button;            

        }
        /// <summary>
        /// Builds a Watches submenu under the action menu site, with four items each bound to its
        /// own command. It also adds a second Watches item under the view menu that runs
        /// ShowWatchViews.
        /// </summary>
        private void AddMainMenuItems()
        {
            // One variable is reused for every entry; each new instance is added to its parent
            // before the variable is reassigned.
            ToolStripMenuItem menuItem = null;
            ToolStripMenuItem myMainMenuItem = new ToolStripMenuItem("Watches");
            myMainMenuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Eyes16x16.bmp");
            //clear all
            menuItem = new ToolStripMenuItem("Clear All");
            menuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Erase16x16.bmp");
            RootWorkItem.Commands["ClearAllWatchedItems"].AddInvoker(menuItem, "Click");
            myMainMenuItem.DropDownItems.Add(menuItem);
            //refresh all
            menuItem = new ToolStripMenuItem("Refresh All");
            menuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Eyes16x16.bmp");
            RootWorkItem.Commands["RefreshAllWatchedItems"].AddInvoker(menuItem, "Click");
            myMainMenuItem.DropDownItems.Add(menuItem);
            //select columns
            menuItem = new ToolStripMenuItem("Select Watch List Columns");
            menuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Tool16x16.bmp");
            RootWorkItem.Commands["SelectWatchListColumns"].AddInvoker(menuItem, "Click");
            myMainMenuItem.DropDownItems.Add(menuItem);

            //import seller
            menuItem = new ToolStripMenuItem("Import auctions by Seller Name");
            menuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Add16x16.bmp");
            RootWorkItem.Commands["ShowImportBySellerView"].AddInvoker(menuItem, "Click");
            myMainMenuItem.DropDownItems.Add(menuItem);


            //add To Shell
            RootWorkItem.UIExtensionSites["actionToolStripMenuItem"].Add( myMainMenuItem);



            //add to view
            menuItem = new ToolStripMenuItem("Watches");
            menuItem.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Eyes16x16.bmp");
            RootWorkItem.UIExtensionSites["viewToolStripMenuItem"].Add(menuItem);
            // Here the controller handler is attached before the command invoker, the other way
            // round from the toolbar button. Both run on every click.
            menuItem.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);
            RootWorkItem.Commands["ShowWatchViews"].AddInvoker(menuItem, "Click");

        }
        #endregion

        #region members

        WorkItem _rootWorkItem;

        #endregion
    }
}
