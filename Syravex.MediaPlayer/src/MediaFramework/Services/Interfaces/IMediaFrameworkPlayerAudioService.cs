using System;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    /// <summary>
    /// Audio controls and diagnostics for a source played through the media framework.
    /// </summary>
    public interface IMediaFrameworkPlayerAudioService
    {
        /// <summary>
        ///  Gets or sets the audio playback volume
        /// </summary>
        double Volume { get; set; }
        /// <summary>
        /// Gets or sets the balance between the left and right audio channels
        /// </summary>
        double Balance { get; set; }
        /// <summary>
        /// Enable audio compensation
        /// </summary>
        PitchCompensationState PitchCompensation { get; set; }
        /// <summary>
        /// Gets or sets an array containing 18 audio bands
        /// </summary>
        /// <value>The audio equalizer parameters.</value>
        SAudioEqualizerBand[] AudioEqualizerParams { set; get; }
        /// <summary>
        /// BreakCount, Jitter and the buffer fullness values are read-only diagnostics.
        /// </summary>
        uint BreakCount { get; }
        TimeSpan Jitter { get; }
        TimeSpan BufferFullness { get; }
        ushort PresenterBufferFullness { get; }
        /// <summary>
        /// Frees the audio part of the pipeline.
        /// </summary>
        void Unload();
    }

}
