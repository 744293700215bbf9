using System;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Services.Common.Advice;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Advice API for Video settings
    /// </summary>
    [EventInterface]
    public interface IVideoSettingsAdvices
    {
        /// <summary>
        /// Invoked when the configuration of the video settings is changed.
        /// </summary>
        /// <param name="_adviceInfo">Handle to the pack of advices which shall contain the message sender</param>
        /// <param name="_videoSettingsConfiguration">object of VideoSettingsConfiguration with new configuration values</param>
        [Topic]
        void VideoSettingsConfigurationChanged(Advice<Guid> _adviceInfo, VideoSettingsConfiguration _videoSettingsConfiguration);
    }
}
