// Stands in for the Composite UI Application Block (CAB): workspaces and smart part
// information. Own code written from this repository's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; set; }
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public SmartPartInfo() { }
        public SmartPartInfo(string title, string description) { Title = title; Description = description; }
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; }
    }

    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        public WorkspaceCancelEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; }
    }

    /// <summary>A place in the UI where smart parts (controls) are shown.</summary>
    public interface IWorkspace
    {
        object ActiveSmartPart { get; }
        ReadOnlyCollection<object> SmartParts { get; }
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
        void Show(object smartPart);
        void Show(object smartPart, ISmartPartInfo smartPartInfo);
        void Activate(object smartPart);
        void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo);
        void Hide(object smartPart);
        void Close(object smartPart);
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Shows its smart parts stacked on top of each other (filling it); the active one is in front.</summary>
    public class DeckWorkspace : Control, IWorkspace
    {
        private readonly List<object> _parts = new List<object>();
        private readonly List<object> _recent = new List<object>();

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public object ActiveSmartPart { get; private set; }
        public ReadOnlyCollection<object> SmartParts { get { return new List<object>(_parts).AsReadOnly(); } }

        public void Show(object smartPart) { Show(smartPart, null); }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control c = (Control)smartPart;
            if (!_parts.Contains(smartPart))
            {
                _parts.Add(smartPart);
                c.Dock = DockStyle.Fill;
                Controls.Add(c);
            }
            Activate(smartPart);
        }

        public void Activate(object smartPart)
        {
            if (!_parts.Contains(smartPart)) throw new ArgumentException("The smart part is not shown in this workspace.", nameof(smartPart));
            Control c = (Control)smartPart;
            c.Show();
            c.BringToFront();
            _recent.Remove(smartPart);
            _recent.Add(smartPart);
            ActiveSmartPart = smartPart;
            SmartPartActivated?.Invoke(this, new WorkspaceEventArgs(smartPart));
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { }

        public void Hide(object smartPart)
        {
            if (!_parts.Contains(smartPart)) return;
            ((Control)smartPart).Hide();
            _recent.Remove(smartPart);
            if (ReferenceEquals(ActiveSmartPart, smartPart)) ActivateRecent();
        }

        public void Close(object smartPart)
        {
            if (!_parts.Contains(smartPart)) return;
            WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
            SmartPartClosing?.Invoke(this, args);
            if (args.Cancel) return;
            _parts.Remove(smartPart);
            _recent.Remove(smartPart);
            Controls.Remove((Control)smartPart);
            if (ReferenceEquals(ActiveSmartPart, smartPart)) ActivateRecent();
        }

        private void ActivateRecent()
        {
            ActiveSmartPart = null;
            if (_recent.Count > 0) Activate(_recent[_recent.Count - 1]);
        }
    }

    /// <summary>Shows each smart part on its own tab page, titled from its SmartPartInfo.</summary>
    public class TabWorkspace : TabControl, IWorkspace
    {
        private readonly List<object> _parts = new List<object>();
        private readonly Dictionary<object, TabPage> _pages = new Dictionary<object, TabPage>(RefEq.Instance);
        private bool _changing;

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public object ActiveSmartPart { get; private set; }
        public ReadOnlyCollection<object> SmartParts { get { return new List<object>(_parts).AsReadOnly(); } }

        public void Show(object smartPart) { Show(smartPart, null); }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control c = (Control)smartPart;
            TabPage page;
            if (!_pages.TryGetValue(smartPart, out page))
            {
                page = new TabPage();
                c.Dock = DockStyle.Fill;
                page.Controls.Add(c);
                _pages[smartPart] = page;
                _parts.Add(smartPart);
                if (smartPartInfo == null) page.Text = string.IsNullOrEmpty(c.Text) ? c.Name : c.Text;
            }
            ApplySmartPartInfo(smartPart, smartPartInfo);
            // Every new page is appended at the end and the part is always selected. CAB's
            // TabWorkspace, given a TabSmartPartInfo, can instead put the tab at the beginning or
            // leave it unselected.
            if (!TabPages.Contains(page))
            {
                _changing = true;
                try { TabPages.Add(page); }
                finally { _changing = false; }
            }
            Activate(smartPart);
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            TabPage page;
            if (smartPartInfo == null || !_pages.TryGetValue(smartPart, out page)) return;
            page.Text = smartPartInfo.Title;
            page.ToolTipText = smartPartInfo.Description;
        }

        public void Activate(object smartPart)
        {
            TabPage page;
            if (!_pages.TryGetValue(smartPart, out page)) throw new ArgumentException("The smart part is not shown in this workspace.", nameof(smartPart));
            _changing = true;
            try { SelectedTab = page; }
            finally { _changing = false; }
            ((Control)smartPart).Show();
            ActiveSmartPart = smartPart;
            SmartPartActivated?.Invoke(this, new WorkspaceEventArgs(smartPart));
        }

        public void Hide(object smartPart)
        {
            TabPage page;
            if (!_pages.TryGetValue(smartPart, out page)) return;
            RemovePage(page);
        }

        public void Close(object smartPart)
        {
            TabPage page;
            if (!_pages.TryGetValue(smartPart, out page)) return;
            WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
            SmartPartClosing?.Invoke(this, args);
            if (args.Cancel) return;
            _pages.Remove(smartPart);
            _parts.Remove(smartPart);
            RemovePage(page);
            page.Controls.Remove((Control)smartPart);
            page.Dispose();
        }

        private void RemovePage(TabPage page)
        {
            _changing = true;
            try { TabPages.Remove(page); }
            finally { _changing = false; }
            ActivateSelected();
        }

        /// <summary>A page selected by the user (or left selected after a removal) activates its smart part.</summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_changing) ActivateSelected();
        }

        private void ActivateSelected()
        {
            object part = null;
            foreach (KeyValuePair<object, TabPage> p in _pages)
                if (ReferenceEquals(p.Value, SelectedTab)) part = p.Key;
            if (ReferenceEquals(part, ActiveSmartPart)) return;
            ActiveSmartPart = part;
            if (part != null) SmartPartActivated?.Invoke(this, new WorkspaceEventArgs(part));
        }
    }
}
