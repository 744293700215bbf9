using System;

namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>
    /// Serializable so that values can cross remoting and serialization boundaries unchanged.
    /// </summary>
    [Serializable]
    public enum RecordingMediaType
    {
        /// <summary> Identifies an audio track within a recording </summary>
        Audio,
        /// <summary> Identifies a video track within a recording </summary>
        Video,
    }
}
