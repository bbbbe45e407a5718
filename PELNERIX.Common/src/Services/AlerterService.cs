/*
 * Turns alerts into shell UI updates and broker notifications. Each of the three status alert
 * kinds writes to its own ToolStripLabel, which is created the first time that kind arrives and
 * added to the root WorkItem's "ShellStatus" extension site. After that, only the label's Text
 * changes. Notification alerts are republished on the NotificationAlertEvent topic. Queue status
 * messages arriving on the broker are mapped to a status alert kind by sender type. HandleAlerts
 * builds one notification from an auction's pending alert bitmask and then clears that mask.
 */
using System;
using System.Windows.Forms;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace PELNERIX.Common.Services
{
    public class AlerterService
    {
        #region Members

        /// <summary>
        /// Injected root WorkItem; its UIExtensionSites collection supplies the "ShellStatus" site
        /// the labels are added to.
        /// </summary>
        private WorkItem _rootWorkItem;
        /// <summary>
        /// Each label stays null until the first alert of its kind, so a kind that never occurs
        /// adds nothing to the status bar.
        /// </summary>
        private ToolStripLabel _statusLabel;
        private ToolStripLabel _pendingRequestsStatusLabel;
        private ToolStripLabel _pendingEbayRequestsStatusLabel;

        #endregion

        #region Constructor

        /// <summary>
        /// Marks this as the constructor the builder calls, resolving the root WorkItem as a
        /// service dependency.
        /// </summary>
        [InjectionConstructor]
        public AlerterService([ServiceDependency]WorkItem rootWorkItem)
        {
            this._rootWorkItem = rootWorkItem;            
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only by RaiseAlert for NotificationAlert, and only when at least one handler is
        /// attached.
        /// </summary>
        [EventPublication("topic://PELNERIX/NotificationAlertEvent")]
        public event EventHandler<DataEventArgs<Alert>> NotificationAlertEvent;

        #endregion

        #region Event Subscriptions

        /// <summary>
        /// Runs on the UI thread, which is where the labels it updates live. The sender's type
        /// chooses the label: EbayWebQueueService goes to the eBay request label, and any other
        /// sender goes to the general web request label.
        /// </summary>
        [EventSubscription("topic://PELNERIX/QueueServiceStatusAlert", ThreadOption.UserInterface)]
        public void OnPendingWebRequestsStatusAlert(Object sender, DataEventArgs<string> e)
        {
            Alert alert = new Alert();            

            if (sender is EbayWebQueueService)
            {
                alert.AlertType = AlertTypes.EbayRequestStatusAlert;
            }
            else
            {
                alert.AlertType = AlertTypes.WebRequestsStatusAlert;
            }

            alert.Message = e.Data;

            this.RaiseAlert(alert);
        }

        #endregion

        #region Properties

        public WorkItem RootWorkItem
        {
            get { return this._rootWorkItem; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the message in a StatusAlert and routes it through RaiseAlert, so it ends up in
        /// the shared status label.
        /// </summary>
        public void StatusAlert(string message)
        {
            this.RaiseAlert(new Alert(AlertTypes.StatusAlert, String.Empty, message, null));
        }

        /// <summary>
        /// Dispatches on AlertType; an alert of any other type falls through every branch and is
        /// ignored. When called from HandleAlerts, this runs on the scheduler's worker thread
        /// rather than the UI thread.
        /// </summary>
        public void RaiseAlert(Alert alert)
        {
            //our status message has been changed
            if (alert.AlertType == AlertTypes.StatusAlert)
            {
                // The null check means each label is added to the site exactly once; later alerts
                // of the same kind overwrite the text in place.
                if (this._statusLabel == null)
                {
                    this._statusLabel = new ToolStripLabel();
                    this.RootWorkItem.UIExtensionSites["ShellStatus"].Add(this._statusLabel);
                }

                this._statusLabel.Text = alert.Message;
            }
            else if (alert.AlertType == AlertTypes.EbayRequestStatusAlert)
            {
                if (this._pendingEbayRequestsStatusLabel == null)
                {
                    this._pendingEbayRequestsStatusLabel = new ToolStripLabel();
                    this.RootWorkItem.UIExtensionSites["ShellStatus"].Add(this._pendingEbayRequestsStatusLabel);
                }

                this._pendingEbayRequestsStatusLabel.Text = alert.Message;                
            }
            else if (alert.AlertType == AlertTypes.WebRequestsStatusAlert)
            {
                if (this._pendingRequestsStatusLabel == null)
                {
                    this._pendingRequestsStatusLabel = new ToolStripLabel();
                    this.RootWorkItem.UIExtensionSites["ShellStatus"].Add(this._pendingRequestsStatusLabel);
                }

                this._pendingRequestsStatusLabel.Text = alert.Message;                
            }
            else if (alert.AlertType == AlertTypes.NotificationAlert)
            {
                // Skips raising when nothing is subscribed, avoiding a NullReferenceException on
                // the empty event.
                if (this.NotificationAlertEvent != null)
                {
                    this.NotificationAlertEvent(this, new DataEventArgs<Alert>(alert));
                }
            }
        }

        /// <summary>
        /// Reads the auction's pending-notification bitmask and, if it is non-zero, raises one
        /// NotificationAlert. The message lists every pending alert with its current detail value.
        /// The mask is reset afterwards.
        /// </summary>
        public void HandleAlerts(AuctionItem auction)
        {
            try
            {
                int pendingAlerts = auction.AlertsPendingNotification;

                // Whether or not an alert is raised, the pending flags are reset to None after
                // this block, so each pending bit is announced at most once. The separate
                // triggered flags kept by the scheduler are left unchanged.
                if (pendingAlerts > 0)
                {
                    Alert alert = new Alert();
                    alert.AlertType = AlertTypes.NotificationAlert;
                    alert.Message = auction.Title + " - ";

                    // Enum.GetValues returns the values sorted by numeric value, so the parts of
                    // the message appear in that order rather than in the order the bits were set.
                    foreach (AuctionAlerts alerts in Enum.GetValues(typeof(AuctionAlerts)))
                    {
                        // The mask test requires all bits of the value to be present in
                        // pendingAlerts. None is excluded explicitly because its zero value would
                        // otherwise always match.
                        if ((alerts != AuctionAlerts.None) && ((int)alerts == ((int)alerts & pendingAlerts)))
                        {
                            alert.Message += Transform.AuctionAlertToString(alerts);

                            // Alert kinds without a case here, such as AuctionEnded, contribute
                            // only their text. For example, with PriceChanged pending the message
                            // gains "<price alert text> (New Price: 12.50) : ".
                            switch (alerts)
                            {
                                case AuctionAlerts.AbountToEnd:
                                    {
                                        alert.Message += String.Format(" (End Date: {0})", Transform.DateToString(auction.EndDate));
                                        break;
                                    }
                                case AuctionAlerts.BidCountChanged:
                                    {
                                        alert.Message += String.Format(" (New Bid Count: {0})", auction.BidCount);
                                        break;
                                    }
                                case AuctionAlerts.HighBidderChanged:
                                    {
                                        alert.Message += String.Format(" (New High Bidder: {0})", auction.HighBidder);
                                        break;
                                    }
                                case AuctionAlerts.HitCountChanged:
                                    {
                                        alert.Message += String.Format(" (New Hit Count: {0})", auction.HitCount);
                                        break;
                                    }
                                case AuctionAlerts.PriceChanged:
                                    {
                                        alert.Message += String.Format(" (New Price: {0})", auction.CurrentPrice);
                                        break;
                                    }
                                case AuctionAlerts.QuantitySoldChanged:
                                    {
                                        alert.Message += String.Format(" (Quantity Sold: {0})", auction.QuantitySold);
                                        break;
                                    }
                            }

                            // The separator follows every part, so a finished message always ends
                            // with " : ".
                            alert.Message += " : ";
                        }
                    }

                    // The auction travels with the alert as its source, so notification
                    // subscribers can reach the item itself.
                    alert.Source = auction;
                    alert.Title = "Alerts(s) - " + auction.Title;
                    this.RaiseAlert(alert);
                }

                // turn off the notifications
                auction.AlertsPendingNotification = (int)AuctionAlerts.None;
            }
            catch (Exception e)
            {
                // Wraps any failure with the auction's Id and rethrows; the scheduler loop that
                // calls this wraps it again and logs it.
                throw new Exception("An error occured while atempting to handle the alerts for auction '" + auction.Id + "'.", e);
            }
        }

        #endregion
    }
}
