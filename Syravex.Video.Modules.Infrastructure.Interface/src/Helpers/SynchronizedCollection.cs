/*
 * Wraps an existing ICollection<T> so that each add, remove, count, lookup and copy runs under one
 * private lock per wrapper. The wrapped collection is referenced, not copied, so code that still
 * holds the original collection can change it without taking this lock. Cloning creates a new
 * wrapper, with its own lock, around a clone of the inner collection.
 */
using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public class SynchronizedCollection<T> : ICollection<T>, ICloneable 
    {
        /// <summary>
        /// The collection passed to the constructor; all members forward to it.
        /// </summary>
        protected ICollection<T> m_Collection;

        public SynchronizedCollection(ICollection<T> collection)
        {
            m_Collection = collection;
        }
        
        #region ICollection<T> Members

        /// <summary>
        /// Each wrapper instance has its own lock object, so two wrappers around one collection do
        /// not exclude each other.
        /// </summary>
        private Object m_Lock = new Object();

        public void Add(T item)
        {
            lock (m_Lock)
            {
                m_Collection.Add(item);
            }
        }

        public void Clear()
        {
            lock (m_Lock)
            {
                m_Collection.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (m_Lock)
            {
                return m_Collection.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_Lock)
            {
                m_Collection.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Collection.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Collection.IsReadOnly;
                }
            }
        }

        public bool Remove(T item)
        {
            lock (m_Lock)
            {
                return m_Collection.Remove(item);
            }
        }

        #endregion
    
        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            lock (m_Lock)
            {
                // The lock is held only while the enumerator is obtained; the caller's iteration
                // runs outside it.
                return m_Collection.GetEnumerator();
            }
        }

        #endregion
        
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator is taken without the lock.
            return m_Collection.GetEnumerator();
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns null when the wrapped collection does not implement ICloneable. Otherwise it
        /// wraps the collection's own clone, so how deep the copy goes depends on that collection.
        /// </summary>
        public object Clone()
        {
            lock (m_Lock)
            {
                if (m_Collection is ICloneable)
                {
                    return new SynchronizedCollection<T>((ICollection<T>)((ICloneable)m_Collection).Clone());
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion
    }
}
