using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// The configuration of the video settings, sent when it changes.
    /// </summary>
    [Serializable]
    public class VideoSettingsConfiguration
    {
    }
}
