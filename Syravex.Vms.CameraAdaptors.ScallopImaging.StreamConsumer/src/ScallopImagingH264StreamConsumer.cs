/*
 * Consumes the camera's H.264 video over unicast RTSP. It builds the resource URI by appending ":"
 * and a stream path, read from the consumer info, to the base RTSP URI. It reports the H.264
 * compression mode and the V264 FourCC to the streaming base class.
 */
using System;


using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;

namespace Syravex.Vms.CameraAdaptors.ScallopImaging.StreamConsumer
{
    public class ScallopImagingH264StreamConsumer : RtspMediaStreamConsumerHelper
    {
        #region const/transient fields
        string m_RtspUri = string.Empty;
        #endregion

        #region Private Methods
        private string RtspUri
        {
            get
            {
                // The value is read on every access, so a changed consumer-info entry takes effect
                // the next time the URI is built. A missing key throws instead of yielding an
                // empty path.
                if (NextivaStreamConsumer.StreamConsumerInfo.ContainsKey(StreamConsumerInfoConstants.RtspUri))
                {
                    m_RtspUri = (string)NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspUri];
                }
                else
                {
                    throw new Exception("RTSP Querry was not provided by the PinInfo");
                }
                return m_RtspUri;
            }
        }
        #endregion

        #region Implemented Abstract Properties/Methods

        public override string AdaptorName
        {
            get { return ScallopImagingConstants.MANUFACTURER; }
        }

        public override string FourCCCode
        {
            get { return FourCcConstants.V264; }
        }

        public override CompressionModeEnum CompressionMode
        {
            get { return Vms.ServiceSDK.Common.CompressionModeEnum.H264; }
        }

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            
        }

        protected override Uri RtspResourceUri
        {
            get
            {
                var uriString = base.BaseRtspResourceUri.OriginalString + @":" + RtspUri;
                return new Uri(uriString);
            }
        }
        
        protected override bool SetMediaParameters(out bool isMulticast)
        {
            // The stream is always opened as unicast, and true reports that the parameters were
            // set.
            isMulticast = false;
            return true;
        }
        #endregion

    }
}
