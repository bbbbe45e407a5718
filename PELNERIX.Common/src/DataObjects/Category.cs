/*
 * Describes one eBay category node with its name, ID, depth, site and a list of child categories,
 * and sorts by name. The Children list is not created here, so it stays null until assigned.
 */
using System;
using System.Collections.Generic;
using eBay.Service.Core.Soap;

namespace PELNERIX.Common.DataObjects
{
    [Serializable]
    public class Category : IComparable
    {
        private string _id;
        private string _name;
        private bool _hasChildren;
        private int _level;
        private SiteCodeType _site;

        private List<Category> _children;

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
        public SiteCodeType Site
        {
            get { return _site; }
            set { _site = value; }
        }
        public bool HasChildren
        {
            get { return _hasChildren; }
            set { _hasChildren = value; }
        }
        public List<Category> Children
        {
            get { return _children; }
            set { _children = value; }
        }
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #region IComparable Members

        /// <summary>
        /// Orders categories by Name with string.Compare, so sorting a List&lt;Category&gt; gives
        /// alphabetical order, and a null Name sorts before any non-null one. Any other kind of
        /// object makes this one compare as less.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Category)
            {
                Category cat = (Category)obj;

                return string.Compare(this.Name, cat.Name);
            }
            return -1;
        }


        #endregion

    }



}
