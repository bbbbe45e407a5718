// Stands in for the Composite UI Application Block (CAB): the shell application, modules
// (ModuleInit and the profile catalog loader), Controller and DataEventArgs. Own code written
// from this repository's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.Services;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Base of a module: built with injection against the root work item, then Load() is called.</summary>
    public class ModuleInit
    {
        public virtual void AddServices() { }
        public virtual void Load() { AddServices(); }
    }

    /// <summary>Base of a controller: it gets the work item it is added to.</summary>
    public class Controller
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        protected State State { get { return WorkItem == null ? null : WorkItem.State; } }
    }

    /// <summary>Runs an application: root work item, shell, modules from ProfileCatalog.xml, then Start().</summary>
    public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
    {
        public TWorkItem RootWorkItem { get; private set; }

        public void Run()
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) => OnUnhandledException(s, e);
            OnRunStarting();
            RootWorkItem = new TWorkItem();
            Builder.BuildUp(RootWorkItem, RootWorkItem);
            Builder.Wire(RootWorkItem, RootWorkItem);
            RootWorkItem.Services.Add(new ModuleLoaderService());
            AddServices();
            CreateShell();
            LoadModules();
            Start();
        }

        internal virtual void OnRunStarting() { }
        internal virtual void CreateShell() { }
        protected virtual void AddServices() { }

        /// <summary>Loads the modules listed in ProfileCatalog.xml beside the program, in order.</summary>
        protected virtual void LoadModules()
        {
            string catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml");
            if (File.Exists(catalog)) RootWorkItem.Services.Get<ModuleLoaderService>().Load(RootWorkItem, catalog);
        }

        protected abstract void Start();

        public virtual void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Console.Error.WriteLine("Unhandled exception: " + e.ExceptionObject);
        }
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>A CAB application whose shell is a Form run by Application.Run.</summary>
    public class FormShellApplication<TWorkItem, TShell> : CabApplication<TWorkItem>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        public TShell Shell { get; private set; }

        internal override void OnRunStarting()
        {
            try { Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException); }
            catch (InvalidOperationException) { }
            Application.ThreadException += (s, e) => OnUnhandledException(s, new UnhandledExceptionEventArgs(e.Exception, false));
            Application.EnableVisualStyles();
        }

        internal override void CreateShell()
        {
            RootWorkItem.UIContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
            RootWorkItem.UIThreadId = Thread.CurrentThread.ManagedThreadId;
            BeforeShellCreated();
            Shell = RootWorkItem.Items.AddNew<TShell>();
            Shell.FormClosed += delegate { RootWorkItem.UIClosed.Set(); };
            AfterShellCreated();
        }

        protected virtual void BeforeShellCreated() { }
        protected virtual void AfterShellCreated() { }

        protected override void Start()
        {
            try { Application.Run(Shell); }
            finally { RootWorkItem.UIClosed.Set(); }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    /// <summary>Loads module assemblies: each public ModuleInit is built against the work item and its Load() called.</summary>
    public class ModuleLoaderService
    {
        private readonly List<Assembly> _loaded = new List<Assembly>();

        public IList<Assembly> LoadedModules { get { return _loaded.AsReadOnly(); } }

        /// <summary>Loads the modules a profile catalog lists (ModuleInfo AssemblyFile, relative to the catalog), in order.</summary>
        public void Load(WorkItem workItem, string catalogFile)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(catalogFile));
            Assembly[] modules = XDocument.Load(catalogFile).Descendants()
                .Where(x => x.Name.LocalName == "ModuleInfo")
                .Select(x => LoadAssembly(Path.Combine(dir, (string)x.Attribute("AssemblyFile")))).ToArray();
            Load(workItem, modules);
        }

        public void Load(WorkItem workItem, params Assembly[] assemblies)
        {
            foreach (Assembly assembly in assemblies)
            {
                if (_loaded.Contains(assembly)) continue;
                _loaded.Add(assembly);
                foreach (Type t in assembly.GetExportedTypes())
                {
                    if (t.IsAbstract || !typeof(ModuleInit).IsAssignableFrom(t)) continue;
                    ModuleInit module = (ModuleInit)Builder.Create(t, workItem);
                    Builder.BuildUp(module, workItem);
                    module.Load();
                }
            }
        }

        private static Assembly LoadAssembly(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Module assembly not found: " + path, path);
            AssemblyName name = AssemblyName.GetAssemblyName(path);
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name);
            if (loaded != null) return loaded;
            try { return Assembly.Load(name); }
            catch (IOException) { return Assembly.LoadFrom(path); }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Utility
{
    /// <summary>Event arguments carrying one value.</summary>
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data) { Data = data; }
        public TData Data { get; }
        public override string ToString() { return Data == null ? string.Empty : Data.ToString(); }
    }
}
