namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming
{
    using System;
    using Syravex.CommonFoundation.VideoCommon;
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.ServiceSDK.Common.Loggers;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
    using Syravex.Vms.Streaming.Common;

    /// <summary>Asks a device for a key frame; true when it accepted.</summary>
    public delegate bool IFrameDelegate();

    /// <summary>The RTSP request that keeps a device's session alive.</summary>
    public enum RtspKeepAliveMessage
    {
        /// <summary>OPTIONS (the default).</summary>
        Options = 0,
        /// <summary>GET_PARAMETER with no body.</summary>
        GetParameter = 1,
        /// <summary>SETUP again, in the session.</summary>
        Setup = 2,
    }

    /// <summary>
    /// Base of an adaptor's media stream consumer (RTSP or HTTP): it holds what the streaming host
    /// gives the consumer, starts and stops the media request and delivers each whole frame
    /// through FrameReceived.
    /// </summary>
    public abstract class MediaStreamConsumerHelper : IStreamConsumer, IDisposable
    {
        private DateTime? m_lastFrameTime;
        private uint m_interFramePeakLatency;

        /// <summary>Raised once for each whole frame received.</summary>
        public event FrameReceivedDelegate FrameReceived;

        /// <summary>The adaptor's name, for messages.</summary>
        public abstract string AdaptorName { get; }

        /// <summary>The compression this consumer receives.</summary>
        public abstract CompressionModeEnum CompressionMode { get; }

        /// <summary>The FourCC code of the media (FourCcConstants).</summary>
        public abstract string FourCCCode { get; }

        /// <summary>The device and stream settings the streaming host gave this consumer.</summary>
        public NextivaMediaStreamConsumer NextivaMediaStreamConsumer { get; set; }

        /// <summary>The device settings the streaming host gave this consumer.</summary>
        public NextivaStreamConsumer NextivaStreamConsumer
        {
            get { return NextivaMediaStreamConsumer; }
        }

        /// <summary>The logger the consumer writes to.</summary>
        public IAdaptorLogger Logger
        {
            get { return AdaptorLogHelper.TraceLog; }
        }

        /// <summary>The longest time between two frames so far, in ms.</summary>
        public uint InterFramePeakLatency
        {
            get { return m_interFramePeakLatency; }
        }

        /// <summary>The device and stream, for messages ("[address] transport").</summary>
        public string LogIdentifier
        {
            get
            {
                return NextivaMediaStreamConsumer == null ? AdaptorName
                    : string.Format("[{0}] {1}", NextivaMediaStreamConsumer.IpAddress, NextivaMediaStreamConsumer.Transport);
            }
        }

        /// <summary>
        /// The way to ask the device for a key frame, or null when the consumer has none (the
        /// stream controller's RequestIFrame calls it).
        /// </summary>
        public virtual IFrameDelegate RequestIFrameDelegate
        {
            get { return null; }
        }

        /// <summary>The picture width asked of the encoder (of StreamConsumerInfo's ResolutionInfo); 0 when not given.</summary>
        protected int ImageWidth
        {
            get { var resolution = StreamConsumerInfoValue(StreamConsumerInfoConstants.ResolutionInfo) as Resolution; return resolution == null ? 0 : resolution.Width; }
        }

        /// <summary>The picture height asked of the encoder; 0 when not given.</summary>
        protected int ImageHeight
        {
            get { var resolution = StreamConsumerInfoValue(StreamConsumerInfoConstants.ResolutionInfo) as Resolution; return resolution == null ? 0 : resolution.Height; }
        }

        /// <summary>The frame rate asked of the encoder; 0 when not given.</summary>
        protected float ImageFrameRate
        {
            get
            {
                object rate = StreamConsumerInfoValue(StreamConsumerInfoConstants.FrameRate);
                return rate == null ? 0f : System.Convert.ToSingle(rate, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private object StreamConsumerInfoValue(string key)
        {
            return NextivaStreamConsumer == null || NextivaStreamConsumer.StreamConsumerInfo == null ? null : NextivaStreamConsumer.StreamConsumerInfo[key];
        }

        /// <summary>Asks the device for the media and starts receiving it; false when it refuses.</summary>
        public abstract bool StartRequestMedia();

        /// <summary>Stops receiving and ends the device's session.</summary>
        public abstract void StopRequestMedia();

        /// <summary>Stops the stream.</summary>
        public void Dispose()
        {
            StopRequestMedia();
        }

        /// <summary>
        /// Delivers a whole frame through FrameReceived and updates the inter-frame latency.
        /// </summary>
        protected void DeliverFrame(byte[] data, EFrameType type)
        {
            DateTime now = DateTime.UtcNow;
            if (m_lastFrameTime.HasValue)
            {
                double latency = (now - m_lastFrameTime.Value).TotalMilliseconds;
                if (latency > m_interFramePeakLatency) m_interFramePeakLatency = (uint)latency;
            }
            m_lastFrameTime = now;

            FrameReceivedDelegate handler = FrameReceived;
            if (handler != null)
            {
                handler(new FrameReceivedEventArgs(data, type, now));
            }
        }
    }
}
