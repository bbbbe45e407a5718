/*
 * Routes auction detail requests from the shell to one child work item registered under the ID
 * "AuctionDetail". The request event stores the chosen auctions in the root work item's shared
 * state under "SelectedAuctions", creates the child on the first request and reuses it afterwards,
 * then runs it in "RightWorkSpace". The close and show commands only look up that child and never
 * create it, so they do nothing useful until a request has arrived.
 */
using System;
using System.Windows.Forms;
using PELNERIX.Common.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Constants;
using PELNERIX.AuctionDetailModule.WorkItems;
using PELNERIX.CommonControls;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.ObjectBuilder;
namespace PELNERIX.AuctionDetailModule {
    public class AuctionDetailController : Controller
    {
        /// <summary>
        /// Set once by the constructor; every handler below dereferences it without a null check.
        /// </summary>
        private WorkItem _rootWorkItem;
        /// <summary>
        /// The RootWorkItem from the Shell is injected via the constructor
        /// </summary>
        public WorkItem RootWorkItem
        {
            get
            {
                return _rootWorkItem;
            }
            set
            {
                _rootWorkItem = value;
            }
        }
        /// <summary>
        /// ObjectBuilder builds the controller through this constructor and supplies the shell's
        /// root WorkItem for the Dependency parameter.
        /// </summary>
        [InjectionConstructor]    
        public AuctionDetailController( [Dependency] WorkItem rootWorkItem )
        {
            RootWorkItem = rootWorkItem;
        }
        /// <summary>
        /// Handle the AuctionDetailViewDisplayHandler subscription
        /// </summary>
        [EventSubscription("topic://PELNERIX/AuctionDetailViewRequested")]
        public void OnAuctionDetailViewRequested(object sender, DataEventArgs<AuctionItem[]> e)
        {
            //add result to state
            RootWorkItem.State["SelectedAuctions"] = e.Data;
            //instantiate the detail work item
            AuctionDetailWorkItem adwi = RootWorkItem.WorkItems.Get<AuctionDetailWorkItem>("AuctionDetail") ??
                                                RootWorkItem.WorkItems.AddNew<AuctionDetailWorkItem>("AuctionDetail");
            //add detail views
            adwi.Run(RootWorkItem.Workspaces["RightWorkSpace"]);
            //get alerter
            RootWorkItem.Services.Get<AlerterService>().StatusAlert("Auction Detail Viewer (Activated)");
        }
        [CommandHandler("CloseAllDetailViews")]
        public void OnCloseAllDetailViews(object sender, EventArgs e)
        {
           // Get without AddNew, so closing never creates the detail work item.
           AuctionDetailWorkItem adwi = RootWorkItem.WorkItems.Get<AuctionDetailWorkItem>("AuctionDetail");
           // If no request has created the work item yet, nothing is cleared and no status alert
           // is shown.
           if (adwi != null)
           {
               adwi.ClearAllDetailViews();
               //get alerter
               RootWorkItem.Services.Get<AlerterService>().StatusAlert("Auction Detail Viewer (Closed)");
           }
        }
        [CommandHandler("ShowDetailsViews")]
        public void OnShowDetailsViews(object sender, EventArgs e)
        {
            AuctionDetailWorkItem adwi = RootWorkItem.WorkItems.Get<AuctionDetailWorkItem>("AuctionDetail");
            // The work item is missing until the first request event, so the user is told how to
            // open details instead of getting an empty viewer.
            if (adwi == null)
            {
                RootWorkItem.Services.Get<AlerterService>().StatusAlert("No detail views are currently selected. Select the auction items from the list, right click and select \"view details\" from the context menu");
                return;
            }
            // Runs in the same workspace the request handler uses.
            adwi.Run(RootWorkItem.Workspaces["RightWorkSpace"]);
            //find the tool bar
            CommonControlsController cc = RootWorkItem.Items.Get<CommonControlsController>("CommonControlsController");
            // Looked up by ID; if no such item is registered, the click is not forwarded to the
            // toolbar.
            if (cc != null)
            {
                cc.OnToolBarButtonClick(sender, e);
            }
        }
    }
}
