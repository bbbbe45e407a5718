/*
 * Imports all auctions of one seller into the watch list, page by page. A start from the view
 * creates one FullSellerDetail, remembers it and queues it on the eBay web queue. Each finished
 * page comes back through the ImportBySellerIDFinished topic on the UI thread. There the same
 * object is either queued again with the next page number or, once its auction count reaches the
 * total, handed to the watched auctions service. Run must be called before importing, because it
 * creates the view that the IsImporting property writes to.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;
using PELNERIX.Common.Services;
using PELNERIX.Common.DataObjects;
using PELNERIX.WatchModule.Interfaces;

namespace PELNERIX.WatchModule.WorkItems
{
    public class ImportSellerAuctionsWorkItem :WorkItem
    {
        #region constants
        private const string ViewName = "ImportSellersView";

        #endregion
        #region members
        private Microsoft.Practices.CompositeUI.SmartParts.IWorkspace _targetWorkSpace;
        private IImportAuctionsBySellerView _importSellerView;
        private WatchedAuctionsService _watchedAuctionService;
        private EbayWebQueueService _ebayWebQueueService;
        /// <summary>
        /// True from a start until a finish, an error, a lack of space or a stop request. While it
        /// is false, a returned page is not queued again.
        /// </summary>
        private bool _isImporting;
        /// <summary>
        /// Set on each start and not cleared in this class. It is null until the first start, so
        /// events that arrive before then are ignored by the identity check.
        /// </summary>
        private FullSellerDetail _importRequest;

        #endregion
        #region properties
        private Microsoft.Practices.CompositeUI.SmartParts.IWorkspace TargetWorkSpace
        {
          get { return _targetWorkSpace; }
          set { _targetWorkSpace= value; }
        }

        private IImportAuctionsBySellerView ImportSellerView
        {
          get { return _importSellerView; }
          set { _importSellerView = value; }
        }
        [ServiceDependency]
        public WatchedAuctionsService WatchedAuctionService
        {
          get { return _watchedAuctionService; }
          set { _watchedAuctionService = value; }
        }
        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService
        {
          get { return _ebayWebQueueService; }
          set { _ebayWebQueueService = value; }
        }

        /// <summary>
        /// The setter mirrors the flag to the view, so ImportSellerView must already have been
        /// created by Run.
        /// </summary>
        private bool IsImporting
        {
          get { return _isImporting; }
          set 
          { 
              _isImporting = value;
              ImportSellerView.IsImporting = value;
          }
        }
        #endregion
        #region event subscriptions

        /// <summary>
        /// Checks run in a fixed order: free spaces, then error, then completion, then stop. A stop
        /// request therefore does not prevent a page that completes the import from being added to
        /// the watch list.
        /// </summary>
        [EventSubscription("topic://PELNERIX/ImportBySellerIDFinished",ThreadOption.UserInterface)]
        public void OnImportBySellerIDFinished(object sender, DataEventArgs<FullSellerDetail> e)
        {
            // Pages of an import that was stopped and replaced by a newer one are dropped.
            if (e.Data != _importRequest) return;
            // With no free watch spaces, the import ends before this page's auctions are added or
            // another page is queued.
            if (this.WatchedAuctionService.FreeSpaces <= 0)
            {
                IsImporting = false;
                this.ImportSellerView.Status = "No free watch spaces available";
                return;
            }

            if (e.Data.HasError)
            {
                IsImporting = false;
                this.ImportSellerView.Status = string.Format("Error: {0}", e.Data.ErrorMsg);
                return;
            }
            // A seller name joins the saved list only after a page returns without error, and it
            // goes first so the newest name leads.
            if (!Common.Settings.Default.Seller_Names.Contains(e.Data.Name))
            {
                Common.Settings.Default.Seller_Names.Insert(0, e.Data.Name);
                this.ImportSellerView.SellerNames = Common.Settings.Default.Seller_Names;
            }
            // Completion is when the collected count equals the total. For example, with a total
            // of 250, counts of 100 and 200 cause a requeue and a count of 250 finishes. Only here
            // are the auctions added to the watch list, all in one call.
            if (e.Data.Auctions.Count == e.Data.TotalAuctions)
            {
                IsImporting = false;
                this.ImportSellerView.Status = string.Format("Import Finished For Seller '{0}' - {1} auctions imported", e.Data.Name, e.Data.Auctions.Count);
                WatchedAuctionService.AddAuctionsToWatch(e.Data.Auctions.ToArray());


                return;
            }


            if (!IsImporting)
            {
                ImportSellerView.Status = "Import Stopped";
                return;
            }
            // The same object is requeued with the next page number, which keeps the identity
            // check at the top true for its reply.
            e.Data.PageNumber += 1;
            this.EbayWebQueueService.Enqueue(e.Data);
            ImportSellerView.Status = string.Format("{0} of {1} auctions imported", e.Data.Auctions.Count, e.Data.TotalAuctions);

        }

        #endregion


        #region public
        /// <summary>
        /// The view is created, wired and registered only on the first call. Later calls show the
        /// same instance, which keeps its status and seller list.
        /// </summary>
        public void Run(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspace)
        {
            TargetWorkSpace = workspace;
            if (ImportSellerView == null)
            {
                Items.Add(new Views.ImportSellerAuctions(), ViewName);
                ImportSellerView = Items.Get<IImportAuctionsBySellerView>(ViewName);

                ImportSellerView.StartImport += new EventHandler(view_StartImport);
                ImportSellerView.StopImport += new EventHandler(view_StopImport);
                ImportSellerView.Cancel += new EventHandler(ImportSellerView_Cancel);
                ImportSellerView.SellerNames = Common.Settings.Default.Seller_Names;
            }

            TargetWorkSpace.Show(ImportSellerView);
        }

        /// <summary>
        /// Cancel only hides the view. The work item keeps it, and IsImporting is unchanged, so an
        /// import in progress continues to handle pages.
        /// </summary>
        void ImportSellerView_Cancel(object sender, EventArgs e)
        {
            this.TargetWorkSpace.Hide(this.ImportSellerView);
        }
        #endregion
        #region events

        /// <summary>
        /// Stopping does not withdraw the queued request. Its reply still arrives and is handled,
        /// and only then is no further page queued.
        /// </summary>
        void view_StopImport(object sender, EventArgs e)
        {
            IsImporting = false;
            ImportSellerView.Status = "Import Stop Requested";
        }
        /// <summary>
        /// Each start makes a new request object that replaces the previous one. A start during an
        /// import therefore abandons the earlier import, whose late pages fail the identity check.
        /// </summary>
        void view_StartImport(object sender, EventArgs e)
        {
            string sellerName = ImportSellerView.SelectedSellerName;
            FullSellerDetail req = new FullSellerDetail(sellerName, 1000000);
            _importRequest = req;
            EbayWebQueueService.Enqueue(req);
            IsImporting = true;
            ImportSellerView.Status = "Import Started for seller " + sellerName;
            // A saved name is moved to the front here; a new one is added when the first page
            // returns without error.
            if (Common.Settings.Default.Seller_Names.Contains(sellerName))
            {
               Common.Settings.Default.Seller_Names.Remove(sellerName);
               Common.Settings.Default.Seller_Names.Insert(0, sellerName);
            }

        }
        #endregion
    }
}
