using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.ComponentModel;

namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    /// <summary>
    /// Wrapper for List and allow tracking changes
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionChangeTracker<T> : ICollectionChangeTracker<T>
        where T : IObjectChangeTracker
    {
        /// <summary>
        /// Default contructor, the trackChanges is true
        /// </summary>
        public CollectionChangeTracker()
        {
            // The change lists start null and are created on the first tracked change; readers
            // must allow for null.
            m_Items = new List<T>();
            m_TrackChanges = true;
            m_HasChanges = false;
        }


        /// <summary>
        /// the Contructor when the list is already exists
        /// Also the TrackChanges can be definded
        /// </summary>
        /// <param name="list"></param>
        public CollectionChangeTracker(List<T> list, bool trackChanges) : this()
        {
            // The given list is held by reference, not copied, so later edits made directly to it
            // bypass tracking and never subscribe to item events.
            m_Items = list;
            m_TrackChanges = trackChanges;
            foreach (T item in m_Items)
            {
                item.PropertyChanged += new PropertyChangedEventHandler(OnNotifyPropertyChanged);
            }
        }

        /// <summary>
        /// Add the collection of items to the existing collection, track all the collection
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<T> collection)
        {
            // Each item goes through Add, so every one is subscribed and, when tracking is on,
            // listed as added.
            foreach (T item in collection)
            {
                Add(item);
            }
        }

        #region ICollectionChangeTracker<T> Members
        /// <summary>
        /// Count of items that were added
        /// </summary>
        public int AddedCount
        {
            get
            {
                if (m_AddedItems == null)
                {
                    return 0;
                }
                else
                {
                    return m_AddedItems.Count;
                }
            }
        }
        /// <summary>
        /// Items that were added
        /// </summary>
        public IEnumerable<T> AddedItems
        {
            // Returns null, not an empty sequence, when nothing was ever added or the list
            // emptied.
            get { return m_AddedItems; }
        }
        /// <summary>
        /// count of items that were deleted
        /// </summary>
        public int DeletedCount
        {
            get
            {
                if (m_DeletedItems == null)
                {
                    return 0;
                }
                else
                {
                    return m_DeletedItems.Count;
                }
            }
        }
        /// <summary>
        /// Items that were deleted
        /// </summary>
        public IEnumerable<T> DeletedItems
        {
            // Null until the first tracked delete.
            get
            {
                return m_DeletedItems;
            }
        }
        /// <summary>
        /// Count of items that were Modified
        /// </summary>
        public int ModifiedCount
        {
            get
            {
                if (m_ModifiedItems == null)
                {
                    return 0;
                }
                else
                {
                    return m_ModifiedItems.Count;
                }
            }
        }
        /// <summary>
        /// Items that were modified
        /// </summary>
        public IEnumerable<T> ModifiedItems
        {
            // Null until the first tracked modification; may hold the same item more than once,
            // once per property change.
            get { return m_ModifiedItems; }
        }
        /// <summary>
        /// Defines wether to track the changes
        /// </summary>
        public bool TrackChanges
        {
            get
            {
                return m_TrackChanges;
            }
            set
            {
                m_TrackChanges = value;
            }
        }

        /// <summary>
        /// The lists are cleared but kept, so after this the item properties return empty
        /// sequences, not null. Items stay subscribed to change events.
        /// </summary>
        public void AcceptChanges()
        {
            if (m_DeletedItems != null)
            {
                m_DeletedItems.Clear();
            }

            if (m_ModifiedItems != null)
            {
                m_ModifiedItems.Clear();
            }

            if (m_AddedItems != null)
            {
                m_AddedItems.Clear();
            }

            m_HasChanges = false;
        }

        /// <summary>
        /// Checks if the object has changes 
        /// Also can be set manually
        /// </summary>
        public bool HasChanges
        {
            // Only the tracking paths and AcceptChanges set this.
            get
            {
                return m_HasChanges;
            }
            set
            {
                m_HasChanges = value;
            }
        }
        #endregion


        #region IList<T> Members

        public int IndexOf(T item)
        {
            return m_Items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            // The item is inserted before it is recorded, so an out-of-range index throws before
            // any tracking happens.
            m_Items.Insert(index, item);

            UpdateAddedItems(item);
        }

        public void RemoveAt(int index)
        {
            // The item must be read before removal so it can be unsubscribed and recorded.
            T item = m_Items[index];
            m_Items.RemoveAt(index);

            UpdateDeletedItems(item);
        }

        /// <summary>
        /// Adds the object to deleted list
        /// </summary>
        /// <param name="item"></param>
        private void UpdateDeletedItems(T item)
        {
            // With tracking off, the item keeps its PropertyChanged subscription after leaving the
            // list.
            if (!m_TrackChanges)
            {
                return;
            }


            bool wasAdded = m_AddedItems != null && m_AddedItems.Contains(item);
            if (!wasAdded && m_DeletedItems == null)
            {
                m_DeletedItems = new List<T>();
            }

            if (!wasAdded)
            {
                m_DeletedItems.Add(item);
            }
            // Unsubscribing stops later edits to the removed item from showing up as
            // modifications.
            item.PropertyChanged -= new PropertyChangedEventHandler(OnNotifyPropertyChanged);

            // set the state
            m_HasChanges = true;


            // The item was deleted so it's no reason that it will be listed
            // As added one, but check if it wasn't kept as persisted before
            // if it was added and already was deleted - remove it from the list

            if (m_AddedItems != null && m_AddedItems.Contains(item))
            {
                m_AddedItems.Remove(item);

                if (m_AddedItems.Count == 0)
                {
                    // Resetting to null keeps the AddedItems property null rather than empty when
                    // nothing is pending.
                    m_AddedItems = null;
                }
            }

            // when we remove it, delete it also from the list
            if (m_ModifiedItems != null && m_ModifiedItems.Contains(item))
            {
                m_ModifiedItems.RemoveAll(modified => EqualityComparer<T>.Default.Equals(modified, item));

                if (m_ModifiedItems.Count == 0)
                {
                    m_ModifiedItems = null;
                }
            }

        }

        /// <summary>
        /// Puts the item to the added list
        /// </summary>
        /// <param name="item"></param>
        private void UpdateAddedItems(T item)
        {
            // The handler is attached even with tracking off, so turning tracking on later still
            // catches modifications.
            item.PropertyChanged += new PropertyChangedEventHandler(OnNotifyPropertyChanged);
            if (m_TrackChanges)
            {
                if (m_AddedItems == null)
                {
                    m_AddedItems = new List<T>();
                }
                m_AddedItems.Add(item);

                // set the state
                m_HasChanges = true;
            }
        }

        private void OnNotifyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // The type check skips senders that are not T.
            if (sender is T)
            {
                UpdateModifiedItems((T)sender);
            }
        }

        private void UpdateModifiedItems(T item)
        {
            if (!m_TrackChanges)
            {
                return;
            }

            // If the item was added, it's no reason to track it as modified
            if (m_AddedItems != null && m_AddedItems.Contains(item))
            {
                return;
            }

            if (m_ModifiedItems == null)
            {
                m_ModifiedItems = new List<T>();
            }

            // No duplicate check: every property change on the same item adds another entry,
            // raising ModifiedCount.
            m_ModifiedItems.Add(item);

            // set the state
            m_HasChanges = true;

        }
        public T this[int index]
        {
            get
            {
                return m_Items[index];
            }
            // Replacing an item here records the old one as deleted and the new one as added.
            set
            {
                T oldItem = m_Items[index];
                m_Items[index] = value;
                UpdateDeletedItems(oldItem);
                UpdateAddedItems(value);
            }
        }

        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            m_Items.Add(item);

            UpdateAddedItems(item);
        }

        public void Clear()
        {
            // Removing from the end keeps indices valid and records each item through RemoveAt;
            // the Clear that follows leaves nothing further to remove.
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                RemoveAt(i);
            }            
            m_Items.Clear();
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
            get
            {
                return m_Items.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(T item)
        {
            // Removal from the deleted list is tracked only when an item was actually removed; a
            // missing item returns false with no change.
            bool isDeleted = m_Items.Remove(item);

            if (isDeleted)
            {
                UpdateDeletedItems(item);
            }

            return isDeleted;
        }

        #endregion


        #region IEnumerable<T> Members
        public IEnumerator<T> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        #endregion


        private List<T> m_Items;
        private List<T> m_AddedItems;
        private List<T> m_DeletedItems;
        private List<T> m_ModifiedItems;
        private bool m_HasChanges;
        private bool m_TrackChanges;

        /// <summary>
        /// Section headers appear only for lists that were created; lists emptied by AcceptChanges
        /// still print an empty section.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("Items:");
            foreach (var item in m_Items)
            {
                builder.AppendLine(item.ToString());
            }
            builder.AppendLine();

            if (m_AddedItems != null)
            {
                builder.AppendLine("Added Items:");
                foreach (var item in m_AddedItems)
                {
                    builder.AppendLine(item.ToString());
                }
                builder.AppendLine();
            }

            if (m_DeletedItems != null)
            {
                builder.AppendLine("Deleted Items:");
                foreach (var item in m_DeletedItems)
                {
                    builder.AppendLine(item.ToString());
                }
                builder.AppendLine();
            }

            if (m_ModifiedItems != null)
            {
                builder.AppendLine("Updated:");
                foreach (var item in m_ModifiedItems)
                {
                    builder.AppendLine(item.ToString());
                }
                builder.AppendLine();
            }
            return builder.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged()
        {
            if (PropertyChanged != null)
            {
                // An empty property name means all properties may have changed.
                PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        public RecordState State
        { 
            get
            {
                // Reading State always throws.
                throw new Exception("The method or operation is not implemented.");
            }
        }
    }    
}
