/*
 * Reads and writes the application's local files. Search, watch, category and usage-stat
 * collections are stored with BinaryFormatter at paths the caller chooses. API keys are stored as
 * XML. Downloaded images are cached in a temp folder, named from their URL. Every Load method for
 * a collection returns an empty collection, never null, when the file is missing or unreadable,
 * and reports the failure only at Log level. The Save methods overwrite the target and return
 * false instead of throwing. Key failures are reported as Fatal.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;

namespace PELNERIX.Common.Services
{
    /// <summary>
    /// This class is responsible for reading and writing files to the loacal disk.
    /// </summary>
    public class FileIO
    {

        /// <summary>
        /// Loads a list of searches from the given path.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <returns>List of searches.</returns>
        public List<Search> LoadSearches(string path)
        {
            // This empty list is what callers get when the file is missing or cannot be read.
            List<Search> searches = new List<Search>();

            if (File.Exists(path))
            {
                FileStream stream = null;

                try
                {
                    // The finally block closes the stream even when Deserialize or the cast
                    // throws.
                    stream = new FileStream(path, FileMode.Open);
                    BinaryFormatter f = new BinaryFormatter();
                    
                    // A file that holds some other type fails this cast, which the catch handles
                    // like any other read error.
                    searches = (List<Search>)f.Deserialize(stream);
                    
                }
                catch (Exception ex)
                {
                    // At Log level the error is only written to the log file, if logging is
                    // enabled, and no message box is shown.
                    ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.LoadSearches' has failed.", ex), ErrorLevel.Log);
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }

            return searches;
        }


        /// <summary>
        /// Saves a list of constructed search objects to a file.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <param name="searches">List of search objects to save.</param>
        /// <returns>True if succesful, Fale is unsuccesful.</returns>
        public bool SaveSearches(string path, List<Search> searches)
        {
            bool saved = false;
            FileStream stream = null;

            try
            {
                // Create truncates an existing file before writing, so if Serialize then fails,
                // the method returns false and the earlier contents are already gone.
                stream = new FileStream(path, FileMode.Create);
                BinaryFormatter f = new BinaryFormatter();

                f.Serialize(stream, searches);
                saved = true;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.SaveSearches' has failed.", ex), ErrorLevel.Log);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return saved;
        }


        /// <summary>
        /// Loads a list of AuctionItem objects from a file.
        /// </summary>
        /// <returns>List of AuctionItem objects.</returns>
        public List<AuctionItem> LoadWatches(string path)
        {
            // Uses the same pattern as LoadSearches, but for the list of watched auction items.
            List<AuctionItem> watches = new List<AuctionItem>();

            if (File.Exists(path))
            {
                FileStream stream = null;

                try
                {
                    stream = new FileStream(path, FileMode.Open);
                    BinaryFormatter f = new BinaryFormatter();

                    watches = (List<AuctionItem>)f.Deserialize(stream);

                }
                catch (Exception ex)
                {
                    ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.LoadWatches' has failed.", ex), ErrorLevel.Log);
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }

            return watches;
        }


        /// <summary>
        /// Saves a list of AuctionItem objects to a file.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <param name="watches">List of AuctionItem objects to save.</param>
        /// <returns>True if succesful, Fale is unsuccesful.</returns>
        public bool SaveWatches(string path, List<AuctionItem> watches)
        {
            // Uses the same pattern as SaveSearches, but for the watch list.
            bool saved = false;
            FileStream stream = null;

            try
            {
                stream = new FileStream(path, FileMode.Create);
                BinaryFormatter f = new BinaryFormatter();

                f.Serialize(stream, watches);
                saved = true;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.SaveWatches' has failed.", ex), ErrorLevel.Log);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return saved;
        }

        /// <summary>
        /// Returns the cached bitmap for a URL, or null when the URL is empty, cannot be parsed, or
        /// has no cached file.
        /// </summary>
        public Bitmap LoadImageFromFile(string URL)
        {
            string fileName = URLToFileName(URL);
            Bitmap tempBitmap = null;

            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return tempBitmap;

            try
            {
                tempBitmap = new Bitmap(fileName);
            }
            catch (Exception)
            {
                // A cached file that cannot be decoded is deleted and null is returned, so the
                // next call finds no file for that URL.
                File.Delete(fileName);
            }

            return tempBitmap;
        }

        public bool SaveImageToFile(System.Drawing.Bitmap image, string URL)
        {
            // This call also creates the cache folder if it does not exist.
            string fileName = URLToFileName(URL);

            if (string.IsNullOrEmpty(fileName))
                return false;

            // Save errors are not caught here and reach the caller. False is returned only when
            // the URL gives no file name.
            image.Save(fileName);

            return true;
        }

        /// <summary>
        /// Maps a URL to a file in the cache folder. It joins the host with the path and query,
        /// then replaces every character that is not an ASCII letter or digit with an underscore.
        /// For example, host "h" with "/p.jpg?x=1" becomes "h_p_jpg_x_1". The scheme and port are
        /// dropped, and all punctuation collapses to the same underscore, so URLs that differ only
        /// in those map to one file.
        /// </summary>
        private string URLToFileName(string URL)
        {
            if (string.IsNullOrEmpty(URL))
                return null;

            Uri thisURI = null;
            try
            {
                thisURI = new Uri(URL);
            }
            catch (Exception ex)
            {
                // An unparsable URL is logged and gives null, which both callers treat as having
                // no cache file.
                ErrorHandler.OnError(new Exception("Error: Image URL '" + URL + "' is not a valid uri", ex), ErrorLevel.Log);
                return null;
            }
            
            // This must stay the same folder that ClearCachedImages deletes.
            string path = Path.GetTempPath()+ "PELNERIXImageCache\\";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            
            Regex r = new Regex("[^a-zA-Z0-9]");
            path += r.Replace(thisURI.Host + thisURI.PathAndQuery, "_");

            return path;
        }

        /// <summary>
        /// Uses the same pattern as LoadSearches, but for the category list.
        /// </summary>
        public List<Category> LoadCategories(string path)
        {

            List<Category> categories = new List<Category>();

            if (File.Exists(path))
            {
                FileStream stream = null;

                try
                {
                    stream = new FileStream(path, FileMode.Open);
                    BinaryFormatter f = new BinaryFormatter();

                    categories = (List<Category>)f.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.LoadCategories' has failed.", ex), ErrorLevel.Log);
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }

            return categories;
        }

        /// <summary>
        /// Uses the same pattern as SaveSearches, but for the category list.
        /// </summary>
        public bool SaveCategories(string path, List<Category> categories)
        {
            bool saved = false;
            FileStream stream = null;

            try
            {
                stream = new FileStream(path, FileMode.Create);
                BinaryFormatter f = new BinaryFormatter();

                f.Serialize(stream, categories);
                saved = true;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.SaveCategories' has failed.", ex), ErrorLevel.Log);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return saved;
        }

        public UsageStatsCollection LoadUsageStats(string path)
        {

            // A missing or unreadable file gives a new, empty collection.
            UsageStatsCollection statsCollection = new UsageStatsCollection();

            if (File.Exists(path))
            {
                FileStream stream = null;

                try
                {
                    stream = new FileStream(path, FileMode.Open);
                    BinaryFormatter f = new BinaryFormatter();

                    statsCollection = (UsageStatsCollection)f.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.LoadUsageStats' has failed.", ex), ErrorLevel.Log);
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }

            return statsCollection;
        }

        /// <summary>
        /// Uses the same pattern as SaveSearches, but for the usage statistics collection.
        /// </summary>
        public bool SaveUsageStats(string path, UsageStatsCollection statsCollection)
        {
            bool saved = false;
            FileStream stream = null;

            try
            {
                stream = new FileStream(path, FileMode.Create);
                BinaryFormatter f = new BinaryFormatter();

                f.Serialize(stream, statsCollection);
                saved = true;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.SaveUsageStats' has failed.", ex), ErrorLevel.Log);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return saved;
        }

        /// <summary>
        /// Reads the keys with XmlSerializer. There is no existence check, so a missing file fails
        /// on open, is reported as Fatal, and returns null. EbayApiContext.Context then throws when
        /// it is read.
        /// </summary>
        public eBayAPIKeys LoadKeys(string path)
        {
            XmlSerializer s = null;
            FileStream stream = null;
            eBayAPIKeys k = null;
            
            try
            {
                stream = new FileStream(path, FileMode.Open);

                s = new XmlSerializer(typeof(eBayAPIKeys));
                k = (eBayAPIKeys)s.Deserialize(stream);
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.LoadKeys' has failed.", ex), ErrorLevel.Fatal);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return k;
        }


        /// <summary>
        /// Writes the keys as XML, overwriting the file. Returns true only when serialization
        /// finishes.
        /// </summary>
        public bool SaveKeys(string path, eBayAPIKeys keys)
        {
            XmlSerializer s = null;
            FileStream stream = null;
            bool saved = false;

            try
            {
                stream = new FileStream(path, FileMode.Create);

                s = new XmlSerializer(typeof(eBayAPIKeys));
                s.Serialize(stream, keys);
                
                saved = true;
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Method 'PELNERIX.Common.Services.FileIO.LoadKeys' has failed.", ex), ErrorLevel.Fatal);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return saved;
        }

        /// <summary>
        /// Deletes the whole image cache folder and everything in it. Any failure, such as a file
        /// still in use, is ignored and the folder is left as it is.
        /// </summary>
        public void ClearCachedImages()
        {
            try
            {
                string imageCachePath = Path.GetTempPath() + "PELNERIXImageCache\\";
                if (!Directory.Exists(imageCachePath))
                    return;

                Directory.Delete(imageCachePath, true);
            }
            catch (Exception)
            {
            }

        }
    }
}
