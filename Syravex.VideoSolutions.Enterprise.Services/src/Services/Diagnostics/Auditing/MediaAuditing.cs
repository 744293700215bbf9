using System;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Services.Diagnostics.Auditing
{
    /// <summary>
    /// Writes to the audit trail who opened or closed which live or recorded media, ran which tour
    /// and saved which image, as the token's user.
    /// </summary>
    public static class MediaAuditing
    {
        /// <summary>What was done with the media.</summary>
        public enum Action
        {
            /// <summary>The media was opened.</summary>
            Open,
            /// <summary>The media was closed.</summary>
            Close,
        }

        private static readonly IMediaAuditStrings s_strings = MessageInterface.Implement<IMediaAuditStrings>();

        /// <summary>Audits the live <paramref name="mediaType"/> of the source being opened or closed.</summary>
        public static void AuditLive(string resourceID, string sourceName, StreamInfoMediaType mediaType, Action action, ISecurityToken token)
        {
            AuditManager.Audit(s_strings.Live.Format(mediaType, action == Action.Open ? "opened" : "closed", sourceName, resourceID), token);
        }

        /// <summary>Audits the recorded <paramref name="mediaType"/> of the source between the times being opened or closed.</summary>
        public static void AuditPlayback(string resourceID, string sourceName, DateTime start, DateTime end, StreamInfoMediaType mediaType, Action action, ISecurityToken token)
        {
            AuditManager.Audit(s_strings.Playback.Format(mediaType, action == Action.Open ? "opened" : "closed", sourceName, resourceID, start, end), token);
        }

        /// <summary>Audits the tour being run.</summary>
        public static void AuditTour(string resourceID, string tourName, ISecurityToken token)
        {
            AuditManager.Audit(s_strings.Tour.Format(tourName, resourceID), token);
        }

        /// <summary>Audits an image of the camera being saved.</summary>
        public static void AuditImageSaved(ISecurityToken token, string cameraName)
        {
            AuditManager.Audit(s_strings.ImageSaved.Format(cameraName), token);
        }
    }

    /// <summary>Entries the media auditing writes to the audit trail.</summary>
    [MessageInterfaceInternal]
    internal interface IMediaAuditStrings
    {
        /// <summary>Live {0} {1}: {2} ({3}).</summary>
        [DefaultMessage("Live {0} {1}: {2} ({3}).")]
        MessageString Live { get; }

        /// <summary>Recorded {0} {1}: {2} ({3}) from {4} to {5}.</summary>
        [DefaultMessage("Recorded {0} {1}: {2} ({3}) from {4} to {5}.")]
        MessageString Playback { get; }

        /// <summary>Tour started: {0} ({1}).</summary>
        [DefaultMessage("Tour started: {0} ({1}).")]
        MessageString Tour { get; }

        /// <summary>Image saved from camera {0}.</summary>
        [DefaultMessage("Image saved from camera {0}.")]
        MessageString ImageSaved { get; }
    }
}
