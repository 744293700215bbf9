using System;
using System.Globalization;
using System.Text;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	/// <summary>
	/// Axis Motion JPEG over HTTP: the camera's MJPEG CGI, asked for the stream's video input and,
	/// when given, its resolution and frame rate.
	/// </summary>
	public class AxisMJpegStreamConsumer : HttpMediaStreamConsumerHelper
	{
		/// <summary>The camera's MJPEG CGI.</summary>
		public const string MJpegRequest = "axis-cgi/mjpg/video.cgi";

		public override string AdaptorName
		{
			get { return AxisConstants.MANUFACTURER + " [MJPEG]"; }
		}

		public override string FourCCCode
		{
			get { return FourCcConstants.ZJPG; }
		}

		public override CompressionModeEnum CompressionMode
		{
			get { return CompressionModeEnum.MJPEG; }
		}

		protected override string HttpResourceRequest
		{
			get
			{
				object input = NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.VideoInput];
				var request = new StringBuilder(MJpegRequest);
				request.AppendFormat(CultureInfo.InvariantCulture, "?camera={0}", input ?? "0");
				if (ImageWidth > 0 && ImageHeight > 0)
					request.AppendFormat(CultureInfo.InvariantCulture, "&resolution={0}x{1}", ImageWidth, ImageHeight);
				if (ImageFrameRate > 0)
					request.AppendFormat(CultureInfo.InvariantCulture, "&fps={0}", ImageFrameRate);
				return request.ToString();
			}
		}
	}
}
