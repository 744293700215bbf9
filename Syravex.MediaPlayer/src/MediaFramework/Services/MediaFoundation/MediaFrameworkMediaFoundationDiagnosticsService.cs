/*
 * Exposes the Media Foundation player's render diagnostics through the framework diagnostics
 * service. Each live figure is read from RenderDiagnostics on every access and falls back to 0
 * when the player or its diagnostics are null. The remaining statistics have private setters that
 * nothing in this class assigns, so they keep their default values.
 */
using System;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using SyravexMediaFoundationPlayer;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
    public class MediaFrameworkMediaFoundationDiagnosticsService : IMediaFrameworkPlayerDiagnosticsService
    {
        private readonly SyravexMediaFoundationPlayer.MediaPlayer m_mediaPlayer;

        public MediaFrameworkMediaFoundationDiagnosticsService(SyravexMediaFoundationPlayer.MediaPlayer mediaPlayer)
        {
            m_mediaPlayer = mediaPlayer;
        }

        public TimeSpan Lateness
        {
            get;
            private set;
        }

        public long AvgFrameDropped
        {
            get;
            private set;
        }

        public double FPS
        {
            // AvgFrameRate is scaled by 100, so a reported 2997 becomes 29.97 frames per second.
            get { return m_mediaPlayer?.RenderDiagnostics?.AvgFrameRate / 100.0 ?? 0; }
        }

        public int FramesDrawn
        {
            get { return m_mediaPlayer?.RenderDiagnostics?.FramesDrawn ?? 0; }
        }

        public int FramesDropped
        {
            get { return m_mediaPlayer?.RenderDiagnostics?.FramesDroppedInRenderer ?? 0; }
        }

        public int Jitter
        {
            get { return m_mediaPlayer?.RenderDiagnostics?.Jitter ?? 0; }
        }

        public object SourceInputStatistics
        {
            get;
            private set;
        }

        public int DevSyncOffset
        {
            get { return m_mediaPlayer?.RenderDiagnostics?.DevSyncOffset ?? 0; }
        }

        public TimeSpan CurrentBufferedTime
        {
            get
            {
                var syncOffset = m_mediaPlayer?.RenderDiagnostics?.AvgSyncOffset ?? 0;
                // The average sync offset is read as milliseconds, and negative offsets are
                // clamped to zero. For example, -40 gives TimeSpan.Zero and 120 gives 120 ms.
                return TimeSpan.FromMilliseconds(syncOffset > 0 ? syncOffset : 0);
            }
        }

        public bool ActuallyBypassingTranscoding
        {
            get;
            private set;
        }

        public uint InputBitrate
        {
            get;
            private set;
        }
    }
}
