/*
 * Declares audit messages that report motion detection being turned on for cameras, either on the
 * server side or on the edge.
 */
using Syravex.MelroVex.Resources;
using Syravex.VideoSolutions.Resources;

namespace Syravex.MelroVex.Business.Common
{
    [MessageInterface]
    public interface IAuditMessages
    {
        /// <summary>
        /// Each entry pairs a default text, where {0} takes the camera list, with a resource key
        /// and the AUDIT log level.
        /// </summary>
        [DefaultMessage("Motion detection on the server-side was enabled on camera(s): {0}")]
        [ResourceKey("Syravex.MelroVex.Business.Common!Audit.ServerSideMotionDetectionEnabled")]
        [LogLevel("AUDIT")]
        MessageString ServerSideMotionDetectionEnabled { get; }

        [DefaultMessage("Motion detection on the edge was enabled on camera(s): {0}")]
        [ResourceKey("Syravex.MelroVex.Business.Common!Audit.EdgeMotionDetectionEnabled")]
        [LogLevel("AUDIT")]
        MessageString EdgeMotionDetectionEnabled { get; }
    }
}
