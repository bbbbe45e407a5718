/*
 * Caches eBay categories in two hashtables and answers load requests either from that cache or by
 * queuing a download. _countries holds one root per site, keyed by the site code string.
 * _categoryMap holds every known category, keyed by site code plus category ID. When data is
 * cached, the service raises CategoryLoaded itself. Otherwise it enqueues the category on
 * EbayWebQueueService, and the loaded result comes back through the same CategoryLoaded topic from
 * another publisher and is merged into the map. A category version change, or a full import,
 * replaces both caches.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using eBay.Service.Core.Soap;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;


namespace PELNERIX.Common.Services
{
    public class CategoryService
    {
        #region Members

        /// <summary>
        /// Maps a site code string to that site's root category; GetCategoryList returns these
        /// values.
        /// </summary>
        private Hashtable _countries = new Hashtable();
        /// <summary>
        /// Keys join the site code and the ID with no separator: site US with ID "0" becomes "US0".
        /// </summary>
        private Hashtable _categoryMap = new Hashtable();
        private EbayWebQueueService _ebayWebQueueService;

        #endregion

        #region Events

        /// <summary>
        /// Raised here only for cache hits; other publishers on this topic deliver freshly
        /// downloaded categories.
        /// </summary>
        [EventPublication("topic://PELNERIX/CategoryLoaded")]
        public event EventHandler<DataEventArgs<Category>> CategoryLoaded;

        #endregion

        #region Constructor

        public CategoryService()
        {
            this._categoryMap = new Hashtable();
        }

        #endregion

        #region Event Subscribers

        /// <summary>
        /// Merges a loaded category and its direct children into the map. Events this instance
        /// raised itself are skipped, since they only re-announce data already cached here.
        /// </summary>
        [EventSubscription("topic://PELNERIX/CategoryLoaded")]
        public void OnCategoryLoaded(Object sender, DataEventArgs<Category> e)
        {
            if (this == sender)
            {
                return;
            }

            this.AddCategoryToMap(e.Data);

            // Only one level is added per event; deeper descendants enter the map when their own
            // load events arrive.
            if (e.Data.HasChildren && e.Data.Children != null)
            {
                foreach (Category category in e.Data.Children)
                {
                    this.AddCategoryToMap(category);
                }
            }
        }

        /// <summary>
        /// Dropping both caches forces the next BeginLoadCategories for any site to enqueue a fresh
        /// download.
        /// </summary>
        [EventSubscription("topic://PELNERIX/eBayCategoryVersionChanged")]
        public void OneBayCategoryVersionChanged(Object sender, EventArgs e)
        {
            this._countries = new Hashtable();
            this._categoryMap = new Hashtable();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A category already present under the same key is replaced, so the most recently loaded
        /// object wins instead of Hashtable.Add throwing on the duplicate.
        /// </summary>
        private void AddCategoryToMap(Category category)
        {
            string key = category.Site.ToString() + category.ID;

            if (this._categoryMap.Contains(key))
            {
                this._categoryMap[key] = category;
                return;
            }  

            this._categoryMap.Add(key, category);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces both caches with the supplied roots and recursively maps every descendant. Two
        /// roots with the same site make Hashtable.Add throw ArgumentException.
        /// </summary>
        public void ImportCategoryList(List<Category> categories)
        {
            this._countries = new Hashtable();
            this._categoryMap = new Hashtable();

            foreach (Category parent in categories)
            {
                this._countries.Add(parent.Site.ToString(), parent);
                this.MapCategories(parent);
            }
        }

        /// <summary>
        /// Depth-first walk; a null Children list ends the walk at that node.
        /// </summary>
        private void MapCategories(Category category)
        {
            this.AddCategoryToMap(category);

            if (category.Children != null)
            {
                foreach (Category child in category.Children)
                {
                    this.MapCategories(child);
                }
            }
        }

        

        /// <summary>
        /// On the first request for a site, stores a placeholder root (ID "0", level 0, HasChildren
        /// true) and enqueues it for download. Later requests raise CategoryLoaded with whatever
        /// root is stored, including that placeholder if its download has not finished yet.
        /// </summary>
        public void BeginLoadCategories(SiteCodeType site)
        {
            try
            {
                if (!this._countries.Contains(site.ToString()))
                {
                    Category category = new Category();
                    category.ID = "0";                    
                    category.HasChildren = true;
                    category.Level = 0;
                    category.Site = site;
                    this._countries.Add(site.ToString(), category);
                    this.EbayWebQueueService.Enqueue(category);
                }
                else
                {
                    if (this.CategoryLoaded != null)
                    {
                        this.CategoryLoaded(this, new DataEventArgs<Category>((Category)this._countries[site.ToString()]));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged rather than rethrown, so callers get no result and no
                // exception.
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.CategoryService.BeginLoadCategories' has failed.", ex), ErrorLevel.Log);
            }
        }

        

        /// <summary>
        /// parentId is looked up directly in _categoryMap, so it must be the composite site-plus-ID
        /// key, not a bare category ID.
        /// </summary>
        public void BeginGetChildCategories(string parentId)
        {
            try
            {
                Category parent = (Category)this._categoryMap[parentId];

                // A missing parent is expected after a version change has cleared the map.
                if (parent == null)
                {
                    ErrorHandler.OnError(new Exception("The parent category can not be found. The list may no longer be valid. Please close the category selector and try again."), ErrorLevel.Log);
                    return;
                }

                //it has children but we haven't loaded them yet so start the download
                if (parent.HasChildren && parent.Children == null)
                {
                    this.EbayWebQueueService.Enqueue(parent);
                }
                //it has cached children so raise CategoryLoaded event
                else
                {
                    // Only a null Children list triggers a download; an empty list counts as
                    // loaded and is answered immediately through the event.
                    if (this.CategoryLoaded != null)
                    {
                        this.CategoryLoaded(this, new DataEventArgs<Category>(parent));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.CategoryService.BeginGetChildCategories' has failed.", ex), ErrorLevel.Log);
            }
        }

        /// <summary>
        /// Builds the same composite key as AddCategoryToMap; returns null when the category is
        /// unknown or when the lookup fails.
        /// </summary>
        public Category GetCategory(SiteCodeType site, string catId)
        {
            try
            {
                string key = site.ToString() + catId;
                if (this._categoryMap.Contains(key))
                {
                    return (Category)this._categoryMap[key];
                }

                return null;                
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Services.CategoryService.GetCategory' has failed.", ex), ErrorLevel.Log);
                return null;
            }
        }

        /// <summary>
        /// Returns a new list of the site roots, in the hashtable's unspecified order.
        /// </summary>
        public List<Category> GetCategoryList()
        {
            List<Category> categories = new List<Category>();

            foreach (object cat in this._countries.Values)
            {
                categories.Add((Category)cat);
            }

            return categories;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Set by property injection; BeginLoadCategories and BeginGetChildCategories need it
        /// before they can enqueue downloads.
        /// </summary>
        [ServiceDependency()]
        public EbayWebQueueService EbayWebQueueService
        {
            get { return this._ebayWebQueueService; }
            set { this._ebayWebQueueService = value; }
        }

        #endregion
    }
}
