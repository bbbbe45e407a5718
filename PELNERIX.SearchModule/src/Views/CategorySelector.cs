/*
 * Lets the user pick the category for a search from a tree that is filled in as data arrives. On
 * load it adds an "All Categories" root with a "Loading..." placeholder and starts loading the
 * site's categories without waiting. Loaded categories reach OnCategoryUpdated, and
 * PopulateCategoryTree attaches their children under the node that NodeMap records for their ID.
 * Expanding a node that still shows the placeholder asks the service for its children. Selecting a
 * node sets SelectedCategory, and OK copies it into the Search state and publishes events. Search
 * must be assigned before load, because OnLoad reads its site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;
using eBay.Service.Core.Soap;
using static PELNERIX.Common.Constants.Enums;

namespace PELNERIX.SearchModule.Views
{
    [SmartPart]
    public partial class CategorySelector : UserControl
    {
        const string ALL_CATEGORIES_TEXT = "All Categories";
        const string LOADING_TEXT = "Loading...";

        private CategoryService _categoryService;
        private Search _search;
        /// <summary>
        /// Maps each category ID to its TreeNode so that children arriving later can be attached.
        /// It is set to null when the category version changes.
        /// </summary>
        private Hashtable _nodeMap;
        /// <summary>
        /// The site captured at the last OnLoad. Categories loaded for any other site are ignored.
        /// </summary>
        private SiteCodeType _site;
        /// <summary>
        /// The category picked in the tree. Null stands for All Categories.
        /// </summary>
        private Category _selectedCategory;
        private ImageService _imageService;

        public CategorySelector()
        {
            InitializeComponent();
        }

        [ServiceDependency]
        public CategoryService CategoryService
        {
            get { return _categoryService; }
            set { _categoryService = value; }
        }

        [ServiceDependency]
        public ImageService ImageService
        {
            get { return _imageService; }
            set { _imageService = value; }
        }

        [State]
        public Search Search
        {
            get { return _search; }
            // The value must not be null, since it is read at once. Copying its category into
            // SelectedCategory means that pressing OK without a new pick leaves Search.Category
            // unchanged, so SearchDetailChanged is not raised.
            set
            {
                _search = value;
                this.SelectedCategory = _search.Category;
                lblSite.Text = "Site: " + _search.Site.ToString();
                titleControl1.TitleText = _search.Title + " - Category Selector";
            }
        }

        private Category SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value; }
        }

        private Hashtable NodeMap
        {
            // Because the map is created on first use, setting _nodeMap to null is enough to reset
            // it.
            get {return _nodeMap ?? (_nodeMap = new Hashtable());}
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _site = this.Search.Site;

            tvCategorySelector.Nodes.Add(new TreeNode(ALL_CATEGORIES_TEXT));
            // The placeholder gives the root an expand glyph and marks it as not loaded yet.
            // PopulateCategoryTree removes it.
            tvCategorySelector.Nodes[0].Nodes.Add(new TreeNode(LOADING_TEXT));

            tvCategorySelector.Nodes[0].Expand();

            // This only starts the load. The tree is filled when OnCategoryUpdated receives a
            // category for this site.
            this.CategoryService.BeginLoadCategories(_site);

            pbFlag.Image = ImageService.GetFlag(this.Search.Site);
        }

        #region EventBroker
        [EventPublication("topic://PELNERIX/SearchDetailChanged")]
        public event EventHandler<DataEventArgs<Search>> SearchDetailChanged;

        [EventPublication("topic://PELNERIX/SearchSelected")]
        public event EventHandler<DataEventArgs<Search>> SearchSelected;

        [EventSubscription("topic://PELNERIX/CategoryLoaded", ThreadOption.UserInterface)]
        public void OnCategoryUpdated(object sender, DataEventArgs<Category> e)
        {
            Category category = e.Data;
            if (category.Site == _site)
                this.PopulateCategoryTree(category);
        }

        [EventSubscription("topic://PELNERIX/eBayCategoryVersionChanged", ThreadOption.UserInterface)]
        public void OneBayCategoryVersionChanged(object sender, EventArgs e)
        {
            //Clear out the node map
            this._nodeMap = null;
            // The tree is rebuilt from scratch. NodeMap is reset first so that old IDs cannot
            // match, then OnLoad adds the root and placeholder again and restarts the load.
            tvCategorySelector.Nodes.Clear();
            OnLoad(e);
        }
        #endregion

        /// <summary>
        /// ID "0" means top-level categories, which go under the All Categories root. Children of
        /// a parent no longer in NodeMap (the map was reset meanwhile) are dropped.
        /// </summary>
        private void PopulateCategoryTree(Category category)
        {
            TreeNodeCollection nodes;

            if (category.ID == "0")
                nodes = tvCategorySelector.Nodes[0].Nodes;
            else if (this.NodeMap[category.ID] == null)
                return;
            else
                nodes = ((TreeNode)this.NodeMap[category.ID]).Nodes;

            // consume dummy node if needed
            if (nodes.Count > 0 && nodes[0].Text.Equals(LOADING_TEXT)) { nodes.Remove(nodes[0]); }

            // A category without children leaves its node empty once the placeholder has been
            // removed.
            if (category.HasChildren)
            {
                foreach (Category child in category.Children)
                {
                    nodes.Add(TransformCategoryToTreeNode(child));
                }
            }
        }

        /// <summary>
        /// Builds the node and its subtree recursively. The ID is stored in Tag, which the expand
        /// and select handlers read back, and the node is registered in NodeMap.
        /// </summary>
        private TreeNode TransformCategoryToTreeNode(Category category)
        {
            TreeNode newNode = new TreeNode(category.Name);
            try
            {
                newNode.Tag = category.ID;
                // Hashtable.Add throws on an ID that is already present. In that case the catch
                // reports the error and returns the node with its Tag set but without children.
                this.NodeMap.Add(category.ID, newNode);
                if (category.HasChildren)
                {
                    // Children that are known to exist but are not loaded yet get a placeholder,
                    // which triggers a request when the node is expanded.
                    if (category.Children == null) { newNode.Nodes.Add(new TreeNode(LOADING_TEXT)); }
                    else
                    {
                        foreach (Category child in category.Children)
                        {
                            newNode.Nodes.Add(TransformCategoryToTreeNode(child));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown rather than rethrown, so the caller's loop still adds the
                // remaining siblings.
                ErrorHandler.OnError(new Exception("Error: Method 'TransformCategoryToTreeNode' failed while atempting to load category '" + category.Name + "'", ex), ErrorLevel.Display);
            }
            return newNode;
        }

        private void tvCategorySelector_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // The root is skipped because its children come from the initial load. The placeholder
            // stays until the children arrive, so expanding the node again before then sends
            // another request.
            if (!e.Node.Text.Equals(ALL_CATEGORIES_TEXT) && e.Node.Nodes[0].Text.Equals(LOADING_TEXT))
            {
                // The key is the site's name followed directly by the category ID, with no
                // separator.
                CategoryService.BeginGetChildCategories(this.Search.Site.ToString() + e.Node.Tag.ToString());
            }
        }

        private void tvCategorySelector_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                // The root has no Tag, so it reaches the next branch instead.
                this.SelectedCategory = CategoryService.GetCategory(this.Search.Site, e.Node.Tag.ToString());
            }
            else if(e.Node.Text.Equals(ALL_CATEGORIES_TEXT))
            {
                this.SelectedCategory = null;
            }
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // If the selected category is still the same as the session search, 
            // then don't fire off the event to refresh the category tree
            if (!object.ReferenceEquals(this.SelectedCategory, this.Search.Category))
            {
                // The test above compares references, not values.
                this.Search.Category = this.SelectedCategory;

                if(SearchDetailChanged != null)
                    this.SearchDetailChanged(this, new DataEventArgs<Search>(this.Search));
            }
            
            // This is raised on every OK, whether or not the category changed, and Cancel raises
            // it too.
            if (SearchSelected != null)
                this.SearchSelected(this, new DataEventArgs<Search>(this.Search));
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // Cancel publishes the Search unchanged and discards SelectedCategory.
            if (SearchSelected != null) this.SearchSelected(this, new DataEventArgs<Search>(this.Search));
        }

    }
}
