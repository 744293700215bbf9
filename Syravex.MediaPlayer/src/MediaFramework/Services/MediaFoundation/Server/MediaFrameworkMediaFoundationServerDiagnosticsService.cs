using System;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using SyravexMediaFoundationServer;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// A mock implementation of IMediaFrameworkPlayerDiagnosticsService
    /// </summary>
    public class MediaFrameworkMediaFoundationServerDiagnosticsService : IMediaFrameworkPlayerDiagnosticsService
    {
        #region Data Members
        /// <summary>
        /// This is stored only. Every statistic below is a fixed default and is not read from the
        /// server.
        /// </summary>
        private readonly MediaServer m_mediaServer;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationServerDiagnosticsService(MediaServer mediaServer)
        {
            m_mediaServer = mediaServer;

        }

        #endregion

        #region IMediaFrameworkPlayerDiagnosticsService Members





        /// <summary>
        /// The FPS
        /// </summary>
        public double FPS
        {
            get
            {
                // Always 0. No frame rate is measured.
                return 0;
            }
        }


        /// <summary>
        /// The Number of Frames Drawn by the EVR
        /// </summary>
        public int FramesDrawn
        {
            get
            {
                // Always 0.
                return 0;
            }
        }


        /// <summary>
        /// The Number of Frames Dropped by the EVR
        /// </summary>
        public int FramesDropped
        {
            get
            {
                // Always 0.
                return 0;
            }
        }


        /// <summary>
        /// The average Jitter
        /// </summary>
        public int Jitter
        {
            get
            {
                // Always 0.
                return 0;
            }
        }


        /// <summary>
        /// The DevSync offset in MS
        /// </summary>
        public int DevSyncOffset
        {
            get
            {
                // Always 0.
                return 0;
            }
        }


        /// <summary>
        /// The average rendering lateness
        /// </summary>
        public TimeSpan Lateness
        {
            get
            {
                // Always TimeSpan.Zero.
                return new TimeSpan();
            }
        }


        /// <summary>
        /// The average frame drop time
        /// </summary>
        public long AvgFrameDropped
        {
            get
            {
                // Always 0.
                return 0;
            }
        }


        /// <summary>
        /// Returns the current Buffered StreamTime
        /// </summary>
        public TimeSpan CurrentBufferedTime
        {
            get
            {
                // Always TimeSpan.Zero.
                return new TimeSpan();
            }
        }


        /// <summary>
        /// The Source input statistics
        /// </summary>
        public object SourceInputStatistics
        {
            get
            {
                // Always null, so callers must handle null.
                return null;
            }
        }


        /// <summary>
        /// This is never assigned, so it is always false.
        /// </summary>
        public bool ActuallyBypassingTranscoding { get; }

        /// <summary>
        /// This is never assigned, so it is always 0.
        /// </summary>
        public uint InputBitrate { get; }

        #endregion
    }
}
