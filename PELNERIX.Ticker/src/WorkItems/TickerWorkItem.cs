/*
 * Runs a scrolling ticker window inside a Composite UI work item. Run creates the form on first
 * use and registers its scroller under a fixed name, and AddMessage calls Run before each insert,
 * so messages land even if the ticker was never opened. Alert events become ticker messages with
 * an icon chosen by the alert's source type. A clicked message is republished as global restore,
 * search or auction-detail events and may then be removed. Settings changes reapply scroll speed
 * and visibility to the stored form and scroller.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using PELNERIX.Ticker.Views;
using PELNERIX.Ticker.DataObjects;
using ErrorLevel = PELNERIX.Common.Constants.Enums.ErrorLevel;
using ScrollSpeeds = PELNERIX.Common.Constants.Enums.ScrollSpeeds;

namespace PELNERIX.Ticker.WorkItems
{
    public class TickerWorkItem : WorkItem
    {
        /// <summary>
        /// Keys into Items; every handler fetches the same form and scroller that Run stored under
        /// these names.
        /// </summary>
        private const String ViewName = "TickerView";
        private const String FormName = "TickerForm";

        private ImageService _imageService;

        /// <summary>
        /// The framework injects this service when the work item is built; the alert handler calls
        /// it with no null check.
        /// </summary>
        [ServiceDependency()]
        public ImageService ImageService
        {
            get { return _imageService; }
            set { _imageService = value; }
        }

        [EventPublication("topic://PELNERIX/SearchSelected", Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
        public event EventHandler<DataEventArgs<Search>> SearchSelected;

        [EventPublication("topic://PELNERIX/AuctionDetailViewRequested", Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
        public event EventHandler<DataEventArgs<AuctionItem[]>> AuctionDetailViewRequested;

        [EventPublication("topic://PELNERIX/RestoreShell", Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
        public event EventHandler RestoreShell;

        [EventSubscription("topic://PELNERIX/TickerSettingsChanged", ThreadOption.UserInterface)]
        public void OnTickerSettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Both lookups return null until Run has created them, so the handler then does
                // nothing.
                frmTicker ticker = Items.Get<frmTicker>(FormName);
                TextScroller view = Items.Get<TextScroller>(ViewName);

                if (view == null || ticker == null)
                { return; }

                // Enum.Parse throws when the setting is not a ScrollSpeeds name; the catch reports
                // it, and visibility is then left unchanged.
                view.ScrollSpeed = (ScrollSpeeds)Enum.Parse(typeof(ScrollSpeeds), PELNERIX.Common.Settings.Default.Ticker_Speed);

                if (!PELNERIX.Common.Settings.Default.Ticker_Enabled)
                {
                    ticker.Hide();
                }
                else
                {
                    ticker.Show();
                }
            }
            catch (Exception exp)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'TickerWorkItem.OnTickerSettingsChanged' has failed.", exp), ErrorLevel.Display);
            }
        }

        [EventSubscription("topic://PELNERIX/ClearAllTickerMessages", ThreadOption.UserInterface)]
        public void OnClearAllTickerMessages(object sender, EventArgs e)
        {
            try
            {
                TextScroller view = Items.Get<TextScroller>(ViewName);

                if (view == null)
                { return; }

                view.ClearAllMessages();
            }
            catch (Exception exp)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'TickerWorkItem.OnClearAllTickerMessages' has failed.", exp), ErrorLevel.Display);
            }
        }

        [EventSubscription("topic://PELNERIX/TickerMessageClicked", ThreadOption.UserInterface)]
        public void OnTickerMessageClicked(object sender, DataEventArgs<MessageItem> e)
        {
            try
            {
                // Raised first, so the shell is restored before any search or detail view is
                // requested.
                if (RestoreShell != null)
                { RestoreShell(this, new EventArgs()); }
                
                // The two type checks are independent; a source of neither type raises only
                // RestoreShell.
                if (e.Data.SourceObject is Search)
                {
                    if (SearchSelected != null)
                    { SearchSelected(this, new DataEventArgs<Search>((Search)e.Data.SourceObject)); }
                }

                if (e.Data.SourceObject is AuctionItem)
                {
                    if (AuctionDetailViewRequested != null)
                    { AuctionDetailViewRequested(this, new DataEventArgs<AuctionItem[]>(new AuctionItem[] { (AuctionItem)e.Data.SourceObject })); }
                }

                // Removal comes after publishing, so subscribers still receive the clicked item's
                // source.
                if (PELNERIX.Common.Settings.Default.Ticker_Clear_When_Clicked)
                {
                    TextScroller view = Items.Get<TextScroller>(ViewName);
                    
                    if (view != null)
                    { view.RemoveMessage(e.Data); }
                }
            }
            catch (Exception exp)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'TickerWorkItem.OnTickerMessageClicked' has failed.", exp), ErrorLevel.Display);
            }
        }

        [EventSubscription("topic://PELNERIX/NotificationAlertEvent", ThreadOption.UserInterface)]
        public void OnNotificationAlertEvent(object sender, DataEventArgs<Alert> e)
        {
            try
            {
                Bitmap imgIcon = null;

                // If both checks matched, the later one would win; the app icon is the fallback
                // when neither matches or a lookup yields null.
                if (e.Data.Source is Search)
                { imgIcon = ImageService.GetEmbeddedImage("Search16x16.bmp"); }

                if (e.Data.Source is AuctionItem)
                { imgIcon = ImageService.GetEmbeddedImage("Tablet16x16.bmp"); }

                if (imgIcon == null)
                {
                    imgIcon = ImageService.GetEmbeddedImage("AppIcon16x16.bmp");
                }

                // A message "Outbid" becomes "[" plus the Transform.DateToString text of Created
                // plus "] - Outbid".
                AddMessage(e.Data.Source, "[" + Transform.DateToString(e.Data.Created) + "] - " + e.Data.Message, imgIcon);
            }
            catch (Exception exp)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'TickerWorkItem.OnNotificationAlertEvent' has failed.", exp), ErrorLevel.Display);
            }
        }

        public void AddMessage(Object sourceObject, String message, Bitmap icon)
        {
            try
            {
                // Run keeps creation to one form and one scroller, but it also calls Show whenever
                // the ticker is enabled, so each new message brings the form back into view.
                Run();

                TextScroller view = Items.Get<TextScroller>(ViewName);

                if (view == null)
                { return; }

                MessageItem item;

                // A null icon selects the two-argument MessageItem constructor.
                if (icon == null)
                {
                    item = new MessageItem(sourceObject, message);
                }
                else
                {
                    item = new MessageItem(sourceObject, message, icon);
                }

                view.AddMessage(item);
            }
            catch (Exception exp)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'TickerWorkItem.AddMessage' has failed.", exp), ErrorLevel.Display);
            }
        }

        public override void Run()
        {
            try
            {
                frmTicker frm = Items.Get<frmTicker>(FormName);

                // AddNew creates the form and stores it under FormName, so later calls reuse it.
                if (frm == null)
                { frm = Items.AddNew<frmTicker>(FormName); }

                // The form's scroller control is stored under ViewName only once, so the handlers
                // can reach it without going through the form.
                if (Items.Get(ViewName) == null)
                {
                    Items.Add(frm.textScroller1, ViewName);
                }

                // When the ticker is disabled, the form and scroller still exist but stay hidden
                // until a settings change shows them.
                if (PELNERIX.Common.Settings.Default.Ticker_Enabled)
                { frm.Show(); }
            }
            catch (Exception exp)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'TickerWorkItem.Run' has failed.", exp), ErrorLevel.Display);
            }

        }
    }
}
