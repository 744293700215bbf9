/*
 * Playable content covering a recorded time span, with settable seek time, pause-on-open and
 * continuous playback flags.
 */
using System;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewRecordedMediaContent : IReviewPlayableMediaContent
    {
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        DateTime SeekTime { get; set; }
        bool PauseOnOpen { get; set; }
        string MediaTitle { get; }
        bool ContinuousPlayback { get; set; }
        /// <summary>
        /// Hides the inherited get-only DigitalPreset with a settable one.
        /// </summary>
        IReviewDigitalPreset DigitalPreset { get; set; }
    }
}
