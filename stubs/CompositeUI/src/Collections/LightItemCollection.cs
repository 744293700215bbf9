// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>
    /// Plain named objects of a WorkItem. The modules add and remove them from the user interface
    /// thread and from background event handlers (a tile's TileClosed) at once, so each member
    /// takes the collection's lock.
    /// </summary>
    public class LightItemCollection
    {
        private readonly Dictionary<string, object> m_Items = new Dictionary<string, object>();

        /// <summary>The object kept under <paramref name="key"/>.</summary>
        public object this[string key]
        {
            get { lock (m_Items) return m_Items[key]; }
            set { lock (m_Items) m_Items[key] = value; }
        }

        /// <summary>The names, as they are now.</summary>
        public ICollection<string> Keys
        {
            get { lock (m_Items) return new List<string>(m_Items.Keys); }
        }

        /// <summary>Keeps <paramref name="item"/> under a name not yet used.</summary>
        public void Add(string key, object item)
        {
            lock (m_Items) m_Items.Add(key, item);
        }

        /// <summary>Whether an object is kept under <paramref name="key"/>.</summary>
        public bool ContainsKey(string key)
        {
            lock (m_Items) return m_Items.ContainsKey(key);
        }

        /// <summary>Forgets the object kept under <paramref name="key"/>.</summary>
        public bool Remove(string key)
        {
            lock (m_Items) return m_Items.Remove(key);
        }
    }
}
