using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// The list of data objects (cameras, groups, screens, users...) that the managers return and
    /// take. Items keep the order they were added in; an item is held once at most.
    /// </summary>
    [ComVisible(true)]
    [Serializable]
    public class DataObjectCollection : IEnumerable
    {
        private readonly List<object> m_items = new List<object>();

        /// <summary>
        /// An empty collection.
        /// </summary>
        public DataObjectCollection()
        {
        }

        /// <summary>
        /// A collection holding the given objects, in their order (repeats and nulls are skipped).
        /// </summary>
        public DataObjectCollection(IEnumerable items)
        {
            if (items != null)
            {
                foreach (object item in items)
                {
                    Add(item);
                }
            }
        }

        /// <summary>Number of objects held.</summary>
        public int Count
        {
            get { return m_items.Count; }
        }

        /// <summary>The object at <paramref name="index"/>.</summary>
        public object this[int index]
        {
            get { return m_items[index]; }
        }

        /// <summary>The objects held, in order, as a read-only collection.</summary>
        public ICollection Values
        {
            get { return m_items.AsReadOnly(); }
        }

        /// <summary>
        /// Adds an object at the end. A null or an object already held is not added again.
        /// </summary>
        public void Add(object item)
        {
            if (item != null && !m_items.Contains(item))
            {
                m_items.Add(item);
            }
        }

        /// <summary>Removes the object; returns false when it was not held.</summary>
        public bool Remove(object item)
        {
            return m_items.Remove(item);
        }

        /// <summary>Tells whether the object is held.</summary>
        public bool Contains(object item)
        {
            return m_items.Contains(item);
        }

        /// <summary>Removes every object.</summary>
        public void Clear()
        {
            m_items.Clear();
        }

        /// <summary>Walks the objects in order.</summary>
        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}
