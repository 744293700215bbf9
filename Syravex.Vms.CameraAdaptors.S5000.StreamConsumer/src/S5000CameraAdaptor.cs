/*
 * Consumes RTSP video from S5000 cameras. The abstract base keeps an RTCP keep-alive connection
 * and asks the camera over HTTP for an I-frame. The H264 subclass supplies the payload type, the
 * codec identity and the RTSP URI. SetMediaParameters stores the encoder ids and m_isMulticast,
 * which StartKeepAliveTimer later reads to choose ports and RequestIFrame reads to build its
 * request. The keep-alive object is created in Start, used by the timer callback and closed in
 * Stop, all under one lock, so these calls can come from different threads.
 */
using System;
using System.Net;
using System.Xml.XPath;
using System.Threading;
using System.Net.Sockets;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.CameraAdaptors.SharedCode;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    public abstract class S5000VideoRtspStreamConsumer : RtspMediaStreamConsumerHelper
    {
        public override IFrameDelegate RequestIFrameDelegate { get { return RequestIFrame; } }

        protected S5000Config m_configurator;
        protected Socket m_keepAliveSocket = null;

        private SdkRtcpClientKeepAlive m_keepAlive = null;
        private object m_keepAliveLock = new object();

        public override void StartKeepAliveTimer()
        {
            base.StartKeepAliveTimer();

            lock (m_keepAliveLock)
            {
                if (m_keepAlive == null)
                {
                    int rtcpClientPort;
                    int rtcpServerPort;

                    m_keepAlive = new SdkRtcpClientKeepAlive(this.Logger, this.AdaptorName, NextivaMediaStreamConsumer.IpAddress);

                    if (m_isMulticast)
                    {
                        // For multicast, both ends use the port after the RTP destination port
                        // (destination 5000 gives RTCP 5001); for unicast, the second entries of
                        // the negotiated server and client port pairs are used.
                        rtcpServerPort = rtcpClientPort = NextivaMediaStreamConsumer.Destination.Port.Value + 1;
                    }
                    else
                    {
                        rtcpServerPort = RtspServerPorts[1];
                        rtcpClientPort = RtpAndRtcpClientPorts[1];
                    }

                    // A failed bind or connect is only logged, and no exception is thrown to the
                    // caller.
                    if (!m_keepAlive.CreateBindAndConnect(rtcpServerPort, rtcpClientPort, m_isMulticast, NextivaMediaStreamConsumer.Destination.IpAddress.ToString()))
                    {
                        Logger.LogError(this.AdaptorName, () => string.Format("Failed to start RTCP keep alive for {0} on rtcp port {1} isMulticast:{2} multicast IP:{3}",
                                                                              NextivaMediaStreamConsumer.IpAddress, rtcpClientPort, m_isMulticast, NextivaMediaStreamConsumer.Destination.IpAddress));
                    }
                }
            }
        }

        public override void StopKeepAliveTimer()
        {
            base.StopKeepAliveTimer();

            lock (m_keepAliveLock)
            {
                if (m_keepAlive != null)
                {
                    // Setting the field to null under the lock lets a later Start create a new
                    // keep-alive, and it stops the timer callback from using the closed one.
                    m_keepAlive.Close(SynchronizationSourceIdentifier);
                    m_keepAlive = null;
                }
            }
        }

        public override bool KeepAliveTimerEnabled
        {
            get
            {
                // The keep-alive timer runs only for unicast transport.
                if (IsTransportMulticast)
                    return false;
                return true;
            }
        }

        public override int KeepAliveTimerFrequencyInMs
        {
            get { return 5000; } // once per 5 seconds
        }

        public override void KeepAliveTimerElapsed()
        {
            try
            {
                lock (m_keepAliveLock)
                {
                    if (m_keepAlive != null)
                    {
                        m_keepAlive.KeepAliveByRtcpFeedback(SynchronizationSourceIdentifier);
                    }
                }
            }
            catch(Exception e)
            {
                // Exceptions are reported through FireKeepAliveProblem, so they do not escape the
                // timer callback.
                FireKeepAliveProblem(e);
            }
        }

        protected override bool SetMediaParameters(out bool isMulticast)
        {
            // These unboxing casts throw if the stored values are not boxed ints.
            m_encoderId = (int) NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId];
            m_otherEncoderId = (int) NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.OtherEncoderId];

            isMulticast = false;
            // Only these two transport constants select multicast; every other transport is
            // treated as unicast.
            if (NextivaMediaStreamConsumer.Transport == StreamConsumerUtils.S5000RtspMulticastH264Protocol ||
                NextivaMediaStreamConsumer.Transport == StreamConsumerUtils.S5000RtspMulticastMpeg4Protocol)
            {
                isMulticast = true;
            }

            m_isMulticast = isMulticast;

            // This method always returns true.
            return true;
        }

        protected int m_encoderId = -1;
        protected int m_otherEncoderId = -1;

        private bool RequestIFrame()
        {
            bool success = false;

            try
            {
                string response;
                // The encoder id is passed minus one, so encoder 1 becomes index 0 in the request.
                string uri = Utils.BuildCameraPropertyHttpSetRequest(this.Logger, S5000Constants.VIDEOIN_FORCE_I, "1", m_encoderId - 1, null);
                success = Configurator.SendRequest(uri, out response);

                if (success)
                    this.Logger.LogInfo(this.AdaptorName, () => this.LogIdentifier + ": Request IFrame success.");
                else
                    this.Logger.LogError(this.AdaptorName, () => this.LogIdentifier + ": Request IFrame failed.");
            }
            catch(Exception ex)
            {
                // On an exception, success stays false and the error is logged instead of
                // rethrown.
                this.Logger.LogError(this.AdaptorName, () => { return this.LogIdentifier + ": Exception found: " + ex; });
            }

            return success;
        }

        /// <summary>
        /// The configurator is created on first access from the consumer's address, port and
        /// credentials, and the same instance is reused afterwards.
        /// </summary>
        protected S5000Config Configurator { get { return (m_configurator ?? (m_configurator = new S5000Config(Logger, AdaptorName, NextivaMediaStreamConsumer.IpAddress, NextivaMediaStreamConsumer.Port, new NetworkCredential(NextivaMediaStreamConsumer.UserName, NextivaMediaStreamConsumer.Password)))); } }
    }

    public class S5000H264StreamConsumer : S5000VideoRtspStreamConsumer
    {
        /// <summary>
        /// Each instance takes the next number from the static counter, and AdaptorName shows that
        /// number to tell instances apart in logs.
        /// </summary>
        public S5000H264StreamConsumer() : base() { m_objId = s_objId++; }

        private static int s_objId = 0;
        private readonly int m_objId;
        
        /// <summary>
        /// The name includes the apartment state of the calling thread, so the same instance can
        /// report different names on different threads.
        /// </summary>
        public override string AdaptorName { get { return "S5000 [H264] [" + System.Threading.Thread.CurrentThread.GetApartmentState() + "] [" + m_objId + "]"; } }
        public override string FourCCCode { get { return "V264"; } }
        public override CompressionModeEnum CompressionMode { get { return CompressionModeEnum.H264; } }
        
        protected override void ProvideSupportedRtpPayloadTypes()
        {
            // 96 is the first dynamic RTP payload type, which is the usual type for H264.
            SupportedRtpPayloadTypes.Add(96);
        }

        protected override Uri RtspResourceUri
        {
            get
            {
                string rtspResourceString = NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspUri] as string;
                // The Uri constructor throws if the stored value is null or is not a well-formed
                // absolute URI.
                return new Uri(rtspResourceString);
            }
        }
    }
}
