// Stands in for the Composite UI Application Block (CAB): the object builder (constructor and
// property injection) and the event broker / command wiring. Own code written from this
// repository's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RuntimeHelpers = System.Runtime.CompilerServices.RuntimeHelpers;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    internal sealed class RefEq : IEqualityComparer<object>
    {
        public static readonly RefEq Instance = new RefEq();
        public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
        public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
    }

    /// <summary>What the builder hooked up for one object in one work item.</summary>
    internal sealed class Wiring
    {
        public readonly List<KeyValuePair<EventInfo, Delegate>> Publications = new List<KeyValuePair<EventInfo, Delegate>>();
        public readonly List<Subscription> Subscriptions = new List<Subscription>();
        public readonly List<KeyValuePair<Command, EventHandler>> Handlers = new List<KeyValuePair<Command, EventHandler>>();
    }

    internal sealed class Subscription
    {
        public object Target;
        public MethodInfo Method;
        public string Topic;
        public ThreadOption Option;

        public void Dispatch(WorkItem root, object sender, EventArgs e)
        {
            if (Option == ThreadOption.Background)
                ThreadPool.QueueUserWorkItem(delegate { Invoke(sender, e); });
            else if (Option == ThreadOption.UserInterface && root.UIContext != null && Thread.CurrentThread.ManagedThreadId != root.UIThreadId)
            {
                // Posted and awaited (rather than Send) so that a caller never waits on a UI loop that has ended.
                if (root.UIClosed.WaitOne(0)) return;
                ExceptionDispatchInfo error = null;
                ManualResetEvent done = new ManualResetEvent(false);
                root.UIContext.Post(delegate
                {
                    try { Invoke(sender, e); }
                    catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                    finally { done.Set(); }
                }, null);
                if (WaitHandle.WaitAny(new WaitHandle[] { done, root.UIClosed }) != 0) return;
                if (error != null) error.Throw();
            }
            else Invoke(sender, e);
        }

        private void Invoke(object sender, EventArgs e)
        {
            try { Method.Invoke(Target, new object[] { sender, e }); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
        }
    }

    /// <summary>The handler hooked to a publishing event: it fires the topic.</summary>
    internal sealed class PublisherSink
    {
        public static readonly MethodInfo HandleMethod = typeof(PublisherSink).GetMethod("Handle");
        private readonly WorkItem _workItem;
        private readonly string _topic;
        private readonly PublicationScope _scope;

        public PublisherSink(WorkItem workItem, string topic, PublicationScope scope)
        {
            _workItem = workItem;
            _topic = topic;
            _scope = scope;
        }

        public void Handle(object sender, EventArgs e) { Builder.Fire(_workItem, _topic, _scope, sender, e); }
    }

    internal static class Builder
    {
        private sealed class Plan
        {
            public readonly List<PropertyInfo> Properties = new List<PropertyInfo>();
            public readonly List<KeyValuePair<EventInfo, EventPublicationAttribute>> Publications = new List<KeyValuePair<EventInfo, EventPublicationAttribute>>();
            public readonly List<KeyValuePair<MethodInfo, EventSubscriptionAttribute>> Subscriptions = new List<KeyValuePair<MethodInfo, EventSubscriptionAttribute>>();
            public readonly List<KeyValuePair<MethodInfo, string>> Handlers = new List<KeyValuePair<MethodInfo, string>>();
        }

        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly Dictionary<Type, Plan> Plans = new Dictionary<Type, Plan>();

        private static Plan GetPlan(Type t)
        {
            lock (Plans)
            {
                Plan p;
                if (Plans.TryGetValue(t, out p)) return p;
                p = new Plan();
                foreach (PropertyInfo pi in t.GetProperties(Members))
                    if (pi.IsDefined(typeof(ServiceDependencyAttribute), true) || pi.IsDefined(typeof(DependencyAttribute), true) || pi.IsDefined(typeof(StateAttribute), true))
                        p.Properties.Add(pi);
                foreach (EventInfo ei in t.GetEvents(Members))
                    foreach (EventPublicationAttribute a in ei.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                        p.Publications.Add(new KeyValuePair<EventInfo, EventPublicationAttribute>(ei, a));
                foreach (MethodInfo mi in t.GetMethods(Members))
                {
                    foreach (EventSubscriptionAttribute a in mi.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                        p.Subscriptions.Add(new KeyValuePair<MethodInfo, EventSubscriptionAttribute>(mi, a));
                    foreach (CommandHandlerAttribute a in mi.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                        p.Handlers.Add(new KeyValuePair<MethodInfo, string>(mi, a.CommandName));
                }
                Plans[t] = p;
                return p;
            }
        }

        /// <summary>Creates an object with the [InjectionConstructor] (else the public one with most parameters).</summary>
        public static object Create(Type t, WorkItem context)
        {
            ConstructorInfo[] ctors = t.GetConstructors(Members);
            ConstructorInfo ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                ?? ctors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null) throw new InvalidOperationException("No public constructor on " + t + ".");
            object[] args = ctor.GetParameters().Select(p => Resolve(p.ParameterType,
                (ServiceDependencyAttribute)Attribute.GetCustomAttribute(p, typeof(ServiceDependencyAttribute)),
                (DependencyAttribute)Attribute.GetCustomAttribute(p, typeof(DependencyAttribute)), context)).ToArray();
            try { return ctor.Invoke(args); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
        }

        private static object Resolve(Type type, ServiceDependencyAttribute service, DependencyAttribute dependency, WorkItem context)
        {
            if (service != null)
                return context.Services.Get(service.Type ?? type, service.Required);
            if (dependency != null && dependency.Name != null)
                for (WorkItem w = context; w != null; w = w.Parent)
                {
                    object item = w.Find(dependency.Name);
                    if (item != null) return item;
                }
            if (typeof(WorkItem).IsAssignableFrom(type) && type.IsInstanceOfType(context)) return context;
            object found = context.Services.Get(type) ?? context.Items.FindByType(type).FirstOrDefault();
            if (found == null && type.IsValueType) found = Activator.CreateInstance(type);
            return found;
        }

        /// <summary>Injects the [ServiceDependency], [Dependency] and [State] properties of an object.</summary>
        public static void BuildUp(object obj, WorkItem context)
        {
            foreach (PropertyInfo pi in GetPlan(obj.GetType()).Properties)
            {
                MethodInfo setter = pi.GetSetMethod(true);
                if (setter == null) continue;
                object value;
                StateAttribute state = (StateAttribute)Attribute.GetCustomAttribute(pi, typeof(StateAttribute));
                if (state != null)
                {
                    string key = state.Key ?? pi.Name;
                    if (!context.State.Contains(key)) continue;
                    value = context.State[key];
                }
                else value = Resolve(pi.PropertyType,
                    (ServiceDependencyAttribute)Attribute.GetCustomAttribute(pi, typeof(ServiceDependencyAttribute)),
                    (DependencyAttribute)Attribute.GetCustomAttribute(pi, typeof(DependencyAttribute)), context);
                try { setter.Invoke(obj, new[] { value }); }
                catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
        }

        /// <summary>Hooks the object's event publications, subscriptions and command handlers into the work item.</summary>
        public static void Wire(object obj, WorkItem workItem)
        {
            Plan plan = GetPlan(obj.GetType());
            if (plan.Publications.Count + plan.Subscriptions.Count + plan.Handlers.Count == 0) return;
            Wiring w = new Wiring();
            foreach (KeyValuePair<EventInfo, EventPublicationAttribute> p in plan.Publications)
            {
                Delegate d = Delegate.CreateDelegate(p.Key.EventHandlerType, new PublisherSink(workItem, p.Value.Topic, p.Value.Scope), PublisherSink.HandleMethod);
                p.Key.AddEventHandler(obj, d);
                w.Publications.Add(new KeyValuePair<EventInfo, Delegate>(p.Key, d));
            }
            foreach (KeyValuePair<MethodInfo, EventSubscriptionAttribute> s in plan.Subscriptions)
                w.Subscriptions.Add(new Subscription { Target = obj, Method = s.Key, Topic = s.Value.Topic, Option = s.Value.ThreadOption });
            foreach (KeyValuePair<MethodInfo, string> h in plan.Handlers)
            {
                Command command = workItem.Commands[h.Value];
                EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), obj, h.Key);
                command.ExecuteAction += handler;
                w.Handlers.Add(new KeyValuePair<Command, EventHandler>(command, handler));
            }
            lock (WorkItem.Sync) workItem.Wirings[obj] = w;
        }

        public static void Unwire(object obj, WorkItem workItem)
        {
            Wiring w;
            lock (WorkItem.Sync)
            {
                if (!workItem.Wirings.TryGetValue(obj, out w)) return;
                workItem.Wirings.Remove(obj);
            }
            foreach (KeyValuePair<EventInfo, Delegate> p in w.Publications) p.Key.RemoveEventHandler(obj, p.Value);
            foreach (KeyValuePair<Command, EventHandler> h in w.Handlers) h.Key.ExecuteAction -= h.Value;
        }

        /// <summary>Delivers a fired topic to the subscribers within the scope, in the order they were added.</summary>
        public static void Fire(WorkItem publisherWorkItem, string topic, PublicationScope scope, object sender, EventArgs e)
        {
            WorkItem root = publisherWorkItem.RootWorkItem;
            List<Subscription> targets = new List<Subscription>();
            lock (WorkItem.Sync)
                Collect(scope == PublicationScope.Global ? root : publisherWorkItem, topic, scope != PublicationScope.WorkItem, targets, new HashSet<object>(RefEq.Instance));
            List<Exception> errors = null;
            foreach (Subscription s in targets)
            {
                try { s.Dispatch(root, sender, e); }
                catch (Exception ex) { (errors = errors ?? new List<Exception>()).Add(ex); }
            }
            if (errors == null) return;
            // This stub rethrows a single failing subscriber's exception as it is. CAB's event
            // broker wraps any subscriber failures, even just one, in an EventTopicException.
            if (errors.Count == 1) ExceptionDispatchInfo.Capture(errors[0]).Throw();
            throw new EventTopicException(topic, errors);
        }

        private static void Collect(WorkItem w, string topic, bool descend, List<Subscription> targets, HashSet<object> seen)
        {
            if (!seen.Add(w)) return;
            foreach (Wiring wiring in w.Wirings.Values)
                foreach (Subscription s in wiring.Subscriptions)
                    if (s.Topic == topic) targets.Add(s);
            if (!descend) return;
            foreach (KeyValuePair<string, object> p in w.Entries)
                if (p.Value is WorkItem) Collect((WorkItem)p.Value, topic, true, targets, seen);
        }
    }
}

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>Thrown after every subscriber ran when more than one of them failed.</summary>
    public class EventTopicException : Exception
    {
        public EventTopicException(string topic, IList<Exception> exceptions)
            : base("Subscribers of " + topic + " failed: " + string.Join("; ", exceptions.Select(x => x.Message)), exceptions[0])
        {
            Topic = topic;
            Exceptions = new List<Exception>(exceptions).AsReadOnly();
        }

        public string Topic { get; }
        public IList<Exception> Exceptions { get; }
    }
}
