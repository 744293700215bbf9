using System;
using System.Collections;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    /// <summary>
    /// A list that, while TrackChanges is on, records the items added to it and removed from it
    /// since the last AcceptChanges, and reports its changes by events: CollectionChanged on any
    /// change of its content, CollectionCountChanged only when items are added or removed.
    /// </summary>
    public class TrackableChangesList<T> : IList<T>
    {
        /// <summary>
        /// Handler of the list's change events.
        /// </summary>
        public delegate void CollectionChangedEventHandler(object sender, EventArgs e);

        private readonly List<T> m_Items = new List<T>();
        private readonly List<T> m_AddedItems = new List<T>();
        private readonly List<T> m_DeletedItems = new List<T>();
        private bool m_TrackChanges = true;
        private bool m_Replaced;

        /// <summary>
        /// Raised when an item is added, removed or replaced.
        /// </summary>
        public event CollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Raised when the number of items changes.
        /// </summary>
        public event CollectionChangedEventHandler CollectionCountChanged;

        /// <summary>
        /// Whether additions and removals are recorded; on by default.
        /// </summary>
        public bool TrackChanges
        {
            get { return m_TrackChanges; }
            set { m_TrackChanges = value; }
        }

        /// <summary>
        /// The items added since the last AcceptChanges (an item added and removed again is in
        /// neither list).
        /// </summary>
        public IEnumerable<T> AddedItems
        {
            get { return m_AddedItems; }
        }

        /// <summary>
        /// The items removed since the last AcceptChanges.
        /// </summary>
        public IEnumerable<T> DeletedItems
        {
            get { return m_DeletedItems; }
        }

        /// <summary>
        /// The number of added items.
        /// </summary>
        public int AddedCount
        {
            get { return m_AddedItems.Count; }
        }

        /// <summary>
        /// The number of removed items.
        /// </summary>
        public int DeletedCount
        {
            get { return m_DeletedItems.Count; }
        }

        /// <summary>
        /// True when items were added, removed or replaced since the last AcceptChanges.
        /// </summary>
        public bool HasChanges
        {
            get { return m_AddedItems.Count > 0 || m_DeletedItems.Count > 0 || m_Replaced; }
        }

        /// <summary>
        /// Forgets the recorded changes.
        /// </summary>
        public void AcceptChanges()
        {
            m_AddedItems.Clear();
            m_DeletedItems.Clear();
            m_Replaced = false;
        }

        private void Added(T item)
        {
            if (m_TrackChanges && !m_DeletedItems.Remove(item))
                m_AddedItems.Add(item);
        }

        private void Removed(T item)
        {
            if (m_TrackChanges && !m_AddedItems.Remove(item))
                m_DeletedItems.Add(item);
        }

        private void OnChanged(bool countChanged)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
            if (countChanged && CollectionCountChanged != null)
                CollectionCountChanged(this, EventArgs.Empty);
        }

        #region IList<T> Members

        public int IndexOf(T item)
        {
            return m_Items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            m_Items.Insert(index, item);
            Added(item);
            OnChanged(true);
        }

        public void RemoveAt(int index)
        {
            T item = m_Items[index];
            m_Items.RemoveAt(index);
            Removed(item);
            OnChanged(true);
        }

        public T this[int index]
        {
            get { return m_Items[index]; }
            set
            {
                T old = m_Items[index];
                m_Items[index] = value;
                if (m_TrackChanges)
                {
                    Removed(old);
                    Added(value);
                    m_Replaced = true;
                }
                OnChanged(false);
            }
        }

        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            m_Items.Add(item);
            Added(item);
            OnChanged(true);
        }

        public void Clear()
        {
            if (m_Items.Count == 0)
                return;
            foreach (T item in m_Items)
                Removed(item);
            m_Items.Clear();
            OnChanged(true);
        }

        public bool Contains(T item)
        {
            return m_Items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_Items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_Items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            if (!m_Items.Remove(item))
                return false;
            Removed(item);
            OnChanged(true);
            return true;
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator<T> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        #endregion
    }
}
