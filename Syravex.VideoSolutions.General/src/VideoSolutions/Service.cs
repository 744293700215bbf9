using System;
using System.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// Base of the services an agent hosts: the agent creates the service, hands it its start-up
    /// parameters through <see cref="Initialize"/>, asks <see cref="IsAlive"/> while it runs, and
    /// disposes it when the service stops.
    /// </summary>
    public abstract partial class Service : MarshalByRefObject, IDisposable
    {
        private bool m_disposed;

        /// <summary>
        /// The service's registration, as the agent read it; set by the agent before
        /// <see cref="Initialize"/>.
        /// </summary>
        public Profile Profile { get; set; }

        /// <summary>
        /// Starts the service with the parameters of its configuration; they become the service's
        /// properties (<see cref="GetProperties"/>). Services that do more override it.
        /// </summary>
        public virtual void Initialize(Hashtable parameters)
        {
            if (parameters == null) return;
            lock (m_properties)
            {
                foreach (DictionaryEntry parameter in parameters)
                    m_properties[parameter.Key.ToString()] = parameter.Value;
            }
        }

        /// <summary>
        /// True while the service works; a disposed service is not alive.
        /// </summary>
        public virtual bool IsAlive()
        {
            return !m_disposed;
        }

        /// <summary>
        /// Stops the service and releases what it holds.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases what the service holds; <paramref name="disposing"/> is true when called from
        /// <see cref="Dispose()"/>. Overrides call the base.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_disposed = true;
        }
    }
}
