/*
 * Loads the auction detail module only when the trial or license state allows it. When allowed, it
 * runs the base load, updates the splash screen text if a splash form is registered in the root
 * work item, and then creates an AuctionDetailController among the root work item's items.
 */
using System;
using Microsoft.Practices.CompositeUI;
using PELNERIX.AuctionDetailModule.WorkItems;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common;
using PELNERIX.Common.Helpers;

namespace PELNERIX.AuctionDetailModule
{
    public class AuctionDetailInit: ModuleInit
    {
        #region fields
        WorkItem _rootWorkItem;
        #endregion fields

        #region properties

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        #endregion properties

        [InjectionConstructor]
        public AuctionDetailInit([ServiceDependency] WorkItem rootWorkItem)
        {
            RootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            // Load returns early in two cases: an expired trial (fewer than 1 day left) on an
            // unauthenticated session, or an authenticated session with no license key.
            if ((ConnectivityAndAuthentication.TrialDaysRemaining < 1 && !ConnectivityAndAuthentication.IsAuthenticated)
                || (ConnectivityAndAuthentication.IsAuthenticated && String.IsNullOrEmpty(ConnectivityAndAuthentication.LicenseKey)))
                    return;

            
            base.Load();
            frmSplash frmSplash = RootWorkItem.Items.Get<frmSplash>("Splash");
            if (frmSplash != null)
            {
                frmSplash.ShowDisplayText("Loading Auction Detail Module. Please Wait...");
            }

            RootWorkItem.Items.AddNew<AuctionDetailController>();
        }
    }
}
