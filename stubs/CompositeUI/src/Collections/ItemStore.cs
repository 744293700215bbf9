// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>
    /// The objects of one WorkItem by id, in the order they were added. Items, SmartParts, WorkItems
    /// and Workspaces are views of it filtered by type.
    /// </summary>
    internal sealed class ItemStore
    {
        private readonly object m_Lock = new object();
        private readonly List<KeyValuePair<string, object>> m_Entries = new List<KeyValuePair<string, object>>();
        private readonly Dictionary<string, object> m_ById = new Dictionary<string, object>();

        internal void Add(string id, object item)
        {
            lock (m_Lock)
            {
                if (m_ById.ContainsKey(id))
                    throw new ArgumentException("An object with the id \"" + id + "\" is already in the WorkItem.", "id");
                m_ById.Add(id, item);
                m_Entries.Add(new KeyValuePair<string, object>(id, item));
            }
        }

        internal object Get(string id)
        {
            lock (m_Lock)
            {
                object item;
                return id != null && m_ById.TryGetValue(id, out item) ? item : null;
            }
        }

        internal bool ContainsObject(object item)
        {
            lock (m_Lock)
            {
                foreach (KeyValuePair<string, object> e in m_Entries)
                    if (ReferenceEquals(e.Value, item))
                        return true;
                return false;
            }
        }

        /// <summary>Removes every entry holding the object; true when one was there.</summary>
        internal bool RemoveObject(object item)
        {
            lock (m_Lock)
            {
                foreach (KeyValuePair<string, object> e in m_Entries)
                    if (ReferenceEquals(e.Value, item))
                        m_ById.Remove(e.Key);
                return m_Entries.RemoveAll(e => ReferenceEquals(e.Value, item)) > 0;
            }
        }

        internal List<KeyValuePair<string, object>> Snapshot()
        {
            lock (m_Lock)
            {
                return new List<KeyValuePair<string, object>>(m_Entries);
            }
        }

        /// <summary>Empties the store and returns the distinct objects it held, last added first.</summary>
        internal List<object> Clear()
        {
            lock (m_Lock)
            {
                List<object> items = new List<object>();
                for (int i = m_Entries.Count - 1; i >= 0; i--)
                    if (!items.Exists(o => ReferenceEquals(o, m_Entries[i].Value)))
                        items.Add(m_Entries[i].Value);
                m_Entries.Clear();
                m_ById.Clear();
                return items;
            }
        }
    }
}
