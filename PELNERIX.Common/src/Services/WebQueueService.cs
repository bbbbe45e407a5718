/*
 * A queue worker for web requests, built with a maximum thread count passed to the base
 * QueueService. HandleObjectProcess dispatches each object by type. An ImageUrlPair is downloaded
 * and announced through ImageRetrieved, and a VersionCheck is compared and may raise
 * NewVersionAvailable. Objects of any other type are ignored. Both events are published through
 * event broker topics and are raised on whatever thread calls HandleObjectProcess. A WebException
 * ends the work quietly with no event. Any other exception is wrapped and rethrown to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Abstracts;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.Helpers;

namespace PELNERIX.Common.Services
{
    public class WebQueueService : QueueService
    {
        #region Events

        /// <summary>
        /// Subscribers must use this exact topic string, spelling included.
        /// </summary>
        [EventPublication("topic://PELNERIX/ImageRetreived")]
        public event EventHandler<DataEventArgs<ImageUrlPair>> ImageRetrieved;

        [EventPublication("topic://PELNERIX/NewVersionAvailable")]
        public event EventHandler NewVersionAvailable;

        #endregion

        #region Constructors

        public WebQueueService(int maxThreads)
            : base(maxThreads)
        {
        }
        #endregion

        #region Methods

        public override void HandleObjectProcess(object targetObject)
        {
            if (targetObject is ImageUrlPair)
            {
                this.GetImageFromURL((ImageUrlPair)targetObject);
            }
            else if (targetObject is VersionCheck)
            {
                this.DoVersionCheck((VersionCheck)targetObject);
            }
        }

        private void DoVersionCheck(VersionCheck versionCheck)
        {
            try
            {
                // The event is raised only when CheckVersion returns false.
                if (!ConnectivityAndAuthentication.CheckVersion(versionCheck.Version))
                {
                    if (NewVersionAvailable != null)
                    {
                        NewVersionAvailable(this, EventArgs.Empty);
                    }
                }
            }
            catch (WebException)
            {
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Method 'Common.Services.WebQueueService.DoVersionCheck' has failed.", ex);
            }
        }

        private void GetImageFromURL(ImageUrlPair imageURLpair)
        {
            try
            {
                try
                {
                    // The Uri is parsed only to validate the URL. An invalid URL returns with no
                    // request and no event.
                    Uri thisURI = new Uri(imageURLpair.Url);
                }
                catch (Exception)
                {
                    return;
                }

                WebRequest newRequest = WebRequest.Create(imageURLpair.Url);
                // WebRequest.Timeout is in milliseconds. It uses the same setting as the eBay API
                // context.
                newRequest.Timeout = Settings.Default.ConectionTimeOut;

                // The image is copied so the response and its stream can be closed.
                using (WebResponse newResponse = newRequest.GetResponse())
                using (Stream rsStream = newResponse.GetResponseStream())
                using (System.Drawing.Bitmap streamed = new System.Drawing.Bitmap(rsStream))
                    imageURLpair.Image = new System.Drawing.Bitmap(streamed);

                // The event fires only after Image has been set. A failed download never reaches
                // this point.
                if (ImageRetrieved != null)
                {
                    ImageRetrieved(this, new DataEventArgs<ImageUrlPair>(imageURLpair));
                }
            }
            catch (WebException)
            {
            }
            catch (Exception ex)
            {
                // Non-web failures reach this point and are rethrown, for example response data
                // that Bitmap cannot decode.
                throw new Exception("Error: Method 'Common.Services.WebQueueService.GetImageFromURL' has failed.", ex);
            }
        }

        #endregion
    }
}
