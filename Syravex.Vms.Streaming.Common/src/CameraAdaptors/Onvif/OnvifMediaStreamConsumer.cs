namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming
{
    using System;
    using Syravex.Vms.ServiceSDK.Common;

    /// <summary>
    /// Base of an ONVIF device's RTSP stream consumer: the stream is the one at the URI the
    /// device's media service gave for the encoder's profile (GetStreamUri), handed to the
    /// consumer in its stream consumer info (RtspUri).
    /// </summary>
    public abstract class OnvifMediaStreamConsumer : RtspMediaStreamConsumerHelper
    {
        /// <summary>The stream URI of the device's media service.</summary>
        protected override Uri RtspResourceUri
        {
            get
            {
                string uri = NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspUri] as string;
                if (string.IsNullOrEmpty(uri))
                    throw new InvalidOperationException(string.Format("[{0}] no stream URI of the device's media service.", NextivaStreamConsumer.IpAddress));
                return new Uri(uri);
            }
        }
    }
}
