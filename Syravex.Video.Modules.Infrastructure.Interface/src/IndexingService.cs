/*
 * Provides a thread-guarded string-to-item index for subclasses. They fill and clear it through
 * the protected methods, while callers look items up by key. Storage is a SynchronizedDictionary,
 * so a repeated key keeps the first item, and a missing or null key gives the default value.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class IndexingService<T>: IIndexingService<T>
    {
        protected SynchronizedDictionary<string, T> m_Mapping = new SynchronizedDictionary<string, T>();

        /// <summary>
        /// A key already present keeps its earlier item; the new one is dropped without error.
        /// </summary>
        protected void AddItemIndex(string key, T item)
        {
            m_Mapping.Add(key, item);         
        }        
        
        protected void RemoveItemIndex(string key)
        {
            if (m_Mapping.ContainsKey(key))
            {
                m_Mapping.Remove(key);
            }
        }

        protected void ClearIndex()
        {
            m_Mapping.Clear();
        }
        #region IIndexingService Members

        public T GetItemByKey(string key)
        {
            // The check and the read are separate locked calls; the indexer would return the
            // default for a missing key anyway.
            if (m_Mapping.ContainsKey(key))
                return m_Mapping[key];

            return default(T);
        }

        public bool ContainsIndex(string key)
        {
            return m_Mapping.ContainsKey(key);
        }
        #endregion
    }
}
