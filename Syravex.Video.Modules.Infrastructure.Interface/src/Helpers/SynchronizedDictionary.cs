/*
 * Wraps a Dictionary so that reads and writes run under one private lock. Null keys are tolerated:
 * ContainsKey, Remove and TryGetValue answer false, and Add ignores them. Add by key and value
 * keeps the first value for a key and never throws on a duplicate. The indexer getter returns the
 * default value for a missing key instead of throwing. Keys and Values come back inside fresh
 * SynchronizedCollection wrappers.
 */
using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public class SynchronizedDictionary<KeyT, ValueT> : IDictionary<KeyT, ValueT>
    {
        /// <summary>
        /// Either created here or the caller's dictionary passed in; the latter is kept by
        /// reference.
        /// </summary>
        protected Dictionary<KeyT, ValueT> m_Dictionary;
        
        public SynchronizedDictionary()
        {
            m_Dictionary = new Dictionary<KeyT, ValueT>();
        }

        /// <summary>
        /// The caller's dictionary is used directly, so changes made through it bypass m_Lock.
        /// </summary>
        public SynchronizedDictionary(Dictionary<KeyT, ValueT> dictionary)
        {
            m_Dictionary = dictionary;
        }

        /// <summary>
        /// Lets keys match by a custom rule, for example a case-insensitive string comparer.
        /// </summary>
        public SynchronizedDictionary(IEqualityComparer<KeyT> comparer)
        {
            m_Dictionary = new Dictionary<KeyT, ValueT>(comparer);
        }
        #region IDictionary<KeyT,ValueT> Members

        /// <summary>
        /// A null key or an existing key is silently ignored. Example: Add("a", 1) then Add("a", 2)
        /// leaves "a" mapped to 1; use the indexer setter to replace a value.
        /// </summary>
        public void Add(KeyT key, ValueT value)
        {
            if (null != key)
            {
                lock (m_Lock)
                {
                    if (!m_Dictionary.ContainsKey(key))
                        m_Dictionary.Add(key, value);
                }
            }
        }

        public bool ContainsKey(KeyT key)
        {
            if (null != key)
            {
                lock (m_Lock)
                {
                    return m_Dictionary.ContainsKey(key);
                }
            }
            return false;
        }

        public ICollection<KeyT> Keys
        {
            get 
            {
                // The returned wrapper locks with its own lock, not m_Lock, and wraps the
                // dictionary's live key collection.
                return new SynchronizedCollection<KeyT>(m_Dictionary.Keys);
            }
        }

        public bool Remove(KeyT key)
        {
            if (null != key)
            {
                lock (m_Lock)
                {
                    return m_Dictionary.Remove(key);
                }
            }
            return false;
        }

        public bool TryGetValue(KeyT key, out ValueT value)
        {
            if (null != key)
            {
                lock (m_Lock)
                {
                    return m_Dictionary.TryGetValue(key, out value);
                }
            }
            // For a null key the out value is set to the default explicitly, because the
            // dictionary is not consulted.
            value = default(ValueT);
            return false;
        }

        public ICollection<ValueT> Values
        {
            get 
            {
                return new SynchronizedCollection<ValueT>(m_Dictionary.Values);
            }
        }

        /// <summary>
        /// The getter returns the default value (null, zero) for a missing key. A null key still
        /// reaches ContainsKey, which throws.
        /// </summary>
        public ValueT this[KeyT key]
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_Dictionary.ContainsKey(key))
                        return m_Dictionary[key];
                    else
                        return default(ValueT);
                }
            }
            set
            {
                lock (m_Lock)
                {
                    // Inserts or overwrites, unlike Add(key, value), which keeps the first value.
                    m_Dictionary[key] = value;
                }
            }
        }

        #endregion

        #region ICollection<KeyValuePair<KeyT,ValueT>> Members
        /// <summary>
        /// Declared with an initializer, so it exists before any constructor body runs and every
        /// constructor shares it.
        /// </summary>
        private Object m_Lock = new Object();

        /// <summary>
        /// Goes through the ICollection interface, which throws on a duplicate key, unlike Add(key,
        /// value) above.
        /// </summary>
        public void Add(KeyValuePair<KeyT, ValueT> item)
        {
            lock (m_Lock)
            {
                ((ICollection<KeyValuePair<KeyT, ValueT>>)m_Dictionary).Add(item);
            }
        }

        public void Clear()
        {
            lock (m_Lock)
            {
                m_Dictionary.Clear();
            }
        }

        public bool Contains(KeyValuePair<KeyT, ValueT> item)
        {
            lock (m_Lock)
            {
                return ((ICollection<KeyValuePair<KeyT, ValueT>>)m_Dictionary).Contains(item);
            }
        }

        public void CopyTo(KeyValuePair<KeyT, ValueT>[] array, int arrayIndex)
        {
            lock (m_Lock)
            {
                ((ICollection<KeyValuePair<KeyT, ValueT>>)m_Dictionary).CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Dictionary.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                lock (m_Lock)
                {
                    return ((ICollection<KeyValuePair<KeyT, ValueT>>)m_Dictionary).IsReadOnly;
                }
            }
        }

        public bool Remove(KeyValuePair<KeyT, ValueT> item)
        {
            lock (m_Lock)
            {
                return ((ICollection<KeyValuePair<KeyT, ValueT>>)m_Dictionary).Remove(item);
            }
        }

        #endregion

        #region IEnumerable<KeyValuePair<KeyT,ValueT>> Members

        public IEnumerator<KeyValuePair<KeyT, ValueT>> GetEnumerator()
        {
            lock (m_Lock)
            {
                return m_Dictionary.GetEnumerator();
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            lock (m_Lock)
            {
                return m_Dictionary.GetEnumerator();
            }
        }

        #endregion
    }
}
