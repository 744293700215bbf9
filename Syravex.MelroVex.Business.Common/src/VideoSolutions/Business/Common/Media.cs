using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// Kind of a media stream.
    /// </summary>
    public enum MediaType
    {
        /// <summary>Video.</summary>
        Video,
        /// <summary>Audio.</summary>
        Audio
    }

    /// <summary>
    /// Something a player can open: live or recorded video, files, an image or a tour.
    /// </summary>
    [ComVisible(true)]
    public interface IMediaContent
    {
    }

    /// <summary>
    /// Builds the contents a player opens.
    /// </summary>
    [ComVisible(true)]
    public interface IMediaContentManager : IManager
    {
        /// <summary>The camera's live video.</summary>
        IMediaContent GetLive(ICamera camera);

        /// <summary>The camera's recording between start and end.</summary>
        IMediaContent GetRecorded(ICamera camera, DateTime start, DateTime end);

        /// <summary>A recorded file.</summary>
        IMediaContent GetFile(string path);

        /// <summary>Several clip files played as one (the second argument may be null).</summary>
        IMediaContent GetFiles(MediaContentClipInfo[] clips, object options);

        /// <summary>An image file taken at the given time.</summary>
        IMediaContent GetImage(string path, DateTime timestamp);

        /// <summary>A tour.</summary>
        IMediaContent GetTour(ITour tour);
    }

    /// <summary>
    /// Figures of a player's stream (frame rate, bit rate...).
    /// </summary>
    [ComVisible(true)]
    public interface IMediaStatistics
    {
    }

    /// <summary>
    /// A stream quality a player may ask for.
    /// </summary>
    [ComVisible(true)]
    public interface IQualityProfile
    {
    }

    /// <summary>
    /// Drives a recorded playback.
    /// </summary>
    [ComVisible(true)]
    public interface IPlaybackController
    {
        /// <summary>The time being played.</summary>
        DateTime AbsolutePosition { get; }

        /// <summary>Position within the played range.</summary>
        int Position { get; }

        /// <summary>Playback speed (1 = normal).</summary>
        double Rate { get; }
    }

    /// <summary>
    /// A privilege of the site's security.
    /// </summary>
    [ComVisible(true)]
    public interface IPrivilege
    {
        /// <summary>The privilege's unique ID.</summary>
        string UniqueID { get; }

        /// <summary>The privilege's name.</summary>
        string Name { get; }

        /// <summary>True when the privilege applies per component (camera, monitor...).</summary>
        bool IsComponentPrivilege { get; }
    }
}
