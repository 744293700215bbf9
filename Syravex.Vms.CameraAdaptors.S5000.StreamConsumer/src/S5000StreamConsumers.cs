/*
 * Provides the S5000 camera's stream consumers: MPEG-4 video and G.711 u-law audio over RTSP, and
 * Motion JPEG over HTTP. Each class reports its name, FourCC and compression mode to its base
 * class. The RTSP consumers take their resource URI from the consumer info and say which RTP
 * payload types they accept. The MJPEG consumer asks the camera over HTTP for the stream's access
 * name each time its resource is requested.
 */
using System;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    /// <summary>The S5000's MPEG-4 stream over RTSP (its RTSP URI given in the stream consumer info).</summary>
    public class S5000Mpeg4StreamConsumer : S5000VideoRtspStreamConsumer
    {
        /// <summary>
        /// Counts MPEG-4 consumer instances; each constructor takes the current value and
        /// increments it, so the first instance gets 0.
        /// </summary>
        private static int s_objId;
        private readonly int m_objId;

        public S5000Mpeg4StreamConsumer() { m_objId = s_objId++; }

        /// <summary>
        /// Built every time it is read, so the apartment state in the name is that of the thread
        /// reading it, followed by the instance number.
        /// </summary>
        public override string AdaptorName { get { return "S5000 [MPG4] [" + System.Threading.Thread.CurrentThread.GetApartmentState() + "] [" + m_objId + "]"; } }
        public override string FourCCCode { get { return FourCcConstants.VRM4; } }
        public override CompressionModeEnum CompressionMode { get { return CompressionModeEnum.MPEG4; } }

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            // 96 is the first RTP payload type in the dynamic range (96 to 127), the kind MPEG-4
            // video is carried with.
            SupportedRtpPayloadTypes.Add(96);
        }

        protected override Uri RtspResourceUri
        {
            // The consumer info entry is cast to string and parsed as a Uri; a value that is not
            // an absolute URI makes the Uri constructor throw UriFormatException.
            get { return new Uri((string)NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspUri]); }
        }
    }

    /// <summary>The S5000's G.711 u-law audio over RTSP (static payload type 0).</summary>
    public class S5000PCMUStreamConsumer : S5000AudioRtspStreamConsumer
    {
        public override string AdaptorName { get { return "S5000 [PCMU]"; } }
        public override string FourCCCode { get { return FourCcConstants.ULAW; } }
        public override CompressionModeEnum CompressionMode { get { return CompressionModeEnum.Audio; } }

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            SupportedRtpPayloadTypes.Add(0);
        }

        protected override Uri RtspResourceUri
        {
            get { return new Uri((string)NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspUri]); }
        }

        protected override bool SetMediaParameters(out bool isMulticast)
        {
            // The stream counts as multicast only when the transport equals the S5000 PCMU
            // multicast protocol; every other transport is treated as unicast, and the method
            // always returns true.
            isMulticast = NextivaMediaStreamConsumer.Transport == StreamConsumerUtils.S5000RtspMulticastPCMUProtocol;
            return true;
        }
    }

    /// <summary>
    /// The S5000's Motion JPEG over HTTP: the stream's HTTP access name is read from the camera
    /// (network_http_sN_accessname of the consumer's encoder) and requested.
    /// </summary>
    public class S5000MJpegStreamConsumer : HttpMediaStreamConsumerHelper
    {
        public override string AdaptorName { get { return "S5000 [MJPEG]"; } }
        public override string FourCCCode { get { return FourCcConstants.ZJPG; } }
        public override CompressionModeEnum CompressionMode { get { return CompressionModeEnum.MJpeg; } }

        protected override string HttpResourceRequest
        {
            get
            {
                // Encoder ids start at 1 and the camera's stream numbers at 0: encoder 1 becomes
                // stream 0, and the parameter name is built with "s0" in place of the stream
                // token.
                int stream = (int)NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1;
                // A new camera connection is made with the consumer's address, port and
                // credentials, and a new HTTP request is sent, every time this property is read.
                var config = new S5000Config(Logger, AdaptorName, NextivaStreamConsumer.IpAddress, NextivaStreamConsumer.Port,
                                             new System.Net.NetworkCredential(NextivaStreamConsumer.UserName, NextivaStreamConsumer.Password));
                string[] reply = config.SendHttpRequest(Utils.BuildCameraPropertyHttpGetRequest(Logger, S5000Constants.NETWORK_HTTP_ACCESS_NAME, stream, null));
                string name = S5000Constants.NETWORK_HTTP_ACCESS_NAME.Replace(S5000Constants.STREAM_TOKEN, "s" + stream);
                string accessName = Utils.ExtractParameterValue(reply, name);
                // A missing or empty value in the camera's reply throws InvalidOperationException
                // with the camera address and stream number.
                if (string.IsNullOrEmpty(accessName))
                    throw new InvalidOperationException(string.Format("[{0}] the camera gave no HTTP access name for stream {1}.", NextivaStreamConsumer.IpAddress, stream));
                return accessName;
            }
        }
    }
}
