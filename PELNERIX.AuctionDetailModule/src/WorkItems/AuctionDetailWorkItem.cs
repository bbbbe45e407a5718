/*
 * Opens selected auctions as tabs in a shared tab container and manages the shell toolbar buttons
 * that go with them. Run reads the selection from the root work item's state and creates the tab
 * container on first use. It opens or reuses one detail view per auction id and shows the
 * container in the given workspace. Views close through the CloseDetailView event or
 * ClearAllDetailViews, and both go through RemoveView. When RemoveView closes the last tab, it
 * hides the container and takes the toolbar buttons away; the next Run adds them again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using System.Drawing;
using System.Windows.Forms;
using PELNERIX.AuctionDetailModule.Views;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.CommonControls;
using Microsoft.Practices.CompositeUI.WinForms;
using PELNERIX.Common.Services;
using PELNERIX.Common.Helpers;

namespace PELNERIX.AuctionDetailModule.WorkItems
{
    public class AuctionDetailWorkItem : WorkItem
    {
        #region constants
        /// <summary>
        /// Each view's item key is this prefix plus the auction id. That keeps one view per auction
        /// and lets OnCloseDetailView find a view from an id alone.
        /// </summary>
        const string DetailViewName = "DetailView_";
        const string TabViewName = "TabDetailView";
        const int TabTitleLength = 15;
        const int MaxTabs = 10;
        #endregion constants

        #region fields
        /// <summary>
        /// Holds the separator, the Details button and the Close All button, in that order. Run and
        /// RemoveToolBarObjects rely on index 1 and index 2. Null means the buttons are not on the
        /// toolbar.
        /// </summary>
        object[] _toolBarObjects;
        IWorkspace _parentWorkspace;
        #endregion fields

        #region properties
        IWorkspace ParentWorkspace
        {
            get { return _parentWorkspace; }
            set { _parentWorkspace = value; }
        }
        #endregion properties

        #region public methods

        public void Run(IWorkspace workspace)
        {

            #region init
            ParentWorkspace = workspace;
            // Run expects the root state entry "SelectedAuctions" to hold an AuctionItem array.
            AuctionItem[] selectedAuctions = (AuctionItem[])RootWorkItem.State["SelectedAuctions"];
            // The container is created and its tab workspace registered once. Later runs reuse it,
            // even after RemoveView has closed it.
            AuctionDetailTabs cont = Items.Get<AuctionDetailTabs>(TabViewName);
            if(cont == null)
            {
                cont = Items.AddNew<AuctionDetailTabs>(TabViewName);
                Workspaces.Add(cont.tabWorkspace1, "DetailTabbedWorkSpace");
            }
            
            // RemoveToolBarObjects sets the field to null when the last tab closes, so this check
            // adds the buttons again on the next Run.
            if(_toolBarObjects == null)
            {
                AddToolBarObjects();
            }


            #endregion init

            ((ToolStripButton)_toolBarObjects[1]).Checked = true;
            TabWorkspace tw = (TabWorkspace)Workspaces["DetailTabbedWorkSpace"];
            
            // At most MaxTabs of the selected auctions are processed per call; any beyond the
            // tenth are ignored.
            for (int i = 0; i < MaxTabs && i < selectedAuctions.Length; ++i)
            {
                AuctionItem auction = selectedAuctions[i];
                string controlName = DetailViewName + auction.Id;
                // Example: a 24-character title "Vintage Oak Writing Desk" becomes "Vintage Oak
                // Wri...". The full title is still used for the smart part description and the
                // tooltip.
                string title = auction.Title.Length > TabTitleLength ? auction.Title.Substring(0, TabTitleLength) + "..." : auction.Title;
                AuctionDetailView detailView = Items.Get<AuctionDetailView>(controlName);

                // only opens a tab if the tab does not exist (no dupes)
                if (detailView == null)
                {
                    detailView = Items.AddNew<AuctionDetailView>(controlName);
                    detailView.AuctionItem = auction;
                } 
                SmartPartInfo info = new SmartPartInfo(title, auction.Title);
                // Show makes this view's tab the selected one, so the tooltip set next lands on
                // the tab just shown.
                tw.Show(detailView, info);
                tw.SelectedTab.ToolTipText = auction.Title;

                // Once the tab count passes MaxTabs, the oldest smart part is closed and removed,
                // so the strip keeps at most MaxTabs tabs after each step.
                if (tw.TabCount > MaxTabs)
                {
                    // The first registered smart part is treated as the oldest tab.
                    AuctionDetailView detail = (AuctionDetailView)Workspaces["DetailTabbedWorkSpace"].SmartParts[0];
                    Workspaces["DetailTabbedWorkSpace"].Close(detail);
                    Items.Remove(detail);

                }
            }
            ParentWorkspace.Show(cont);

        }

        /// <summary>
        /// The event data is an auction id. An id with no open view yields null, which RemoveView
        /// ignores.
        /// </summary>
        [EventSubscription("topic://PELNERIX/CloseDetailView")]
        public void OnCloseDetailView(object sender, DataEventArgs<string> e)
        {
            RemoveView(Items.Get<AuctionDetailView>(DetailViewName + e.Data));
        }
        /// <summary>
        /// Each removal goes through RemoveView, so removing the last view also closes the
        /// container and removes the toolbar buttons.
        /// </summary>
        public void ClearAllDetailViews()
        {
            foreach (AuctionDetailView av in Items.FindByType(typeof(AuctionDetailView)))
            {
                RemoveView(av);
            }
        }

        #endregion public methods
        #region private methods
        /// <summary>
        /// Closes the view's tab and drops the view from Items, so a later Run for the same auction
        /// creates a new view.
        /// </summary>
        private void RemoveView(AuctionDetailView detailView)
        {
            if(detailView == null) return;

            Workspaces["DetailTabbedWorkSpace"].Close(detailView);
            Items.Remove(detailView);
            // The container stays in Items after being closed here, so Run can show it again
            // without recreating it.
            if (((TabWorkspace)Workspaces["DetailTabbedWorkSpace"]).TabCount == 0)
            {
                ParentWorkspace.Close(Items.Get<AuctionDetailTabs>(TabViewName));
                RemoveToolBarObjects();
            }
        }
        /// <summary>
        /// Builds the buttons only when none exist and binds them to the root commands. The Details
        /// button also forwards its clicks to the common controls controller.
        /// </summary>
        private void AddToolBarObjects()
        {

            if (_toolBarObjects == null)
            {
                ToolStripSeparator ts = new ToolStripSeparator();
                ToolStripButton detailsButton = null;
                detailsButton = new ToolStripButton("Details");
                detailsButton.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("Tablet16x16.bmp");
                detailsButton.ToolTipText = "View The Auction Detail Views";
                detailsButton.Checked = true;
                RootWorkItem.Commands["ShowDetailsViews"].AddInvoker(detailsButton, "Click");
                detailsButton.Click += new EventHandler(RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController").OnToolBarButtonClick);

                ToolStripButton closeButton = new ToolStripButton("Close All");
                closeButton.ToolTipText = "Close All Auction Detail Views";
                closeButton.Image = RootWorkItem.Services.Get<ImageService>().GetEmbeddedImage("TabletCross16x16.bmp");
                RootWorkItem.Commands["CloseAllDetailViews"].AddInvoker(closeButton, "Click");
                _toolBarObjects = new object[] { ts, detailsButton, closeButton};
            }
            // Items are added in array order, so the separator comes before both buttons on the
            // shell toolbar.
            foreach (object o in _toolBarObjects)
            {
                if (o is ToolStripSeparator)
                {
                    RootWorkItem.UIExtensionSites["ShellToolStrip"].Add<ToolStripSeparator>((ToolStripSeparator)o);
                }
                if (o is ToolStripButton)
                {
                    RootWorkItem.UIExtensionSites["ShellToolStrip"].Add<ToolStripButton>((ToolStripButton)o);
                }
            }
        }
        private void RemoveToolBarObjects()
        {
            if (_toolBarObjects == null) return;

            foreach (object o in _toolBarObjects)
            {
                RootWorkItem.UIExtensionSites["ShellToolStrip"].Remove(o);
            }
            // Unbinding the invokers detaches these buttons from the root commands; clearing the
            // field then makes the next Run build new buttons.
            RootWorkItem.Commands["ShowDetailsViews"].RemoveInvoker(_toolBarObjects[1], "Click");
            RootWorkItem.Commands["CloseAllDetailViews"].RemoveInvoker(_toolBarObjects[2], "Click");
            _toolBarObjects = null;

        }


        #endregion private methods
    }
}
