// Stands in for the Composite UI Application Block (CAB): the attributes that drive injection,
// the event broker, commands and smart parts. Own code written from this repository's callers.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks the constructor the builder uses.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute { }

    /// <summary>A parameter or property resolved by type (a work item, a service or an item) or by Name from Items.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class DependencyAttribute : Attribute
    {
        public string Name { get; set; }
    }
}

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>A parameter or property taken from the work item's services (searching its parents).</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        public Type Type { get; set; }
        public bool Required { get; set; } = true;
    }

    /// <summary>A property filled from the work item's State under the key (default: the property name).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StateAttribute : Attribute
    {
        public StateAttribute() { }
        public StateAttribute(string key) { Key = key; }
        public string Key { get; }
    }
}

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute { }
}

namespace Microsoft.Practices.CompositeUI.Commands
{
    /// <summary>Binds a method (object sender, EventArgs e) to the named command.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName) { CommandName = commandName; }
        public string CommandName { get; }
    }
}

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    public enum PublicationScope { Global, WorkItem, Descendants }

    public enum ThreadOption { Publisher, Background, UserInterface }

    /// <summary>Marks an event whose firing is delivered to every subscriber of the topic.</summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic) : this(topic, PublicationScope.Global) { }
        public EventPublicationAttribute(string topic, PublicationScope scope) { Topic = topic; Scope = scope; }
        public string Topic { get; }
        public PublicationScope Scope { get; }
    }

    /// <summary>Marks a method (object sender, EventArgs-derived e) called when the topic fires.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic) : this(topic, ThreadOption.Publisher) { }
        public EventSubscriptionAttribute(string topic, ThreadOption threadOption) { Topic = topic; ThreadOption = threadOption; }
        public string Topic { get; }
        public ThreadOption ThreadOption { get; set; }
    }
}
