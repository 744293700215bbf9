namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
    /// <summary>
    /// The protocol strings are matched as given, so their case and backslashes must stay as they
    /// are, for example "axisMpeg4" against "AxisH264".
    /// </summary>
    public sealed class AxisStreamProtocols
    {
		/// <summary>
		/// Axis mjpeg HTTP streaming around http
		/// </summary>
		public const string AxisHttpUnicast = "axis\\http\\tcp\\unicast";

        /// <summary>
		/// Axis mpeg or h264 streaming around Rtsp
		/// </summary>
		public const string AxisRtspUnicast = "axis\\rtsp\\udp\\unicast";

		/// <summary>
		/// Axis multicast stream for mpeg with RTP
		/// </summary>
		public const string AxisRtpMulticast = "axis\\rtp\\udp\\multicast";

		/// <summary>
		/// Axis unicast mjpeg stream around RTP
		/// </summary>
		public const string AxisRtpUnicast = "axis\\rtp\\udp\\unicast";

		/// <summary>
		/// Axis RTP unicast parser name
		/// </summary>
		public const string AxisParserRtpu = "axrtpu";

		/// <summary>
		/// Axis RTP multicast parser name
		/// </summary>
		public const string AxisParserRtpm = "axrtpm";

		/// <summary>
		/// Axis Rtsp parser name
		/// </summary>
		public const string AxisParserRtsp = "axrtsp";

        /// <summary>
        /// Axis AVC/(H264) unicast streaming around Rtsp
        /// </summary>
        public const string AxisH264RtspUnicast = "AxisH264\\rtp\\udp\\unicast";

        /// <summary>
        /// Axis unicast mpeg4/rtsp
        /// </summary>
        public const string AxisMpeg4RtspUnicast = "axisMpeg4\\rtp\\udp\\unicast";

        /// <summary>
        /// Axis multicast mpeg4/rtsp
        /// </summary>
        public const string AxisMpeg4RtspMulticast = "axisMpeg4\\rtp\\udp\\multicast";

        /// <summary>
        /// Axis AVC/(H264) multicast stream
        /// </summary>
        public const string AxisH264RtspMulticast = "axisH264\\rtp\\udp\\multicast";


        /// <summary>
        /// Axis uLaw unicast stream
        /// </summary>
        internal const string UlawRtpUdpUnicast = "ULAW\\rtp\\udp\\unicast";

        /// <summary>
        /// Axis uLaw multicast stream
        /// </summary>
        internal const string UlawRtpUdpMulticast = "ULAW\\rtp\\udp\\multicast";
	}
}
