/*
 * Wraps a category version string in an object whose value is fixed at construction and exposed
 * read-only.
 */
using System;

namespace PELNERIX.Common.DataObjects
{
    public class CategoryVersion
    {
        private string _version;

        public string Version
        {
            get { return _version; }
        }

        public CategoryVersion(string version)
        {
            this._version = version;
        }
    }
}
