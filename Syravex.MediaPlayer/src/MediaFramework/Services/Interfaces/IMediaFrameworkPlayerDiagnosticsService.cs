/*
 * Read-only playback statistics for a player: frame rate, drawn and dropped frames, jitter,
 * buffered time, lateness and input bitrate.
 */
using System;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerDiagnosticsService
    {
        double FPS { get; }
        int FramesDrawn { get; }
        int FramesDropped { get; }
        int Jitter { get; }
        int DevSyncOffset { get; }

        /// <summary>
        /// For live sources: Calculated as: DateTime.UtcNow - VideoRenderer current sample time.
        /// </summary>
        TimeSpan Lateness { get; }

        long AvgFrameDropped { get;}

        TimeSpan CurrentBufferedTime { get; }
        /// <summary>
        /// Typed as object, so callers must know the concrete statistics type.
        /// </summary>
        object SourceInputStatistics { get; }

        bool ActuallyBypassingTranscoding { get;}

        uint InputBitrate { get; }
    }
}
