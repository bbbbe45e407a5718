// Stands in for the Composite UI Application Block (CAB): named commands, their invokers and
// handlers. Own code written from this repository's callers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Commands
{
    /// <summary>
    /// A named command: invokers (a control's event) execute it; Execute calls every handler
    /// bound by [CommandHandler].
    /// </summary>
    public class Command
    {
        private static readonly MethodInfo InvokedMethod = typeof(Command).GetMethod("OnInvoked", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly List<Tuple<object, EventInfo, Delegate>> _invokers = new List<Tuple<object, EventInfo, Delegate>>();
        private EventHandler _handlers;
        private Command _forward;

        public Command(string name) { Name = name; }

        public string Name { get; }

        private Command Target { get { return _forward == null ? this : _forward.Target; } }

        public event EventHandler ExecuteAction
        {
            add { Command t = Target; lock (t) t._handlers += value; }
            remove { Command t = Target; lock (t) t._handlers -= value; }
        }

        /// <summary>Hooks the invoker's event (e.g. "Click") so that raising it executes the command.</summary>
        public void AddInvoker(object invoker, string eventName)
        {
            EventInfo ev = invoker.GetType().GetEvent(eventName);
            if (ev == null) throw new ArgumentException(invoker.GetType() + " has no event " + eventName + ".", nameof(eventName));
            Delegate d = Delegate.CreateDelegate(ev.EventHandlerType, this, InvokedMethod);
            ev.AddEventHandler(invoker, d);
            _invokers.Add(Tuple.Create(invoker, ev, d));
        }

        public void RemoveInvoker(object invoker, string eventName)
        {
            Tuple<object, EventInfo, Delegate> found = _invokers.Find(t => ReferenceEquals(t.Item1, invoker) && t.Item2.Name == eventName);
            if (found == null) return;
            found.Item2.RemoveEventHandler(invoker, found.Item3);
            _invokers.Remove(found);
        }

        private void OnInvoked(object sender, EventArgs e) { Execute(); }

        public virtual void Execute()
        {
            Command t = Target;
            EventHandler handlers;
            lock (t) handlers = t._handlers;
            handlers?.Invoke(t, EventArgs.Empty);
        }

        /// <summary>Hands this command's handlers to the command of the same name in the tree it joined.</summary>
        internal void ForwardTo(Command target)
        {
            if (ReferenceEquals(target, this)) return;
            EventHandler handlers;
            lock (this) { handlers = _handlers; _handlers = null; _forward = target; }
            if (handlers != null) target.ExecuteAction += handlers;
        }
    }

    /// <summary>The commands of a work item tree, created on first use of a name.</summary>
    public class CommandCollection : IEnumerable<Command>
    {
        private readonly Dictionary<string, Command> _commands = new Dictionary<string, Command>();

        public Command this[string name]
        {
            get
            {
                lock (_commands)
                {
                    Command c;
                    if (!_commands.TryGetValue(name, out c)) _commands[name] = c = new Command(name);
                    return c;
                }
            }
        }

        public Command Get(string name) { lock (_commands) { Command c; return _commands.TryGetValue(name, out c) ? c : null; } }

        public bool Contains(string name) { lock (_commands) return _commands.ContainsKey(name); }

        internal void MergeInto(CommandCollection target)
        {
            if (ReferenceEquals(target, this)) return;
            foreach (Command c in this) c.ForwardTo(target[c.Name]);
        }

        public IEnumerator<Command> GetEnumerator() { lock (_commands) return new List<Command>(_commands.Values).GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
