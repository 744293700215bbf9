// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>
    /// The services of a WorkItem by the type they are registered as. A lookup that misses here goes
    /// to the parent WorkItem; a WorkItem type resolves to the WorkItem itself. Services added or
    /// created here are built up in the WorkItem.
    /// </summary>
    public class ServiceCollection
    {
        private readonly WorkItem m_WorkItem;
        private readonly Dictionary<Type, object> m_Services = new Dictionary<Type, object>();
        private readonly Dictionary<Type, Type> m_OnDemand = new Dictionary<Type, Type>();
        private readonly object m_BuildLock = new object();

        internal ServiceCollection(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        /// <summary>Registers the service as <typeparamref name="TService"/>.</summary>
        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof(TService), serviceInstance);
        }

        private void Add(Type serviceType, object serviceInstance)
        {
            Guard.ArgumentNotNull(serviceType, "serviceType");
            Guard.ArgumentNotNull(serviceInstance, "serviceInstance");
            lock (m_Services)
            {
                if (m_Services.ContainsKey(serviceType) || m_OnDemand.ContainsKey(serviceType))
                    throw new ArgumentException("A service of type " + serviceType + " is already registered.");
                m_Services.Add(serviceType, serviceInstance);
            }
            try
            {
                m_WorkItem.BuildUp(serviceInstance);
            }
            catch
            {
                lock (m_Services)
                    m_Services.Remove(serviceType);
                throw;
            }
        }

        /// <summary>Builds a new <typeparamref name="TService"/> and registers it as <typeparamref name="TRegisterAs"/>.</summary>
        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            return (TService)AddNew(typeof(TService), typeof(TRegisterAs));
        }

        /// <summary>Builds a new service of the type and registers it under the other type.</summary>
        public object AddNew(Type serviceType, Type registerAs)
        {
            object service = CabBuilder.Create(serviceType, m_WorkItem);
            Add(registerAs, service);
            return service;
        }

        /// <summary>Registers a <typeparamref name="TService"/>, built on its first lookup as <typeparamref name="TRegisterAs"/>.</summary>
        public void AddOnDemand<TService, TRegisterAs>() where TService : TRegisterAs
        {
            AddOnDemand(typeof(TService), typeof(TRegisterAs));
        }

        private void AddOnDemand(Type serviceType, Type registerAs)
        {
            lock (m_Services)
            {
                if (m_Services.ContainsKey(registerAs) || m_OnDemand.ContainsKey(registerAs))
                    throw new ArgumentException("A service of type " + registerAs + " is already registered.");
                m_OnDemand.Add(registerAs, serviceType);
            }
        }

        /// <summary>The service, or null.</summary>
        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        /// <summary>The service; when <paramref name="ensureExists"/> is set a missing one throws.</summary>
        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        /// <summary>The service, or null.</summary>
        public object Get(Type serviceType)
        {
            return Get(serviceType, false);
        }

        /// <summary>The service; when <paramref name="ensureExists"/> is set a missing one throws.</summary>
        public object Get(Type serviceType, bool ensureExists)
        {
            Guard.ArgumentNotNull(serviceType, "serviceType");
            object service = null;
            for (WorkItem w = m_WorkItem; w != null && service == null; w = w.Parent)
                service = w.Services.GetLocal(serviceType);
            if (service == null && ensureExists)
                throw new ServiceMissingException(serviceType);
            return service;
        }

        private object GetLocal(Type serviceType)
        {
            if (typeof(WorkItem).IsAssignableFrom(serviceType) && serviceType.IsInstanceOfType(m_WorkItem))
                return m_WorkItem;
            object service;
            lock (m_Services)
            {
                if (m_Services.TryGetValue(serviceType, out service))
                    return service;
                if (!m_OnDemand.ContainsKey(serviceType))
                    return null;
            }
            // One thread builds an on-demand service; the others wait and then find it registered.
            lock (m_BuildLock)
            {
                Type onDemandType;
                lock (m_Services)
                {
                    if (m_Services.TryGetValue(serviceType, out service))
                        return service;
                    if (!m_OnDemand.TryGetValue(serviceType, out onDemandType))
                        return null;
                    m_OnDemand.Remove(serviceType);
                }
                return AddNew(onDemandType, serviceType);
            }
        }

        /// <summary>True when the service is registered here or in a parent.</summary>
        public bool Contains<TService>()
        {
            return Contains(typeof(TService));
        }

        private bool Contains(Type serviceType)
        {
            for (WorkItem w = m_WorkItem; w != null; w = w.Parent)
                if (w.Services.ContainsLocal(serviceType))
                    return true;
            return false;
        }

        private bool ContainsLocal(Type serviceType)
        {
            lock (m_Services)
                return m_Services.ContainsKey(serviceType) || m_OnDemand.ContainsKey(serviceType);
        }

        /// <summary>Unregisters the service from this WorkItem and tears it down.</summary>
        public void Remove<TService>()
        {
            Remove(typeof(TService));
        }

        private void Remove(Type serviceType)
        {
            object service;
            lock (m_Services)
            {
                m_OnDemand.Remove(serviceType);
                if (!m_Services.TryGetValue(serviceType, out service))
                    return;
                m_Services.Remove(serviceType);
            }
            m_WorkItem.TearDownIfUnused(service);
        }

        internal bool ContainsObject(object service)
        {
            lock (m_Services)
                foreach (object s in m_Services.Values)
                    if (ReferenceEquals(s, service))
                        return true;
            return false;
        }

        internal void Clear()
        {
            List<object> services;
            lock (m_Services)
            {
                services = new List<object>(m_Services.Values);
                m_Services.Clear();
                m_OnDemand.Clear();
            }
            foreach (object service in services)
                m_WorkItem.TearDownIfUnused(service);
        }
    }
}
