using System;

namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>
    /// The lease's time: it runs from <see cref="Start"/> for <see cref="TimeToLive"/>, each
    /// <see cref="Renew"/> gives it that time again, and it ends when it expires or is disposed.
    /// </summary>
    public partial class Lease : IDisposable
    {
        private static readonly TimeSpan DefaultTimeToLive = TimeSpan.FromMinutes(2);
        private readonly object m_lock = new object();
        private DateTime? m_expires;
        private bool m_disposed;

        /// <summary>A lease of the default time to live (2 minutes).</summary>
        public Lease()
        {
            TimeToLive = DefaultTimeToLive;
            Name = GetType().Name;
        }

        /// <summary>The lease's name, for messages.</summary>
        public string Name { get; set; }

        /// <summary>How long the lease lives after it starts or is renewed.</summary>
        public TimeSpan TimeToLive { get; set; }

        /// <summary>True while the lease runs (started, neither expired nor disposed).</summary>
        public bool IsActive
        {
            get { lock (m_lock) return !m_disposed && m_expires.HasValue && m_expires.Value > DateTime.UtcNow; }
        }

        /// <summary>Starts the lease.</summary>
        public void Start()
        {
            lock (m_lock)
            {
                if (m_disposed) throw new ObjectDisposedException(Name);
                m_expires = DateTime.UtcNow + TimeToLive;
            }
        }

        /// <summary>Gives the running lease its time to live again and returns it; an expired lease cannot be renewed.</summary>
        public TimeSpan Renew()
        {
            lock (m_lock)
            {
                if (m_disposed) throw new ObjectDisposedException(Name);
                if (!m_expires.HasValue || m_expires.Value <= DateTime.UtcNow)
                    throw new InvalidOperationException(string.Format("The lease {0} is not running.", Name));
                m_expires = DateTime.UtcNow + TimeToLive;
                return TimeToLive;
            }
        }

        /// <summary>Ends the lease.</summary>
        public void Dispose()
        {
            lock (m_lock)
            {
                m_disposed = true;
                m_expires = null;
            }
        }
    }
}
