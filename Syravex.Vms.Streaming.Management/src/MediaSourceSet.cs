using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syravex.Vms.Streaming.Common;

namespace Syravex.Vms.Streaming.Management
{
    /// <summary>
    /// The media sources of the streaming service by id, safe to use from several threads;
    /// enumerating it goes over a copy.
    /// </summary>
    public class MediaSourceSet : IEnumerable<KeyValuePair<MediaSourceId, MediaSource>>
    {
        private readonly object m_lock = new object();
        private readonly Dictionary<MediaSourceId, MediaSource> m_sources = new Dictionary<MediaSourceId, MediaSource>();

        /// <summary>
        /// Sets the source of an id (adds or replaces it).
        /// </summary>
        public virtual void Set(MediaSourceId id, MediaSource source)
        {
            lock (m_lock)
            {
                m_sources[id] = source;
            }
        }

        /// <summary>
        /// The source of an id, if there is one.
        /// </summary>
        public virtual bool TryGetValue(MediaSourceId id, out MediaSource source)
        {
            lock (m_lock)
            {
                return m_sources.TryGetValue(id, out source);
            }
        }

        /// <summary>
        /// Removes every source and returns them.
        /// </summary>
        public virtual List<KeyValuePair<MediaSourceId, MediaSource>> RemoveAll()
        {
            lock (m_lock)
            {
                List<KeyValuePair<MediaSourceId, MediaSource>> removed = m_sources.ToList();
                m_sources.Clear();
                return removed;
            }
        }

        /// <summary>
        /// Enumerates a copy of the sources.
        /// </summary>
        public virtual IEnumerator<KeyValuePair<MediaSourceId, MediaSource>> GetEnumerator()
        {
            lock (m_lock)
            {
                return m_sources.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
