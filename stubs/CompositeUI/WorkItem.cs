// Stands in for the Composite UI Application Block (CAB): the work item, its State and its
// Services. Own code written from this repository's callers.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// A container of items, child work items, services, workspaces and state. Objects added are
    /// built up: dependencies injected, event publications/subscriptions and command handlers wired.
    /// </summary>
    public class WorkItem
    {
        internal static readonly object Sync = new object();
        internal readonly List<KeyValuePair<string, object>> Entries = new List<KeyValuePair<string, object>>();
        internal readonly Dictionary<object, Wiring> Wirings = new Dictionary<object, Wiring>(RefEq.Instance);
        internal readonly CommandCollection OwnCommands = new CommandCollection();
        private readonly UIExtensionSiteCollection _sites = new UIExtensionSiteCollection();
        internal SynchronizationContext UIContext;
        internal int UIThreadId;
        internal readonly ManualResetEvent UIClosed = new ManualResetEvent(false);

        public WorkItem()
        {
            Items = new ManagedObjectCollection<object>(this, null, false);
            WorkItems = new ManagedObjectCollection<WorkItem>(this, o => o is WorkItem, false);
            SmartParts = new ManagedObjectCollection<object>(this, o => o.GetType().IsDefined(typeof(SmartPartAttribute), true), false);
            Workspaces = new ManagedObjectCollection<IWorkspace>(this, o => o is IWorkspace, true);
            Services = new ServiceCollection(this);
            State = new State();
        }

        public string ID { get; internal set; }
        public WorkItem Parent { get; internal set; }
        public WorkItem RootWorkItem { get { return Parent == null ? this : Parent.RootWorkItem; } }

        public ManagedObjectCollection<object> Items { get; }
        public ManagedObjectCollection<WorkItem> WorkItems { get; }
        public ManagedObjectCollection<object> SmartParts { get; }
        public ManagedObjectCollection<IWorkspace> Workspaces { get; }
        public ServiceCollection Services { get; }
        public State State { get; }

        /// <summary>Commands are shared by name through the whole work item tree.</summary>
        public CommandCollection Commands { get { return RootWorkItem.OwnCommands; } }

        /// <summary>UI extension sites are shared through the whole work item tree.</summary>
        public UIExtensionSiteCollection UIExtensionSites { get { return RootWorkItem._sites; } }

        public virtual void Run() { }

        internal void AddItem(object item, string id)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            if (id == null) id = Guid.NewGuid().ToString();
            bool known;
            lock (Sync)
            {
                if (IndexOf(id) >= 0) throw new ArgumentException("An item with the ID '" + id + "' already exists.", nameof(id));
                known = Entries.Exists(p => ReferenceEquals(p.Value, item));
                Entries.Add(new KeyValuePair<string, object>(id, item));
            }
            if (known) return;
            WorkItem child = item as WorkItem;
            if (child != null)
            {
                child.Parent = this;
                child.ID = id;
                child.OwnCommands.MergeInto(Commands);
            }
            Builder.BuildUp(item, this);
            Builder.Wire(item, this);
            // Only a Form's child controls are searched here, and only workspaces that have a name
            // are added. CAB's WinForms build strategy also searches the controls of any other
            // control it builds, and registers the smart parts it finds there.
            if (item is Form) RegisterWorkspaces(((Form)item).Controls);
        }

        private void RegisterWorkspaces(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                if (c is IWorkspace && !string.IsNullOrEmpty(c.Name) && Items.Get(c.Name) == null) AddItem(c, c.Name);
                RegisterWorkspaces(c.Controls);
            }
        }

        internal bool RemoveItem(object item)
        {
            int removed;
            lock (Sync) removed = Entries.RemoveAll(p => ReferenceEquals(p.Value, item));
            if (removed == 0) return false;
            Builder.Unwire(item, this);
            WorkItem child = item as WorkItem;
            if (child != null && child.Parent == this) child.Parent = null;
            return true;
        }

        internal int IndexOf(string id)
        {
            return Entries.FindIndex(p => p.Key == id);
        }

        internal object Find(string id)
        {
            lock (Sync)
            {
                int i = IndexOf(id);
                return i < 0 ? null : Entries[i].Value;
            }
        }
    }

    /// <summary>Named values kept by a work item.</summary>
    public class State
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { lock (_values) { object v; return _values.TryGetValue(key, out v) ? v : null; } }
            set
            {
                lock (_values) _values[key] = value;
                StateChanged?.Invoke(this, new StateChangedEventArgs(key, value));
            }
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        public void Remove(string key) { lock (_values) _values.Remove(key); }
        public ICollection<string> Keys { get { lock (_values) return new List<string>(_values.Keys); } }
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(string key, object newValue) { Key = key; NewValue = newValue; }
        public string Key { get; }
        public object NewValue { get; }
    }

    /// <summary>Services of a work item, keyed by the type they are registered as; lookups search the parents.</summary>
    public class ServiceCollection
    {
        private readonly WorkItem _owner;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner)
        {
            _owner = owner;
            _services[typeof(WorkItem)] = owner;
        }

        public void Add<TService>(TService serviceInstance) { Add(typeof(TService), serviceInstance); }

        public void Add(Type serviceType, object serviceInstance)
        {
            if (serviceInstance == null) throw new ArgumentNullException(nameof(serviceInstance));
            lock (WorkItem.Sync)
            {
                if (_services.ContainsKey(serviceType)) throw new ArgumentException("A service of type " + serviceType + " is already registered.");
                _services[serviceType] = serviceInstance;
            }
            Builder.BuildUp(serviceInstance, _owner);
            Builder.Wire(serviceInstance, _owner);
        }

        public TService AddNew<TService>() { return AddNew<TService, TService>(); }

        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            TService service = (TService)Builder.Create(typeof(TService), _owner);
            Add(typeof(TRegisterAs), service);
            return service;
        }

        public TService Get<TService>() { return Get<TService>(false); }

        public TService Get<TService>(bool ensureExists) { return (TService)Get(typeof(TService), ensureExists); }

        public object Get(Type serviceType) { return Get(serviceType, false); }

        public object Get(Type serviceType, bool ensureExists)
        {
            lock (WorkItem.Sync)
            {
                for (WorkItem w = _owner; w != null; w = w.Parent)
                {
                    object s;
                    if (w.Services._services.TryGetValue(serviceType, out s)) return s;
                }
            }
            if (ensureExists) throw new ServiceMissingException(serviceType);
            return null;
        }

        public bool Contains<TService>() { return Contains(typeof(TService)); }
        public bool Contains(Type serviceType) { lock (WorkItem.Sync) return _services.ContainsKey(serviceType); }

        public void Remove<TService>() { Remove(typeof(TService)); }

        public void Remove(Type serviceType)
        {
            object s;
            lock (WorkItem.Sync)
            {
                if (!_services.TryGetValue(serviceType, out s) || s == _owner) return;
                _services.Remove(serviceType);
            }
            Builder.Unwire(s, _owner);
        }
    }

    public class ServiceMissingException : Exception
    {
        public ServiceMissingException(Type serviceType) : base("The service " + serviceType + " is not registered.") { }
    }
}

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>A view on a work item's items (all of them, or those passing a filter).</summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem _owner;
        private readonly Func<object, bool> _filter;
        private readonly bool _searchParents;

        internal ManagedObjectCollection(WorkItem owner, Func<object, bool> filter, bool searchParents)
        {
            _owner = owner;
            _filter = filter;
            _searchParents = searchParents;
        }

        private bool Accepts(object o) { return o != null && (_filter == null || _filter(o)); }

        public TItem this[string id] { get { return Get(id); } }

        public TItem Get(string id)
        {
            for (WorkItem w = _owner; w != null; w = _searchParents ? w.Parent : null)
            {
                object o = w.Find(id);
                if (Accepts(o)) return (TItem)o;
            }
            return default(TItem);
        }

        public TTypeToGet Get<TTypeToGet>(string id)
        {
            object o = Get(id);
            return o is TTypeToGet ? (TTypeToGet)o : default(TTypeToGet);
        }

        public void Add(TItem item) { _owner.AddItem(item, null); }
        public void Add(TItem item, string id) { _owner.AddItem(item, id); }

        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem { return AddNew<TTypeToBuild>(null); }

        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
        }

        public TItem AddNew(Type typeToBuild, string id = null)
        {
            object o = Builder.Create(typeToBuild, _owner);
            _owner.AddItem(o, id);
            return (TItem)o;
        }

        public void Remove(TItem item) { _owner.RemoveItem(item); }

        public bool Contains(string id) { return Accepts(_owner.Find(id)); }

        public bool ContainsObject(TItem item)
        {
            lock (WorkItem.Sync) return _owner.Entries.Exists(p => ReferenceEquals(p.Value, item) && Accepts(p.Value));
        }

        public ICollection<TSearchType> FindByType<TSearchType>()
        {
            List<TSearchType> found = new List<TSearchType>();
            foreach (KeyValuePair<string, TItem> p in this)
                if (p.Value is TSearchType && !found.Exists(f => ReferenceEquals(f, p.Value))) found.Add((TSearchType)(object)p.Value);
            return found;
        }

        public ICollection<TItem> FindByType(Type searchType)
        {
            List<TItem> found = new List<TItem>();
            foreach (KeyValuePair<string, TItem> p in this)
                if (searchType.IsInstanceOfType(p.Value) && !found.Exists(f => ReferenceEquals(f, p.Value))) found.Add(p.Value);
            return found;
        }

        public int Count { get { return Snapshot().Count; } }

        private List<KeyValuePair<string, TItem>> Snapshot()
        {
            List<KeyValuePair<string, TItem>> list = new List<KeyValuePair<string, TItem>>();
            lock (WorkItem.Sync)
                foreach (KeyValuePair<string, object> p in _owner.Entries)
                    if (Accepts(p.Value)) list.Add(new KeyValuePair<string, TItem>(p.Key, (TItem)p.Value));
            return list;
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator() { return Snapshot().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
