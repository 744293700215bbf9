using System;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Allows external object to control the Tour Stream
    /// </summary>
    public interface ITourMediaSource
    {
        /// <summary>
        /// Pauses the Tour.
        /// </summary>
        void Pause();

        /// <summary>
        /// Resumes the Tour from Pause.
        /// </summary>
        void Resume();

        /// <summary>
        /// Moves to the next media in the Tour (can be either CU or failover).
        /// </summary>
        void Next();

        /// <summary>
        /// Moves to the previous media in the Tour (can be either CU or failover).
        /// </summary>
        void Previous();

        /// <summary>
        /// Last media load duration from IVMSMediaObjectExt2.Duration
        /// </summary>
        TimeSpan LastLoadDuration { get; }

        /// <summary>
        /// Last media preroll duration from IVMSMediaObjectExt2.PrerollDuration
        /// </summary>
        TimeSpan LastPrerollDuration { get; }

        /// <summary>
        /// Last media switching duration from IVMSMediaObjectExt2.SwitchingDuration
        /// </summary>
        TimeSpan LastSwitchingDuration { get; }

        /// <summary>
        /// The MediaSource Being played by the Tour Stream
        /// </summary>
        IMediaSource MediaSource { get; }
    }
}
