/*
 * Sets up an RTSP consumer that asks an Axis device for its G.711 µ-law audio channel only. The
 * overrides give the RtspMediaStreamConsumerHelper base class the adaptor name, the compression
 * mode and FourCC, a resource URI built from the stream id in StreamConsumerInfo, and a multicast
 * flag taken from the transport string.
 */
using System;
using Syravex.CommonFoundation.VideoCommon;
using Syravex.CommonFoundation.Rtsp;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;

namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
    internal class AxisAudioStreamConsumer : RtspMediaStreamConsumerHelper
    {
        #region Overrides

        public override string AdaptorName
        {
            get { return AxisConstants.MANUFACTURER; }
        }

        public override CompressionModeEnum CompressionMode
        {
            get { return CompressionModeEnum.NCM_G711_ULAW; }
        }

        public override string FourCCCode
        {
            get { return FourCcConstants.ULAW; }
        }

        protected override bool IncludeMulticastEndpointInSetupRequest
        {
            get { return false; }
        }

        protected override Uri RtspResourceUri
        {
            get
            {
                // The entry is cast to string, so a non-string value throws InvalidCastException
                // and a null value leaves audiochannel empty.
                string sid = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspStreamId];
                // The relative path is resolved against BaseRtspResourceUri. For example, stream
                // id "1" yields ...axis-media/media.amp?video=0&audio=1&audiochannel=1, with video
                // turned off.
                return new Uri(BaseRtspResourceUri, "axis-media/media.amp?video=0&audio=1&audiochannel=" + sid); 
            }
        }

        protected override bool SetMediaParameters(out bool isMulticast)
        {
            // Only an exact match of this transport string selects multicast; any other value,
            // null included, gives unicast. The method always returns true.
            isMulticast = (NextivaMediaStreamConsumer.Transport == "ULAW\\rtp\\udp\\multicast");
            return true;
        }

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            //do not make I have none
        }
        #endregion 

    }
}
