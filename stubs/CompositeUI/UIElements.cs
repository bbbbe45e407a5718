// Stands in for the Composite UI Application Block (CAB): UI extension sites (named tool strips
// and menus that modules add items to). Own code written from this repository's callers.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    public class UIExtensionSiteCollection
    {
        private readonly Dictionary<string, UIExtensionSite> _sites = new Dictionary<string, UIExtensionSite>();

        /// <summary>Registers a ToolStrip (menu, tool or status strip), a ToolStripItemCollection or a drop-down item.</summary>
        public void RegisterSite(string siteName, object uiElement)
        {
            lock (_sites)
            {
                if (_sites.ContainsKey(siteName)) throw new ArgumentException("The site " + siteName + " is already registered.", nameof(siteName));
                _sites[siteName] = new UIExtensionSite(uiElement);
            }
        }

        public UIExtensionSite this[string siteName]
        {
            get
            {
                lock (_sites)
                {
                    UIExtensionSite site;
                    if (!_sites.TryGetValue(siteName, out site)) throw new KeyNotFoundException("No UI extension site named " + siteName + " is registered.");
                    return site;
                }
            }
        }

        public bool Contains(string siteName) { lock (_sites) return _sites.ContainsKey(siteName); }

        public void UnregisterSite(string siteName) { lock (_sites) _sites.Remove(siteName); }
    }

    /// <summary>One site: items added through it go to the strip's item collection.</summary>
    public class UIExtensionSite : IEnumerable<object>
    {
        private readonly ToolStripItemCollection _target;
        private readonly List<object> _added = new List<object>();

        internal UIExtensionSite(object uiElement)
        {
            _target = uiElement as ToolStripItemCollection
                ?? (uiElement as ToolStrip)?.Items
                ?? (uiElement as ToolStripDropDownItem)?.DropDownItems;
            if (_target == null) throw new ArgumentException("Unsupported UI element " + uiElement + ".", nameof(uiElement));
        }

        public TElement Add<TElement>(TElement uiElement)
        {
            _target.Add((ToolStripItem)(object)uiElement);
            if (!_added.Contains(uiElement)) _added.Add(uiElement);
            return uiElement;
        }

        public void Remove(object uiElement)
        {
            _added.Remove(uiElement);
            ToolStripItem item = uiElement as ToolStripItem;
            if (item != null && _target.Contains(item)) _target.Remove(item);
        }

        /// <summary>Removes every item added through this site.</summary>
        public void Clear()
        {
            foreach (object o in _added.ToArray()) Remove(o);
        }

        public bool Contains(object uiElement) { return _added.Contains(uiElement); }

        public int Count { get { return _added.Count; } }

        public IEnumerator<object> GetEnumerator() { return new List<object>(_added).GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
