/*
 * Generic proxy that wraps an object of type T and re-exposes its connection point for event
 * interface Y. Clients subscribe to the proxy's own ProxyEvents connection point, and the proxy
 * then advises the same sink directly on the wrapped object's connection point, so events flow
 * from the wrapped object to the client. Replacing the wrapped object through ProxyObject moves
 * that subscription to the new target, and Dispose clears it. A ReaderWriterLock, possibly shared
 * with other proxies, keeps target swaps (writer) apart from subclass calls (reader).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.Diagnostics;
using System.Threading;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.VMSMediaSourceImp
{
    public class VMSProxy<T,Y> : IConnectionPointContainer, IDisposable
    {
        protected ProxyEvents m_events;
        /// <summary>
        /// Cookie from the wrapped object's connection point; 0 means no subscription is active,
        /// which Unadvise checks before acting.
        /// </summary>
        private int m_mediaReceiverEventsCookie;
        protected T m_ProxyObject;

        /// <summary>
        /// Kept in a field because FindConnectionPoint takes the GUID by ref.
        /// </summary>
        private Guid EventsGuid = typeof(Y).GUID;
        private bool m_disposed = false;
        protected ReaderWriterLock m_locker;

        public VMSProxy(T proxyObject, ReaderWriterLock locker, bool bReleaseConnection)
        {
            m_locker = locker != null ? locker : new ReaderWriterLock();
            // Created before ProxyObject is assigned, because the setter reads
            // m_events.Connection.
            this.m_events = new ProxyEvents(this,bReleaseConnection);
            ProxyObject = proxyObject;
        }

        protected class ProxyEvents : ConnectionPointImplmentation<Y>
        {
            public ProxyEvents(VMSProxy<T,Y> container, bool bReleaseConnection)
                :base(container,bReleaseConnection)
            {
            }
            public Y Connection
            {
                get
                {
                    return this.m_connection;
                }
            }
            public override void Advise(object pUnkSink, out int pdwCookie)
            {
                // The base call runs first; the connection it holds in m_connection is then
                // forwarded to the wrapped object.
                base.Advise(pUnkSink, out pdwCookie);

                (this.m_container as VMSProxy<T,Y>).Advise(this.m_connection);
            }
            public override void Unadvise(int pdwCookie)
            {
                (this.m_container as VMSProxy<T, Y>).Unadvise(this.m_connection);
                base.Unadvise(pdwCookie);
            }
        }

        ~VMSProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Subscribes the connection on the wrapped object's connection point for Y. T must
        /// implement IConnectionPointContainer; otherwise the cast gives null, and the resulting
        /// exception is swallowed like any other failure. Each successful call overwrites the
        /// single stored cookie.
        /// </summary>
        public virtual void Advise(Y connection)
        {
            m_locker.AcquireWriterLock(-1);
            try
            {
                if (this.m_ProxyObject != null && connection != null)
                {
                    try
                    {
                        IConnectionPoint p;
                        (this.m_ProxyObject as IConnectionPointContainer).FindConnectionPoint(ref this.EventsGuid, out p);
                        p.Advise(connection, out m_mediaReceiverEventsCookie);

                        // The connection point obtained from a COM object is released here, so the
                        // proxy holds no reference to it.
                        if (Marshal.IsComObject(p))
                        {
                            Helper.ReleaseCom(p);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                m_locker.ReleaseWriterLock();
            }
        }
        public virtual void Unadvise(Y connection)
        {
            m_locker.AcquireWriterLock(-1);
            try
            {
                if (this.m_ProxyObject != null && this.m_mediaReceiverEventsCookie != 0)
                {
                    try
                    {
                        IConnectionPoint p;
                        (this.m_ProxyObject as IConnectionPointContainer).FindConnectionPoint(ref this.EventsGuid, out p);
                        p.Unadvise(this.m_mediaReceiverEventsCookie);

                        if (Marshal.IsComObject(p))
                        {
                            Helper.ReleaseCom(p);
                        }
                    }
                    catch
                    {
                    }
                    // Cleared even when the COM Unadvise threw, so the proxy treats the
                    // subscription as gone.
                    this.m_mediaReceiverEventsCookie = 0;
                }
            }
            finally
            {
                m_locker.ReleaseWriterLock();
            }
        }

        public T ProxyObject
        {
            get
            {
                return this.m_ProxyObject;
            }
            // Runs under the writer lock, which ReaderWriterLock lets the same thread take again
            // inside Advise and Unadvise. Assigning an equal value does nothing. Otherwise the
            // sink is unadvised from the old target, AttachToProxy runs on the new one, and the
            // sink is advised again; assigning null leaves the sink detached.
            set
            {
                m_locker.AcquireWriterLock(-1);
                try
                {
                    if (object.Equals(m_ProxyObject, value))
                        return;

                    Unadvise(this.m_events.Connection);
                    this.m_ProxyObject = value;
                    if (this.m_ProxyObject != null)
                    {
                        AttachToProxy();
                        Advise(this.m_events.Connection);
                    }
                }
                finally
                {
                    m_locker.ReleaseWriterLock();
                }
            }
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // Enumeration is not offered; callers receive null.
            ppEnum = null;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // Only Y's interface is served; any other IID throws.
            if (riid != typeof(Y).GUID)
            {
                throw new Exception("");
            }
            ppCP = m_events;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose and the finalizer run the same steps, and the disposing flag does not change
        /// them. Clearing ProxyObject unadvises the client sink from the wrapped object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                this.m_disposed = true;
                Disposing();
                this.ProxyObject = default(T);
            }
        }
        /// <summary>
        /// Hook for subclasses, called once before the wrapped object is cleared.
        /// </summary>
        protected virtual void Disposing()
        {
        }

        /// <summary>
        /// Hook for subclasses, called after a new non-null target is stored and before the sink is
        /// advised on it.
        /// </summary>
        protected virtual void AttachToProxy()
        { 
        }
    }
}
