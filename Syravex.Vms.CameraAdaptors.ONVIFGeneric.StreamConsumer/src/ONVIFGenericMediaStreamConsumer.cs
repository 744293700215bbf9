/*
 * Adapts the shared ONVIF media consumer to generic cameras by deriving its settings from
 * NextivaMediaStreamConsumer.Transport. CompressionMode maps that string to a codec once and
 * caches the result, and FourCCCode and AdaptorName are built from it. SetMediaParameters sets the
 * multicast flag from the same string. When the transport names no known codec, AdaptorName falls
 * back to an "unknown" label without caching it, so later calls retry. Audio pins get no I-frame
 * request delegate.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;
using System.ComponentModel;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;

namespace Syravex.Vms.CameraAdaptors.ONVIFGeneric.StreamConsumer
{
    internal class ONVIFGenericMediaStreamConsumer : OnvifMediaStreamConsumer
    {
        /// <summary>
        /// Shared counter that gives each new instance the next number, starting at 0, which
        /// appears in AdaptorName.
        /// </summary>
        private static int s_objId = 0;
        private readonly int m_objId;

        private string m_adaptorName = null;

        /// <summary>
        /// Stays null until CompressionMode first resolves the transport, and afterwards holds that
        /// cached result.
        /// </summary>
        protected CompressionModeEnum? m_compressionMode = null;

        public ONVIFGenericMediaStreamConsumer()
            : base()
        {
            this.m_objId = s_objId++;
        }

        public override string AdaptorName
        {
            get
            {
                // The name is cached only once a compression mode is known, for example "Generic
                // ONVIF [H264] [MTA] [3]".
                if (String.IsNullOrEmpty(m_adaptorName))
                {
                    string compressionMode = GetCompressionModeForDisplay();
                    if (String.IsNullOrEmpty(compressionMode))
                    {
                        // This label is returned but not stored, so a later call can still build
                        // and cache the real name.
                        return String.Format("Generic ONVIF [{0}] [{1}] [{2}]", "unknown", Thread.CurrentThread.GetApartmentState(), this.m_objId);  
                    }
                    else
                    {
                        m_adaptorName = String.Format("Generic ONVIF [{0}] [{1}] [{2}]", compressionMode, Thread.CurrentThread.GetApartmentState(), this.m_objId);  
                    }
                }
                return m_adaptorName;
            }
        }

        public override string FourCCCode
        {
            get { return Helpers.GetCodec(this.CompressionMode); }
        }

        public override IFrameDelegate RequestIFrameDelegate
        {
            get
            {
                // Only non-audio pins get the base delegate, and audio pins get null.
                if (NextivaMediaStreamConsumer.PinTypeEnum != PinTypeEnum.Audio)
                    return base.RequestIFrameDelegate;
                else
                    return null;
            }
        }

        public override CompressionModeEnum CompressionMode
        {
            get
            {
                if (!m_compressionMode.HasValue)
                {
                    // Unicast and multicast variants of a codec map to the same mode, and the
                    // result is stored so the switch runs only once.
                    switch (NextivaMediaStreamConsumer.Transport)
                    {
                        case StreamConsumerConstants.OnvifRtspMulticastH264Protocol:
                        case StreamConsumerConstants.OnvifRtspUnicastH264Protocol:
                            m_compressionMode = CompressionModeEnum.H264;
                            break;
                        case StreamConsumerConstants.OnvifRtspMulticastMpeg4Protocol:
                        case StreamConsumerConstants.OnvifRtspUnicastMpeg4Protocol:
                            m_compressionMode = CompressionModeEnum.MPEG4;
                            break;
                        case StreamConsumerConstants.OnvifRtspMulticastMJpegProtocol:
                        case StreamConsumerConstants.OnvifRtspUnicastMJpegProtocol:
                            m_compressionMode = CompressionModeEnum.MJPEG;
                            break;
                        case StreamConsumerConstants.OnvifRtspMulticastPCMUProtocol:
                        case StreamConsumerConstants.OnvifRtspUnicastPCMUProtocol:
                            m_compressionMode = CompressionModeEnum.Audio;
                            break;
                        default:
                            // Nothing is cached for an unknown transport, so every read throws
                            // again; GetCompressionModeForDisplay catches this for display use.
                            throw new InvalidEnumArgumentException(String.Format("Can't find compression mode from transport string '{0}'", NextivaMediaStreamConsumer.Transport));
                    }
                }

                return m_compressionMode.Value;
            }
        }


        /// <summary>
        /// Returns the mode name such as "H264", or null when the transport string matches none of
        /// the known constants.
        /// </summary>
        protected string GetCompressionModeForDisplay()
        {
            String retVal = null;
            try
            {
                retVal = CompressionMode.ToString();
            }
            // Do not throw here.
            catch (InvalidEnumArgumentException) // no mode indication in transport
            {
            }
            return retVal;
        }

        /// <summary>
        /// Overridden with an empty body, so no RTP payload types are provided here.
        /// </summary>
        protected override void ProvideSupportedRtpPayloadTypes()
        {
            return;
        }

        /// <summary>
        /// The stream is treated as multicast exactly when the transport equals one of the four
        /// multicast constants; the method returns true in every case.
        /// </summary>
        protected override bool SetMediaParameters(out bool isMulticast)
        {
            isMulticast = NextivaMediaStreamConsumer.Transport == StreamConsumerConstants.OnvifRtspMulticastH264Protocol
                || NextivaMediaStreamConsumer.Transport == StreamConsumerConstants.OnvifRtspMulticastMpeg4Protocol 
                || NextivaMediaStreamConsumer.Transport == StreamConsumerConstants.OnvifRtspMulticastMJpegProtocol
                || NextivaMediaStreamConsumer.Transport == StreamConsumerConstants.OnvifRtspMulticastPCMUProtocol;

            return true;
        }
    }
}
