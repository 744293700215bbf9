using System;
using System.Text;
using System.Threading;
using System.Timers;

using Syravex.Vms.ServiceSDK.Common;


namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	/// <summary>
	/// Axis media stream consumer for the mpeg4 protocol
	/// </summary>
	public class AxisMpeg4StreamConsumer : AxisRtspStreamConsumer
	{
		/// <summary>
		/// Shared across all instances without locking, so two consumers built on different threads
		/// at once may receive the same id.
		/// </summary>
		private static int s_objId = 0;
		private readonly int m_objId;

		/// <summary>
		/// C'tor
		/// </summary>
		public AxisMpeg4StreamConsumer()
			: base(CompressionModeEnum.MPEG4, "AXM4")
		{
			// Post-increment gives the first consumer id 0; the id only tells instances apart in
			// log output.
			m_objId = s_objId++;
		}

		/// <summary>
		/// Gets the friendly name of this RTSP adaptor.
		/// For this adaptor is the name as it appears in the Log diagnostics window.
		/// </summary>
		public override string AdaptorName
		{
			get
			{
				// Read on every call, so the apartment state shown is that of the calling thread,
				// not of the thread that built the consumer.
				return "Axis [MPG4] [" + Thread.CurrentThread.GetApartmentState() + "] [" + m_objId + "]";
			}
		}

		/// <summary>
		/// Constructs the proper RTSP query string for Mpeg4 encoding
		/// </summary>
		protected override Uri RtspResourceUri
		{
			get
			{
				StringBuilder uri;
				// Stays 0 when the key is absent or its value is not an int, which selects the
				// older path form below.
				int vapixVersion = 0;

				if (NextivaMediaStreamConsumer.StreamConsumerInfo.ContainsKey(AxisConstants.VAPIX_VERSION_KEY ))
				{
					try
					{
						// A direct cast, not a parse: a boxed string such as "3" throws here and
						// is logged, leaving the version at 0.
						vapixVersion = (int) NextivaMediaStreamConsumer.StreamConsumerInfo[AxisConstants.VAPIX_VERSION_KEY ];
					}
					catch (Exception e)
					{
						// The message is built in a delegate, so the string is only composed if
						// the logger asks for it.
						Logger.LogError(AdaptorName, delegate 
						{
							return "VAPIX version in StreamConsumerInfo is not an integer. Parse error. \r\n " + e; 
						});
					}
				}

				// Only interface version 3 and later accept the query-string form carrying
				// resolution, rate and encoding settings.
				if (vapixVersion >= AxisConstants.VAPIX_VERSION_3)
				{
					// Audio is switched off in the video request; sound travels through the
					// separate uLaw consumer.
					uri = new StringBuilder("axis-media/media.amp?videocodec=mpeg4&audio=0");
					// Gives, for example, "&resolution=640x480" for a 640 by 480 image.
					uri.AppendFormat("&resolution={0}x{1}", base.ImageWidth, base.ImageHeight);
					uri.AppendFormat("&camera={0}", ImageSource);
					uri.AppendFormat("&fps={0}", ImageFrameRate);
					uri.AppendFormat("&compression={0}", ImageCompressionLevel);
					uri.AppendFormat("&videokeyframeinterval={0}", ImageKeyFrameInterval);
					uri.AppendFormat("&videobitrate={0}", ImageBitRate);
					uri.AppendFormat("&rotation={0}", ImageRotation);
					// Maximum bitrate 0 and frame-rate priority are sent on every request and are
					// not drawn from any setting.
					uri.Append("&videomaxbitrate=0&videobitratepriority=framerate");
				}
				else
				{
                    // Older firmware only takes the source in the path, so the image settings
                    // appended above are not sent at all.
                    uri = new StringBuilder(String.Format("/mpeg4/{0}/media.amp", ImageSource));
				}
				// Both forms are relative, so they resolve against the base RTSP address; the
				// leading slash of the older form replaces the base path instead of adding to it.
				return new Uri(BaseRtspResourceUri, uri.ToString());
			}
		}
	}
}
