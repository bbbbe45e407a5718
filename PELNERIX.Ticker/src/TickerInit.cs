/*
 * A module initializer that decides at load time whether the ticker module starts. It gets the
 * root WorkItem by injection, skips loading on licensing conditions, then updates an optional
 * splash screen and adds a new TickerWorkItem to the root WorkItem under "Ticker".
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Ticker.WorkItems;

namespace PELNERIX.Ticker
{
    public class TickerInit : ModuleInit
    {
        private WorkItem _rootWorkItem;

        public WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        /// <summary>
        /// The container supplies the root WorkItem as a service dependency through this
        /// constructor.
        /// </summary>
        [InjectionConstructor()]
        public TickerInit([ServiceDependency]WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            // Loading stops when the trial has run out and the user is not authenticated, or when
            // the user is authenticated but has no licence key.
            if (PELNERIX.Common.Helpers.ConnectivityAndAuthentication.TrialDaysRemaining < 1 && !PELNERIX.Common.Helpers.ConnectivityAndAuthentication.IsAuthenticated)
                return;
            else if (PELNERIX.Common.Helpers.ConnectivityAndAuthentication.IsAuthenticated
                && string.IsNullOrEmpty(PELNERIX.Common.Helpers.ConnectivityAndAuthentication.LicenseKey))
                return;

            base.Load();

            // The splash form is optional; its text is only updated when an item named "Splash"
            // exists.
            var frmSplash = RootWorkItem.Items.Get<Common.frmSplash>("Splash");
            if (frmSplash != null)
                frmSplash.ShowDisplayText("Loading Ticker Module. Please Wait...");


            RootWorkItem.Items.AddNew<TickerWorkItem>("Ticker");
        }

    }
}
