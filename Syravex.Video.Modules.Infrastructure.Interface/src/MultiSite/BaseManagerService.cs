/*
 * Base class that keeps operation contexts in a dictionary keyed by string. It gives derived
 * services add, remove and lookup helpers that treat a duplicate key or a missing key as a no-op
 * rather than an error.
 */
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.MultiSite
{
    public class BaseManagerService
    {
        protected SynchronizedDictionary<string, IMultiSiteOperationContext> m_Contexts;

        public BaseManagerService()
        {
            m_Contexts = new SynchronizedDictionary<string, IMultiSiteOperationContext>();
        }
        
        protected void AddContext(string key, IMultiSiteOperationContext context)
        {
            // An existing key keeps its first context, and a later add under the same key is
            // dropped without notice.
            if (!m_Contexts.ContainsKey(key))
                m_Contexts.Add(key, context);
        }

        protected void RemoveContext(string key)
        {
            if (m_Contexts.ContainsKey(key))
                m_Contexts.Remove(key);
        }

        protected IMultiSiteOperationContext GetContext(string key)
        {
            if (m_Contexts.ContainsKey(key))
                return m_Contexts[key];
            // A missing key yields null instead of an exception.
            return null;
        }
    }
}
