/*
 * Wraps a generic Queue so that each operation takes a private per-instance lock before it touches
 * the queue, letting several threads enqueue and dequeue on one instance. Each member forwards to
 * the inner queue, and the only state is the queue and the lock. Each call is locked on its own,
 * so a Count check followed by Dequeue is two separate locked steps that another thread can run
 * between.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public class SynchronizedQueue<T> : IEnumerable<T>, ICollection
    {
        private Queue<T> m_Queue;
        /// <summary>
        /// The lock object is private, so only members of this class lock on it.
        /// </summary>
        private object m_Lock = new Object();

        public SynchronizedQueue()
        {
            m_Queue = new Queue<T>();
        }

        public SynchronizedQueue(IEnumerable<T> collection)
        {
            m_Queue = new Queue<T>(collection);
        }

        /// <summary>
        /// Capacity only presizes the buffer, and the queue still grows past it. Queue&lt;T&gt;
        /// rejects a negative value with ArgumentOutOfRangeException.
        /// </summary>
        public SynchronizedQueue(int capacity)
        {
            m_Queue = new Queue<T>(capacity);
        }

        public int Count
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Queue.Count;
                }
            }
        }

        public void Clear()
        {
            lock (m_Lock)
            {
                m_Queue.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (m_Lock)
            {
                return m_Queue.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_Lock)
            {
                m_Queue.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Like Queue&lt;T&gt;.Dequeue, this throws InvalidOperationException when the queue is
        /// empty.
        /// </summary>
        public T Dequeue()
        {
            lock (m_Lock)
            {
                return m_Queue.Dequeue();
            }
        }

        public void Enqueue(T item)
        {
            lock (m_Lock)
            {
                m_Queue.Enqueue(item);
            }
        }

        public Queue<T>.Enumerator GetEnumerator()
        {
            lock (m_Lock)
            {
                return m_Queue.GetEnumerator();
            }
        }

        public T Peek()
        {
            lock (m_Lock)
            {
                return m_Queue.Peek();
            }
        }

        /// <summary>
        /// Returns a new array copied under the lock, so the caller can iterate it later without
        /// holding the lock.
        /// </summary>
        public T[] ToArray()
        {
            lock (m_Lock)
            {
                return m_Queue.ToArray();
            }
        }

        public void TrimExcess()
        {
            lock (m_Lock)
            {
                m_Queue.TrimExcess();
            }
        }

        public void CopyTo(Array array, int index)
        {
            lock (m_Lock)
            {
                ((ICollection)m_Queue).CopyTo(array, index);
            }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)m_Queue).IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)m_Queue).SyncRoot; }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return (IEnumerator<T>)m_Queue.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)m_Queue.GetEnumerator();
        }
    }
}
