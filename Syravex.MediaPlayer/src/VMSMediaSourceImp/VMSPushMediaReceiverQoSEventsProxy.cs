/*
 * Relays QoS events to a given IVMSPushMediaReceiverQoSEvents handler. The proxy starts with no
 * wrapped control. Once the base's ProxyObject is set to an IVMSMediaControl, the overridden
 * Advise registers this instance itself as the sink on that control's QoS connection point, and
 * each QoS call is passed to the handler under the shared reader lock.
 */
using System;
using System.Runtime.InteropServices;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.MediaCoreLib;
using System.Threading;

namespace Syravex.MediaPlayer.VMSMediaSourceImp
{
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None)]
    public class VMSPushMediaReceiverQoSEventsProxy : VMSProxy<IVMSMediaControl,IVMSPushMediaReceiverQoSEvents>, IVMSPushMediaReceiverQoSEvents
    {
        /// <summary>
        /// Separate from the base's own disposed flag; set only by the Dispose method below.
        /// </summary>
        private bool m_disposed = false;
        private IVMSPushMediaReceiverQoSEvents m_QoSProxy;
        public VMSPushMediaReceiverQoSEventsProxy(IVMSPushMediaReceiverQoSEvents QoSProxy, ReaderWriterLock locker)
            : base(null, locker, true)
        {
            m_QoSProxy = QoSProxy;
        }

        public override void Advise(IVMSPushMediaReceiverQoSEvents connection)
        {
           // The argument is ignored, so the sink registered on the wrapped control is always this
           // proxy.
           base.Advise(this);
        }
        public override void Unadvise(IVMSPushMediaReceiverQoSEvents connection)
        {
            base.Unadvise(this);
        }
        public void QoS(uint StreamIndex, QoS_Message Message)
        {
            m_locker.AcquireReaderLock(-1);
            try
            {
                if (m_disposed)
                {
                    // After disposal, QoS throws back to the event source instead of forwarding
                    // the call.
                    throw new ObjectDisposedException(this.ToString());
                }
                m_QoSProxy.QoS(StreamIndex, Message);
            }
            finally
            {
                m_locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Under the reader lock, marks this instance disposed once, then runs the base disposal,
        /// which clears the wrapped control and its subscription.
        /// </summary>
        private void Dispose()
        {
            m_locker.AcquireReaderLock(-1);
            try
            {
                if (!this.m_disposed)
                {
                    this.m_disposed = true;
                    base.Dispose();
                }
            }
            finally
            {
                m_locker.ReleaseReaderLock();
            }
        }
    }
}
