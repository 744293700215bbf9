using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;


namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	/// <summary>
	/// Audio Stream Controller for Axis
	/// </summary>
	public class AxisAudioStreamController : SdkAudioEncoderStreamController
	{
		/// <summary>
		/// Overides the base method
		/// </summary>
		protected override void Initialize()
		{
			// Registers one audio consumer for uLaw that serves both unicast and multicast
			// transports.
			AddMediaStreamConsumer(CompressionModeEnum.Ulaw, typeof(AxisAudioStreamConsumer),
				AxisStreamProtocols.UlawRtpUdpUnicast, AxisStreamProtocols.UlawRtpUdpMulticast);
		}
	}

	/// <summary>
	/// Video Stream Controller for Axis video encoders
	/// </summary>
	public class AxisUnicastStreamController : SdkVideoEncoderStreamController
	{
		/// <summary>
		/// Register the registeredrStreamConsumerClasses
		/// The <see cref="AddMediaStreamConsumer"/> will add a map from every compression mode 
		/// to a media stream consumer class. 
		/// You may override this method register the class.
		/// </summary>
		protected override void Initialize()
		{
			// This controller registers unicast protocols only; the multicast controller registers
			// the same consumer types with multicast protocols added.
			AddMediaStreamConsumer(CompressionModeEnum.MPEG4, typeof(AxisMpeg4StreamConsumer),
				AxisStreamProtocols.AxisMpeg4RtspUnicast);
			// MJPEG is delivered over HTTP and has no multicast form.
			AddMediaStreamConsumer(CompressionModeEnum.MJPEG, typeof(AxisMJpegStreamConsumer),
				AxisStreamProtocols.AxisHttpUnicast);
			AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(AxisH264StreamConsumer),
				AxisStreamProtocols.AxisH264RtspUnicast);
		}
	}
}
