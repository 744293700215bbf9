/*
 * Maps each video compression mode to its stream consumer type and protocol names. MPEG-4 and
 * H.264 get both unicast and multicast protocols, while MJPEG gets HTTP unicast only.
 */
using System.Diagnostics.CodeAnalysis;

using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;


namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	/// <summary>
	/// MulticastStreamController
	/// </summary>
	public class AxisMulticastStreamController : SdkVideoEncoderStreamController
	{
		/// <summary>
		/// OverRiden Initialize method
		/// </summary>
		protected override void Initialize()
		{
			// These are the same registrations as the unicast controller, with the multicast
			// protocol added for MPEG-4 and H.264.
			AddMediaStreamConsumer(CompressionModeEnum.MPEG4, typeof(AxisMpeg4StreamConsumer),
				AxisStreamProtocols.AxisMpeg4RtspUnicast, AxisStreamProtocols.AxisMpeg4RtspMulticast);
			AddMediaStreamConsumer(CompressionModeEnum.MJPEG, typeof(AxisMJpegStreamConsumer),
				AxisStreamProtocols.AxisHttpUnicast);
			AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(AxisH264StreamConsumer),
				AxisStreamProtocols.AxisH264RtspUnicast, AxisStreamProtocols.AxisH264RtspMulticast);
		}
	}
}
