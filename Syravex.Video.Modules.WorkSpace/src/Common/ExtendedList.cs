using System;
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.WorkSpace.Common
{
    /// <summary>
    /// simple list thats holde a static event for notifing subscribes when a new item is added to any instance of that list
    /// </summary>
    public class ExtendedList<T> : IList<T>
    {
        #region Events
        /// <summary>
        /// Occurs when a new item is added event.
        /// </summary>
        static public event GenericEventHandler<T> ItemAdded; 
        #endregion

        private List<T> m_InternalList = new List<T>();

        public int IndexOf(T item)
        { return m_InternalList.IndexOf(item); }

        /// <summary>
        /// Insert the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, T item)
        {
            // The event is raised only after the item is stored, so handlers already see it in the
            // list.
            m_InternalList.Insert(index, item);

            if (ItemAdded != null)
                ItemAdded(item);
        }

        /// <summary>
        /// Removes at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        { m_InternalList.RemoveAt(index); }

        /// <summary>
        /// Gets or sets the item at the specified index.
        /// </summary>
        public T this[int index]
        {
            get { return m_InternalList[index]; }
            // Replacing an item through the indexer raises no ItemAdded event.
            set {  m_InternalList[index] = value;  }
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(T item) 
        {
            // Add and Insert are the only members that raise ItemAdded; Remove, RemoveAt and Clear
            // raise nothing.
            m_InternalList.Add(item);

            if (ItemAdded != null)
                ItemAdded(item);
        }

        public void Clear()
        { m_InternalList.Clear(); }

        public bool Contains(T item)
        { return m_InternalList.Contains(item); }

        public void CopyTo(T[] array, int arrayIndex)
        { m_InternalList.CopyTo(array, arrayIndex); }

        public int Count
        { get { return m_InternalList.Count; } }

        public bool IsReadOnly
        { get { return false; } }

        public bool Remove(T item)
        { return m_InternalList.Remove(item); }

        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        { return m_InternalList.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        { return m_InternalList.GetEnumerator(); }

        /// <summary>
        /// Returns a plain List copy, which has no ItemAdded event.
        /// </summary>
        public List<T> Clone()
        { return new List<T>(this); }

        /// <summary>
        /// Runs the action on each item, in order.
        /// </summary>
        public void ForEach(Action<T> action)
        { m_InternalList.ForEach(action); }
    }
}
