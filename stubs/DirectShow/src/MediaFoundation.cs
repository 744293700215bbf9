// Stand-in for the Media Foundation player's and media server's type libraries
// (SyravexMediaFoundationCommon, SyravexMediaFoundationPlayer, SyravexMediaFoundationServer). The
// Media Foundation player is a Windows renderer (a COM server over the Media Foundation platform)
// that cannot be had here, so the sessions below decode and draw nothing: they open the media
// source handed to them, keep their open/start/pause/stop state and a stream clock that advances at
// the set rate (a Syravex.DirectShow.Graph), and report the end of the media, which is what the
// media framework services read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using Syravex.DirectShow;
using Syravex.MediaCoreLib;

namespace SyravexMediaFoundationCommon
{
    /// <summary>Kind of media-gateway pipeline.</summary>
    public enum MfPipelineType
    {
        CapturePipeline = 0,
        TranscoderPipeline = 1,
    }

    /// <summary>Events a session reports about its source.</summary>
    public enum MediaNotifyEventCode
    {
        /// <summary>The source stopped delivering (disconnected).</summary>
        EcErrorabort = 0x03,
        /// <summary>The source stopped with a reason (two codes).</summary>
        EcErrorabortex = 0x45,
        /// <summary>The source delivers again.</summary>
        EcReconnected = 0x8001,
    }

    /// <summary>A session event with its code and two parameters.</summary>
    public delegate void MediaNotifyEventHandler(MediaNotifyEventCode notifyEventCode, int lParam1, int lParam2);

    /// <summary>What the opened source allows.</summary>
    public class MediaSourceCharacteristics
    {
        public bool IsLive { get; internal set; }
        public bool Seekable { get; internal set; }
        public bool Pausable { get; internal set; }
        /// <summary>Length of the media, 100 ns units (0 for a live source).</summary>
        public long Duration { get; internal set; }
    }

    /// <summary>
    /// Whether the Media Foundation platform is on this machine. The stand-in's platform is, until
    /// its host says otherwise (as a machine without Media Foundation would report).
    /// </summary>
    public static class MediaFoundationPlatform
    {
        private static volatile bool s_available = true;

        public static bool IsAvailable
        {
            get { return s_available; }
            set { s_available = value; }
        }
    }

    /// <summary>
    /// A media session over one media source: its state, its clock (absolute times, FILETIME UTC,
    /// from the source's start time) and its seeks. The player and the media server build on it.
    /// </summary>
    public abstract class MediaSession
    {
        /// <summary>State of the session.</summary>
        protected enum SessionState
        {
            Closed,
            Ready,
            Started,
            Paused,
            Stopped,
            Ended,
        }

        /// <summary>Time of one frame when the stream does not tell (25 frames per second).</summary>
        private const long c_frameTime = 400000;

        private readonly object m_lock = new object();
        private readonly int m_videoControlId;
        private readonly ManualResetEvent m_operationDone = new ManualResetEvent(true);
        private Graph m_graph;
        private IVMSMediaSource m_source;
        private long m_startTime;
        private long m_seekPosition = -1;
        private SessionState m_state = SessionState.Closed;

        protected MediaSession(int videoControlId)
        {
            m_videoControlId = videoControlId;
        }

        public event Action SourceLoadedEvent;
        public event Action StartedEvent;
        public event Action PausedEvent;
        public event Action StoppedEvent;
        public event Action ClosedEvent;
        /// <summary>Source events (disconnection, reconnection); the stand-in's sources do not drop.</summary>
        public event MediaNotifyEventHandler NotifyEvent
        {
            add { }
            remove { }
        }

        /// <summary>What the opened source allows (null before OpenSource).</summary>
        public MediaSourceCharacteristics SourceCharacteristics { get; private set; }

        /// <summary>Whether the pipeline was built to decode on the GPU.</summary>
        public bool GpuDecoding { get; private set; }

        /// <summary>The decoder the pipeline was built with.</summary>
        public Guid DecoderId { get; private set; }

        public int GetVideoControlId()
        {
            return m_videoControlId;
        }

        /// <summary>
        /// Opens the media source (a COM pointer to an IVMSMediaSource) and raises SourceLoadedEvent.
        /// The stand-in reads no files: without a media source there is nothing to open.
        /// </summary>
        public void OpenSource(string filePath, IntPtr mediaSource)
        {
            if (mediaSource == IntPtr.Zero)
                throw new NotSupportedException("The Media Foundation stand-in opens media sources only, not " + filePath);
            IVMSMediaSource source = (IVMSMediaSource)Marshal.GetObjectForIUnknown(mediaSource);
            SMediaSourceMetaData meta = source.MetaData;
            lock (m_lock)
            {
                m_source = source;
                m_startTime = meta.tStartTime;
                SourceCharacteristics = new MediaSourceCharacteristics
                {
                    IsLive = source.IsLive,
                    Seekable = source.Seekable && !source.IsLive,
                    Pausable = source.Pausable && !source.IsLive,
                    Duration = source.IsLive ? 0 : meta.tEndTime - meta.tStartTime,
                };
                m_graph?.Dispose();
                m_graph = new Graph { Duration = SourceCharacteristics.Duration };
                m_graph.GraphEvent += OnGraphEvent;
                m_state = SessionState.Ready;
            }
            SourceLoadedEvent?.Invoke();
        }

        /// <summary>Whether the source has an audio stream.</summary>
        public bool HasAudioSupport()
        {
            IVMSMediaSource source = m_source;
            if (source == null)
                return false;
            for (uint i = 0; i < source.Streams; i++)
                if (source.get_StreamFormat(i) is IVMSAudioFormat)
                    return true;
            return false;
        }

        /// <summary>The decoders of the platform (GUID, name); the stand-in decodes nothing.</summary>
        public Dictionary<Guid, string> GetAvailableDecoders()
        {
            return new Dictionary<Guid, string>();
        }

        /// <summary>Builds the decoding pipeline with the decoder chosen.</summary>
        public void BuildPipeline(bool gpu, Guid decoderId, Guid rendererId, List<IntPtr> grabberCallbacks, List<IntPtr> mediaFormats)
        {
            GpuDecoding = gpu;
            DecoderId = decoderId;
        }

        /// <summary>Builds the pipeline again (a new codec).</summary>
        public void RebuildPipeline(bool gpu, Guid decoderId, Guid rendererId, List<IntPtr> grabberCallbacks, List<IntPtr> mediaFormats)
        {
            BuildPipeline(gpu, decoderId, rendererId, grabberCallbacks, mediaFormats);
        }

        /// <summary>Set while no command is under way; each command of the stand-in completes at once.</summary>
        public WaitHandle GetOperationWaitHandle()
        {
            return m_operationDone;
        }

        /// <summary>Start time of the media (FILETIME UTC).</summary>
        public long GetStartMediaTime()
        {
            return m_startTime;
        }

        /// <summary>End time of the media; now for a live source.</summary>
        public long GetEndMediaTime()
        {
            MediaSourceCharacteristics c = SourceCharacteristics;
            if (c == null)
                return m_startTime;
            return c.IsLive ? DateTime.UtcNow.ToFileTimeUtc() : m_startTime + c.Duration;
        }

        /// <summary>Where the session is (FILETIME UTC); now for a live source.</summary>
        public long CurrentPosition
        {
            get
            {
                Graph graph = m_graph;
                if (graph == null)
                    return 0;
                if (SourceCharacteristics.IsLive)
                    return DateTime.UtcNow.ToFileTimeUtc();
                return m_startTime + graph.CurrentPosition;
            }
        }

        /// <summary>
        /// The last position asked for (-1: none). A started or paused session moves there at once;
        /// a ready one when it starts (or on AbsoluteSeek).
        /// </summary>
        public long SeekPosition
        {
            get { return Interlocked.Read(ref m_seekPosition); }
            set
            {
                Interlocked.Exchange(ref m_seekPosition, value);
                lock (m_lock)
                {
                    if (m_state == SessionState.Started || m_state == SessionState.Paused || m_state == SessionState.Ended)
                        ApplySeek();
                }
            }
        }

        /// <summary>Playback rate (negative plays backwards).</summary>
        public float Rate
        {
            get { return (float)(m_graph?.Rate ?? 1.0); }
            set
            {
                Graph graph = m_graph;
                if (graph != null)
                    graph.Rate = value;
            }
        }

        /// <summary>Starts the session (from the pending seek, or the start after the end).</summary>
        public void Play()
        {
            lock (m_lock)
            {
                CheckOpen();
                if (m_state == SessionState.Ready)
                    ApplySeek();
                else if (m_state == SessionState.Ended)
                    m_graph.CurrentPosition = m_graph.Rate < 0 ? m_graph.Duration : 0;
                m_graph.Run();
                m_state = SessionState.Started;
            }
            StartedEvent?.Invoke();
        }

        /// <summary>Pauses the session, keeping its position.</summary>
        public void Pause()
        {
            lock (m_lock)
            {
                CheckOpen();
                m_graph.Pause();
                m_state = SessionState.Paused;
            }
            PausedEvent?.Invoke();
        }

        /// <summary>Stops the session, keeping its position.</summary>
        public void Stop()
        {
            lock (m_lock)
            {
                CheckOpen();
                m_graph.Stop();
                m_state = SessionState.Stopped;
            }
            StoppedEvent?.Invoke();
        }

        /// <summary>Moves to the pending seek and shows it paused.</summary>
        public void AbsoluteSeek()
        {
            lock (m_lock)
            {
                CheckOpen();
                ApplySeek();
                m_graph.Pause();
                m_state = SessionState.Paused;
            }
            PausedEvent?.Invoke();
        }

        /// <summary>Moves a seekable session by a number of frames.</summary>
        public void RelativeSeek(int frames)
        {
            lock (m_lock)
            {
                CheckOpen();
                if (SourceCharacteristics.Seekable)
                    m_graph.CurrentPosition = m_graph.CurrentPosition + frames * c_frameTime;
            }
        }

        /// <summary>Closes the session and lets go of its source.</summary>
        public void Close()
        {
            Graph graph;
            lock (m_lock)
            {
                if (m_state == SessionState.Closed)
                    return;
                graph = m_graph;
                m_graph = null;
                m_source = null;
                m_state = SessionState.Closed;
            }
            graph.GraphEvent -= OnGraphEvent;
            graph.Dispose();
            ClosedEvent?.Invoke();
        }

        /// <summary>The session's state.</summary>
        protected SessionState State
        {
            get { lock (m_lock) return m_state; }
        }

        /// <summary>The session played to the end of its media.</summary>
        protected abstract void OnEndOfMedia();

        private void ApplySeek()
        {
            long seek = Interlocked.Read(ref m_seekPosition);
            if (seek != -1 && SourceCharacteristics.Seekable)
                m_graph.CurrentPosition = seek - m_startTime;
        }

        private void CheckOpen()
        {
            if (m_state == SessionState.Closed)
                throw new InvalidOperationException("No source is open");
        }

        private void OnGraphEvent(int eventCode, int param1, int param2)
        {
            if (eventCode != Graph.EC_COMPLETE)
                return;
            lock (m_lock)
            {
                if (m_state != SessionState.Started)
                    return;
                m_state = SessionState.Ended;
            }
            OnEndOfMedia();
        }
    }
}

namespace SyravexMediaFoundationPlayer
{
    using SyravexMediaFoundationCommon;

    /// <summary>State of the player.</summary>
    public enum MediaPlayerState
    {
        Closed,
        Ready,
        Starting,
        Started,
        Pausing,
        Paused,
        Stopping,
        Stopped,
        Shutdown,
    }

    /// <summary>What the renderer drew.</summary>
    public class RenderDiagnostics
    {
        /// <summary>Frames per second, in hundredths.</summary>
        public int AvgFrameRate { get; internal set; }
        public int FramesDrawn { get; internal set; }
        public int FramesDroppedInRenderer { get; internal set; }
        public int Jitter { get; internal set; }
        public int AvgSyncOffset { get; internal set; }
        public int DevSyncOffset { get; internal set; }
    }

    /// <summary>
    /// The Media Foundation player of one video control: a session with a video window and an
    /// audio volume. It draws nothing, so it knows no video size and has no frame to hand out.
    /// </summary>
    public class MediaPlayer : MediaSession
    {
        private readonly object m_videoLock = new object();
        private RectangleF m_sourceRect = new RectangleF(0, 0, 1, 1);
        private static readonly Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog s_log =
            Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetLogger("Syravex.DirectShow.MediaPlayer");
        private Rectangle m_destination;

        public MediaPlayer(int videoControlId)
            : base(videoControlId)
        {
            AudioVolume = 1;
            AspectRatioMode = 1;
            RenderDiagnostics = new RenderDiagnostics();
        }

        /// <summary>Raised when the media played to its end.</summary>
        public event Action EndOfPresentationEvent;

        /// <summary>Linear gain, 0 to 1.</summary>
        public float AudioVolume { get; set; }

        /// <summary>0: stretched; else letterboxed.</summary>
        public uint AspectRatioMode { get; set; }

        public RenderDiagnostics RenderDiagnostics { get; }

        /// <summary>The window the video is drawn in.</summary>
        public IntPtr VideoWindow { get; private set; }

        public MediaPlayerState GetState()
        {
            switch (State)
            {
                case SessionState.Ready: return MediaPlayerState.Ready;
                case SessionState.Started: return MediaPlayerState.Started;
                case SessionState.Paused: return MediaPlayerState.Paused;
                case SessionState.Stopped:
                case SessionState.Ended: return MediaPlayerState.Stopped;
                default: return MediaPlayerState.Closed;
            }
        }

        /// <summary>Draws in a window, in the given part of it.</summary>
        public void SetVideoWindow(IntPtr window, Rectangle destination)
        {
            lock (m_videoLock)
            {
                VideoWindow = window;
                m_destination = destination;
            }
        }

        /// <summary>Paints the last frame again; the stand-in has none.</summary>
        public void RepaintVideo(IntPtr window)
        {
            lock (m_videoLock)
                VideoWindow = window;
        }

        /// <summary>The overlay drawn over the video (32-bit ARGB pixels).</summary>
        public void SetOverlay(IntPtr scan0, int width, int height, int stride)
        {
            lock (m_videoLock)
                OverlaySize = new Size(width, height);
        }

        /// <summary>The overlay drawn over the video (a GDI bitmap).</summary>
        public void SetOverlayBitmap(IntPtr bitmap)
        {
            lock (m_videoLock)
                OverlaySize = bitmap == IntPtr.Zero ? Size.Empty : m_destination.Size;
        }

        /// <summary>Size of the last overlay set.</summary>
        public Size OverlaySize { get; private set; }

        /// <summary>The part of the video shown (normalised, 0..1); kept and logged, as nothing is drawn.</summary>
        public bool SetVideoPosition(RectangleF source)
        {
            lock (m_videoLock)
                m_sourceRect = source;
            s_log.Info("Media Foundation player " + GetVideoControlId() + " shows the part " + source + " of the video");
            return true;
        }

        public void GetVideoPosition(ref RectangleF source, ref RectangleF destination)
        {
            lock (m_videoLock)
            {
                source = m_sourceRect;
                destination = m_destination;
            }
        }

        /// <summary>The picture's aspect ratio; unknown until a frame is decoded.</summary>
        public bool GetAspectRatio(ref double aspectRatio)
        {
            return false;
        }

        /// <summary>The native video size; unknown until a frame is decoded.</summary>
        public bool GetVideoSize(ref int width, ref int height)
        {
            return false;
        }

        /// <summary>The frame shown; none, as the stand-in draws nothing.</summary>
        public Bitmap GetSnapshotBitmap()
        {
            return null;
        }

        /// <summary>Whether overlays go in as GDI bitmaps.</summary>
        public bool IsCustomMixerEnabled()
        {
            return false;
        }

        protected override void OnEndOfMedia()
        {
            EndOfPresentationEvent?.Invoke();
        }
    }
}

namespace SyravexMediaFoundationServer
{
    using SyravexMediaFoundationCommon;

    /// <summary>State of the media server. The order counts: MediaStopped to MediaPlayToEndOfStream are stopped.</summary>
    public enum MediaPlayerState
    {
        Uninitialized,
        MediaStarting,
        MediaStarted,
        MediaPaused,
        MediaStopping,
        MediaStopped,
        MediaClosed,
        MediaPlayToEndOfStream,
    }

    /// <summary>Direction of playback.</summary>
    public enum PlaybackDirection
    {
        Forward,
        Backward,
    }

    /// <summary>
    /// The media-gateway session of one stream: it decodes the source for the gateway's encoder
    /// (the stand-in decodes nothing) and keeps the session's state and clock.
    /// </summary>
    public class MediaServer : MediaSession
    {
        public MediaServer(int videoControlId, MfPipelineType pipelineType)
            : base(videoControlId)
        {
            PipelineType = pipelineType;
        }

        public event Action<Guid> SubTypeSetEvent;
        public event Action<Guid> SubTypeChangedEvent;
        public event Action<int, int> VideoResolutionChangedEvent;

        public MfPipelineType PipelineType { get; }

        public MediaPlayerState GetState()
        {
            switch (State)
            {
                case SessionState.Ready:
                case SessionState.Stopped: return MediaPlayerState.MediaStopped;
                case SessionState.Started: return MediaPlayerState.MediaStarted;
                case SessionState.Paused: return MediaPlayerState.MediaPaused;
                case SessionState.Ended: return MediaPlayerState.MediaPlayToEndOfStream;
                default: return MediaPlayerState.Uninitialized;
            }
        }

        protected override void OnEndOfMedia()
        {
        }
    }
}
