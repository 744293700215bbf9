using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.VideoSolutions.Collections.ObjectStore
{
    /// <summary>
    /// A dictionary kept in a file, so that a service finds its objects again after a restart:
    /// read when the store is made, written (binary serialization) one save period after the
    /// last change, and when the store is disposed.
    /// </summary>
    public class ObjectStore<TKey, TValue> : IDisposable
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(ObjectStore<TKey, TValue>));

        private readonly object m_lock = new object();
        private readonly string m_path;
        private readonly TimeSpan m_savePeriod;
        private readonly Dictionary<TKey, TValue> m_items = new Dictionary<TKey, TValue>();
        private readonly SyravexTimer m_saveTimer;
        private bool m_changed;

        /// <summary>
        /// The store in the file <paramref name="path"/>; what the file holds is read now (a file
        /// that cannot be read is logged and the store starts empty).
        /// </summary>
        /// <param name="path">The file.</param>
        /// <param name="savePeriod">How long after the last change the file is written.</param>
        public ObjectStore(string path, TimeSpan savePeriod)
        {
            m_path = path;
            m_savePeriod = savePeriod;
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream file = File.OpenRead(path))
                    {
                        m_items = (Dictionary<TKey, TValue>)new BinaryFormatter().Deserialize(file);
                    }
                }
                catch (Exception ex)
                {
                    s_logger.Error("The object store " + path + " cannot be read; it starts empty.", ex);
                }
            }
            m_saveTimer = new SyravexTimer(delegate { Save(); }, null, Timeout.Infinite, Timeout.Infinite, "ObjectStore_Save");
        }

        /// <summary>
        /// The stored objects.
        /// </summary>
        public virtual IDictionary<TKey, TValue> Load()
        {
            lock (m_lock)
            {
                return new Dictionary<TKey, TValue>(m_items);
            }
        }

        /// <summary>
        /// Stores <paramref name="value"/> under <paramref name="key"/>.
        /// </summary>
        public virtual void Set(TKey key, TValue value)
        {
            lock (m_lock)
            {
                m_items[key] = value;
                Changed();
            }
        }

        /// <summary>
        /// Removes the object stored under <paramref name="key"/>.
        /// </summary>
        public virtual void Remove(TKey key)
        {
            lock (m_lock)
            {
                if (m_items.Remove(key))
                {
                    Changed();
                }
            }
        }

        /// <summary>
        /// Removes every object.
        /// </summary>
        public virtual void Clear()
        {
            lock (m_lock)
            {
                m_items.Clear();
                Changed();
            }
        }

        /// <summary>
        /// Writes what changed and stops the store.
        /// </summary>
        public void Dispose()
        {
            m_saveTimer.Dispose();
            Save();
        }

        private void Changed()
        {
            m_changed = true;
            m_saveTimer.Change(m_savePeriod, Timeout.InfiniteTimeSpan);
        }

        private void Save()
        {
            lock (m_lock)
            {
                if (!m_changed)
                {
                    return;
                }
                try
                {
                    // Serialized in memory first, so an object that cannot be written leaves the
                    // file as it was.
                    using (MemoryStream content = new MemoryStream())
                    {
                        new BinaryFormatter().Serialize(content, m_items);
                        File.WriteAllBytes(m_path, content.ToArray());
                    }
                    m_changed = false;
                }
                catch (Exception ex)
                {
                    s_logger.Error("The object store " + m_path + " cannot be written.", ex);
                }
            }
        }
    }
}
