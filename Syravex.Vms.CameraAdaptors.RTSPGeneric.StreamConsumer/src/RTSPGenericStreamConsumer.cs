/*
 * Generic RTSP media consumer whose codec, FourCC and multicast protocol string are set by the
 * per-codec subclasses. SetMediaParameters flags a session as multicast when its transport equals
 * that protocol string. For a multicast session, the MULTICAST_USE_RTSP setting then decides
 * whether the RTSP start and stop requests and the keep-alive timer run. The resource URI is read
 * from StreamConsumerInfo on each access.
 */
using System;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public class RTSPGenericStreamConsumer : RtspMediaStreamConsumerHelper
    {
        private readonly CompressionModeEnum m_compressionModeEnum;
        private readonly string m_fourCCCode;
        /// <summary>
        /// Compared with the session transport; a unicast protocol string does not equal it, so
        /// that session counts as unicast.
        /// </summary>
        private readonly string m_multicastTransport;

        public RTSPGenericStreamConsumer(CompressionModeEnum compressionModeEnum, string fourCCCode, string multicastTransport)
        {
            m_compressionModeEnum = compressionModeEnum;
            m_fourCCCode = fourCCCode;
            m_multicastTransport = multicastTransport;
        }

        public override string AdaptorName { get { return RTSPGenericConstants.Adaptor_Name; } }

        public override CompressionModeEnum CompressionMode { get { return m_compressionModeEnum; } }

        public override string FourCCCode { get { return m_fourCCCode; } }

        public override bool KeepAliveTimerEnabled
        {
            // The keep-alive timer runs whenever an RTSP session is expected: always for unicast,
            // and for multicast only when RTSP is in use.
            get { return IsTransportMulticast == false || MulticastUseRtsp == true; }
        }

        protected override Uri RtspResourceUri
        {
            get { return new Uri((string)NextivaStreamConsumer.StreamConsumerInfo[RTSPGenericConstants.RTSP_CommandString]); }
        }

        protected bool MulticastUseRtsp
        {
            get {
                var multicastUseRtspAttribute = NextivaStreamConsumer.StreamConsumerInfo[RTSPGenericConstants.MULTICAST_USE_RTSP];
                // A missing setting defaults to true; a value that is present must be a boolean,
                // or the cast throws.
                return multicastUseRtspAttribute == null || (bool)multicastUseRtspAttribute;
            }
        }

        protected override bool SetMediaParameters(out bool isMulticast)
        {
            isMulticast = NextivaMediaStreamConsumer.Transport == m_multicastTransport;

            return true;
        }

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            //no support for rtp payload type
        }

        public override bool StartRequestMedia()
        {
            // A multicast session without RTSP reports success without calling the base, so no
            // RTSP request is sent.
            return (IsTransportMulticast == true && MulticastUseRtsp == false) || base.StartRequestMedia();   
        }

        public override void StopRequestMedia()
        {
            if (IsTransportMulticast == false || MulticastUseRtsp == true)
            {
                base.StopRequestMedia();
            }
        }
    }
}
