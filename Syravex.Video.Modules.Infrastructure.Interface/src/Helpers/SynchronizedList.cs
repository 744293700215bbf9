using System;
using System.Linq;

using System.Collections;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// List wrapper that runs every member under one lock object, so single calls from different
    /// threads do not interleave on the inner list.
    /// </summary>
    public class SynchronizedList<T> : IList<T>, ICloneable
    {

        #region IList<T>
        IList<T> m_List;

        //Create the lock
        protected object m_Lock = new object();

        public SynchronizedList()
        {
            m_List = new List<T>();
        }

        /// <summary>
        /// The given list is wrapped, not copied; code still holding it can change it without
        /// taking this lock.
        /// </summary>
        public SynchronizedList(IList<T> list)
        {
            m_List = list;
        }

        public int IndexOf(T item)
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                return m_List.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (m_Lock)
            { 
                //Call the method in a safe manner
                m_List.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                m_List.RemoveAt(index);
            }
        }

        public T this[int index]
        {
            get
            {
                lock (m_Lock)
                {
                    //Call the method in a safe manner
                    return m_List[index];
                }
            }
            set
            {
                lock (m_Lock)
                { 
                    //Call the method in a safe manner
                    m_List[index] = value;
                }
            }
        }

        public void Add(T item)
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                m_List.Add(item);
            }
        }

        public void Clear()
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                m_List.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                return m_List.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                m_List.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (m_Lock)
                {
                    //Call the method in a safe manner
                    return m_List.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                lock (m_Lock)
                {
                    //Call the method in a safe manner
                    return m_List.IsReadOnly;
                }
            }
        }

        public bool Remove(T item)
        {
            lock (m_Lock)
            {
                //Call the method in a safe manner
                return m_List.Remove(item);
            }
        }

        /// <summary>
        /// The lock covers only getting the enumerator; stepping through it runs unlocked, so
        /// callers must not change the list while enumerating.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            lock (m_Lock)
            {
                return m_List.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        /// <summary>
        /// Only works when the inner list implements ICloneable, and the copy gets its own new
        /// lock; otherwise it throws InvalidOperationException.
        /// </summary>
        public object Clone()
        {
            lock (m_Lock)
            {
                if (m_List is ICloneable)
                {
                    return new SynchronizedList<T>((IList<T>)((ICloneable)m_List).Clone());
                }
                throw new InvalidOperationException("Invalid_NotCloneable");
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds queue-style use on top of the list: Enqueue appends at the end, Dequeue takes from
    /// index 0.
    /// </summary>
    public class SynchronizedListEx<T> : SynchronizedList<T>
    {
        /// <summary>
        /// Returns default(T) on an empty list instead of throwing, so a null or zero item cannot
        /// be told apart from "empty". The lock is held across Count, read and RemoveAt so no other
        /// thread can take the same item; the inner calls take the same lock again, which a Monitor
        /// allows on one thread.
        /// </summary>
        public T Dequeue()
        {
            lock (m_Lock)
            {
                T item = default(T);

                if (Count > 0)
                {
                    item = this[0];
                    RemoveAt(0);
                }

                return item;
            }
        }

        public void Enqueue(T item)
        {
            lock (m_Lock)
            {
                Add(item);
            }
        }
    }

}
