/*
 * Streams H.264 video from an Axis device. The base class receives the H264 compression mode and
 * FourCC, and this class builds the RTSP resource URI from the image settings the base class reads
 * from StreamConsumerInfo. Each instance takes a number from a static counter and shows it, with
 * the reading thread's apartment state, in AdaptorName.
 */
using System.Text;
using System.Threading;
using System;
using System.Linq;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.CommonFoundation.Rtsp;
using Syravex.CommonFoundation.VideoCommon;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;

namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
    public class AxisH264StreamConsumer : AxisRtspStreamConsumer
    {
        #region Constructors
        public AxisH264StreamConsumer()
            : base(CompressionModeEnum.NCM_H264, FourCcConstants.V264)
        {
            // Post-increment, so the first instance gets 0, the next 1, and so on.
            m_objId = s_objId++;
        }
        #endregion

        #region Overrides
        public override string AdaptorName
        {
            get
            {
                // Built on each read, so the apartment state is that of the reading thread, e.g.
                // "Axis [H264] [MTA] [3]".
                return string.Format("Axis [H264] [{0}] [{1}]", Thread.CurrentThread.GetApartmentState(), m_objId);
            }
        }

        protected override Uri RtspResourceUri
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // audio=0 keeps audio out of this video request.
                builder.Append("axis-media/media.amp?videocodec=h264&audio=0");
                builder.AppendFormat("&resolution={0}x{1}", ImageWidth, ImageHeight);
                builder.AppendFormat("&camera={0}", ImageSource);
                builder.AppendFormat("&fps={0}", ImageFrameRate);
                builder.AppendFormat("&compression={0}", ImageCompressionLevel);
                builder.AppendFormat("&videokeyframeinterval={0}", ImageKeyFrameInterval);
                // ImageBitRate is 0 under constant frame rate mode, or when no bit rate is stored.
                builder.AppendFormat("&videobitrate={0}", ImageBitRate);
                builder.AppendFormat("&rotation={0}", ImageRotation);
                // These fixed parameters come last and do not depend on any stored setting.
                builder.Append("&videomaxbitrate=0&videobitratepriority=framerate");
                // Example: 640x480, camera 1, 15 fps and compression 30 give
                // "...&resolution=640x480&camera=1&fps=15&compression=30&...", resolved against
                // BaseRtspResourceUri.
                return new Uri(BaseRtspResourceUri, builder.ToString());
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// Shared by all instances; it only ever counts up.
        /// </summary>
        private static int s_objId = 0;
        private readonly int m_objId = 0;
        #endregion
    }
}
