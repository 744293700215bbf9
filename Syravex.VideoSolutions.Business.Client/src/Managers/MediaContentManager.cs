using System;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Builds the contents a player opens: each names what to play (a camera live or over a time
    /// range, files, an image, a tour); the player reaches the site for the video itself.
    /// </summary>
    [SDKCreatable]
    [Guid("DF5B068A-DDB5-4495-92AF-8BB8382E8F75")]
    internal class MediaContentManager : ManagerSkeleton, IMediaContentManager
    {
        /// <inheritdoc/>
        public IMediaContent GetLive(ICamera camera)
        {
            return new MediaContent { Site = NextivaSite, Camera = camera };
        }

        /// <inheritdoc/>
        public IMediaContent GetRecorded(ICamera camera, DateTime start, DateTime end)
        {
            return new MediaContent { Site = NextivaSite, Camera = camera, Start = start, End = end };
        }

        /// <inheritdoc/>
        public IMediaContent GetFile(string path)
        {
            return GetFiles(new[] { new MediaContentClipInfo(path) }, null);
        }

        /// <inheritdoc/>
        public IMediaContent GetFiles(MediaContentClipInfo[] clips, object options)
        {
            return new MediaContent { Site = NextivaSite, Clips = clips };
        }

        /// <inheritdoc/>
        public IMediaContent GetImage(string path, DateTime timestamp)
        {
            return new MediaContent { Site = NextivaSite, Clips = new[] { new MediaContentClipInfo(path) { StartTime = timestamp, EndTime = timestamp } }, IsImage = true };
        }

        /// <inheritdoc/>
        public IMediaContent GetTour(ITour tour)
        {
            return new MediaContent { Site = NextivaSite, Tour = tour };
        }
    }

    /// <summary>
    /// What a player is asked to play: a camera (live when it has no time range), clip files or
    /// an image, or a tour, of one site.
    /// </summary>
    internal class MediaContent : IMediaContent
    {
        /// <summary>The site the content comes from.</summary>
        public INextivaSite Site { get; set; }

        /// <summary>The camera played; null for files and tours.</summary>
        public ICamera Camera { get; set; }

        /// <summary>Start of the recorded range; null for live video.</summary>
        public DateTime? Start { get; set; }

        /// <summary>End of the recorded range; null for live video.</summary>
        public DateTime? End { get; set; }

        /// <summary>The clip files played, or the image file shown.</summary>
        public MediaContentClipInfo[] Clips { get; set; }

        /// <summary>True when <see cref="Clips"/> holds one still image.</summary>
        public bool IsImage { get; set; }

        /// <summary>The tour played.</summary>
        public ITour Tour { get; set; }
    }
}
