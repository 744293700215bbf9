/*
 * Implements a COM connection point that holds at most one sink for the event interface T. Advise
 * stores the sink cast to T and Unadvise clears it. Derived classes raise events by calling
 * methods on m_connection. The container passed to the constructor is only handed back to callers.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using Syravex.MediaPlayer.MediaFramework;
namespace Syravex.MediaPlayer.VMSMediaSourceImp
{
    public class ConnectionPointImplmentation<T> : IConnectionPoint
    {

        protected IConnectionPointContainer  m_container = null;
        public T m_connection = default(T);
        protected bool m_bReleaseConnection = false;

        public ConnectionPointImplmentation(IConnectionPointContainer container, bool bReleaseConnection)
        {
            this.m_container = container;
            this.m_bReleaseConnection = bReleaseConnection;
        }

        public virtual void Advise(object pUnkSink, out int pdwCookie)
        {
            // A second Advise replaces the first sink. A sink that does not implement T throws
            // InvalidCastException here. The cookie is always 1.
            m_connection = (T)pUnkSink;
            pdwCookie = 1;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            ppEnum = null;
        }

        public void GetConnectionInterface(out Guid pIID)
        {

            // Reports the IID of T, so each closed generic type serves exactly one event
            // interface.
            pIID = typeof(T).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = m_container;
        }

        public virtual void Unadvise(int dwCookie)
        {
            // The cookie is ignored. The held COM reference is released only when the constructor
            // was given true.
            if (m_bReleaseConnection)
            {
                int nref = Helper.ReleaseCom(m_connection);
            }
            m_connection = default(T);
        } // Unadvise()
    }
}
