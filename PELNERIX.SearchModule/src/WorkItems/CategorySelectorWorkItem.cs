using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.Common.DataObjects;
using PELNERIX.SearchModule.Views;

namespace PELNERIX.SearchModule.WorkItems
{
    /// <summary>
    /// Shows the category tree of the search it was last given.
    /// </summary>
    public class CategorySelectorWorkItem : WorkItem
    {
        private const string ViewName = "CategorySelectorView";

        public Search Search
        {
            get { return (Search)State["Search"]; }
            set { State["Search"] = value; }
        }

        public void Run(IWorkspace workSpace)
        {
            // The tree is built for one search's site when the view loads, so each run starts a
            // new view.
            CategorySelector view = Items.Get<CategorySelector>(ViewName);
            if (view != null)
            {
                workSpace.Close(view);
                Items.Remove(view);
            }

            view = Items.AddNew<CategorySelector>(ViewName);
            workSpace.Show(view);
        }
    }
}
