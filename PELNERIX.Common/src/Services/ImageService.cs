/*
 * Supplies images to the UI: a 32x32 ImageList of thumbnails indexed by URL, single bitmaps,
 * country flags and images embedded in the assembly. A thumbnail request checks the in-memory
 * URL-to-index map first, then the file cache through FileIO. On a miss it queues a download on
 * WebQueueService and reserves a blank slot. When the download is published as ImageRetrieved,
 * OnImageRetrieved saves it to the file cache and fills that slot, so views holding the index show
 * the real image. Both services are injected through ServiceDependency and must be set before any
 * lookup.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using eBay.Service.Core.Soap;

using Microsoft.Practices.CompositeUI;

using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Constants;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace PELNERIX.Common.Services
{
    public class ImageService
    {
        
        #region Private Members

        private ImageList _imageList;
        private Hashtable _imageMap;
        private FileIO _fileIO;

        private int _activeThreads;
        #endregion

        private WebQueueService _webQueue;

        [ServiceDependency]
        public WebQueueService WebQueue
        {
            get
            {
                return _webQueue;
            }
            set
            {
                _webQueue = value;
            }
        }

        
        [ServiceDependency]
        public FileIO FileIO
        {
            get
            {
                return _fileIO;
            }
            set
            {
                _fileIO = value;
            }
        }

        private Hashtable ImageListMap
        {
            get
            {
                // Created on first use; it maps each URL to its slot index in ImageList.
                this._imageMap ??= new Hashtable();

                return this._imageMap;
            }
        }

        public ImageList ImageList
        {
            get
            {
                if (this._imageList == null)
                {
                    this._imageList = new ImageList();
                    this._imageList.ColorDepth = ColorDepth.Depth32Bit;
                    this._imageList.ImageSize = new Size(32, 32);
                    
                    // This placeholder is always index 0, which GetImageIndex returns for an empty
                    // URL.
                    this._imageList.Images.Add(new Bitmap(GetEmbeddedImage("NoImage32x32.bmp")));
                }
                return _imageList;
            }
        }

        [EventSubscription(EventNames.ImageRetrieved)]
        public void OnImageRetrieved(object sender, DataEventArgs<ImageUrlPair> e)
        {
            try
            {
                this.FileIO.SaveImageToFile(e.Data.Image, e.Data.Url);

                // Only URLs already given a slot by GetImageIndex are refreshed; images requested
                // through GetImage only reach the file cache.
                if (this.ImageListMap.Contains(e.Data.Url))
                {
                    // Locking the ImageList instance is the same lock GetImageIndex takes, so
                    // replacing a slot cannot interleave with adding one.
                    lock (ImageList)
                    {
                        // The downloaded image is scaled to the list's 32x32 size before it
                        // replaces the blank slot.
                        ImageList.Images[(int)ImageListMap[e.Data.Url]] = new Bitmap(e.Data.Image, new Size(32, 32));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(
                    new Exception("An error occured while handeling the Image Retreived event. If this error persists try clearing the image cache via the settings page.", ex),
                    Constants.Enums.ErrorLevel.Display);
            }
        }

        public int GetImageIndex(string URL)
        {
            if (string.IsNullOrEmpty(URL))
                return 0;

            if (this.ImageListMap.Contains(URL))
                return (int)ImageListMap[URL];

            // A null from the file cache means the image must be downloaded; the blank bitmap
            // holds its slot until OnImageRetrieved fills it.
            Bitmap bitmapIn = this.FileIO.LoadImageFromFile(URL);

            if (bitmapIn == null)
            {
                this.WebQueue.Enqueue(new ImageUrlPair(URL));
                bitmapIn = new Bitmap(32, 32);
            }
            else
                using (Bitmap loaded = bitmapIn)
                    bitmapIn = new Bitmap(loaded, new Size(32, 32));

            int index;

            lock (ImageList)
            {
                ImageList.Images.Add(bitmapIn);
                // The new slot is the last one: with the placeholder and two thumbnails (Count 3
                // after the add) the URL gets index 2.
                index = this.ImageList.Images.Count - 1;
                ImageListMap.Add(URL, index);
            }

            return index;
        }

        /// <summary>
        /// Returns null on a cache miss after queuing the download, so callers must handle null and
        /// request the image again later.
        /// </summary>
        public Bitmap GetImage(string URL)
        {
            Bitmap bitmapIn = this.FileIO.LoadImageFromFile(URL);

            if (bitmapIn == null)
                this.WebQueue.Enqueue(new ImageUrlPair(URL));

            return bitmapIn;
        }

        public Bitmap GetFlag(SiteCodeType site)
        {
            Bitmap bitmapOut = new Bitmap(16, 11);

            // eBayMotors and CustomCode get a blank 16x11 bitmap without any resource lookup.
            if(site == SiteCodeType.eBayMotors || site == SiteCodeType.CustomCode)
                 return bitmapOut;

            // The resource name is built from the enum name, so site US reads
            // "PELNERIX.Common.Images.Flags.US.gif".
            string managedResourceStreamPath = "PELNERIX.Common.Images.Flags." + site.ToString() + ".gif";
            try
            {
                // A missing resource gives a null stream, the Bitmap constructor throws, and the
                // error is logged while the blank flag is returned.
                bitmapOut = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(managedResourceStreamPath));
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'GetFlag' has failed. An image for site code '" + site.ToString() + "' may not be available.", ex), Constants.Enums.ErrorLevel.Log);
            }
       

            return bitmapOut;
        }

        public Bitmap GetEmbeddedImage(string imageName)
        {
            string managedResourceStreamPath ="PELNERIX.Common.Images." + imageName;
            // This blank 16x16 bitmap is what callers get when the named resource cannot be
            // loaded.
            Bitmap bitmapOut = new Bitmap(16,16);
            try
            {
                bitmapOut = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(managedResourceStreamPath));
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'GetEmbeddedImage' has failed. Image '" + managedResourceStreamPath + "' may not be valid.", ex), Constants.Enums.ErrorLevel.Log);
            }

            return bitmapOut;
        }

        public void ClearCachedImages()
        {
            // Clearing goes to the file cache only; thumbnails already in ImageList and its URL
            // map are not touched.
            FileIO.ClearCachedImages();
        }


    }
}
