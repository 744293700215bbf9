// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Injects a service found in the WorkItem (or its parents) the object is built into. A property or
    /// parameter of a WorkItem type receives that WorkItem itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        private bool m_Required = true;

        /// <summary>The type the service is registered as; the member's own type when null.</summary>
        public Type Type { get; set; }

        /// <summary>When true (the default) a missing service throws <see cref="ServiceMissingException"/>.</summary>
        public bool Required
        {
            get { return m_Required; }
            set { m_Required = value; }
        }
    }

    /// <summary>
    /// Thrown when a required service is not registered in the WorkItem chain.
    /// </summary>
    [Serializable]
    public class ServiceMissingException : Exception
    {
        /// <summary>Creates the exception for the missing service type.</summary>
        public ServiceMissingException(Type serviceType)
            : base("The service " + serviceType + " is not registered.")
        {
        }
    }
}
