using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Whether a local stream is a video or audio stream
    /// </summary>
    [Serializable]
    public enum LocalMediaType
    {
        /// <summary>
        /// Unknown is zero, so an unset value reads as Unknown rather than Audio.
        /// </summary>
        Unknown = 0,
        Audio,
        Video
    }
}
