// Stand-in for the Composite UI Application Block's ObjectBuilder, written from the callers in the parts.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>
    /// Marks the constructor the builder calls; its parameters are resolved like injected properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>
    /// Asks the builder for a new instance of the property's or parameter's type, built into the same
    /// WorkItem (and held in its Items).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute
    {
    }
}
