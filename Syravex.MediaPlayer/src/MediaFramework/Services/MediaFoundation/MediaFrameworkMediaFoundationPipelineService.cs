using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoding;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server;
using Syravex.MediaPlayer.Utils;
using Syravex.MediaPlayer.VideoRendering;
using SyravexMediaFoundationCommon;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
    /// <summary>
    /// The core Media Foundation service of a media source played in a video control (the media
    /// gateway has the server pipeline): Load has the creation data's initiator make the native
    /// source, opens it in the Media Foundation player, has the hardware decoding manager choose
    /// the decoder, builds the player's pipeline and returns the video stream (and the audio stream
    /// when the player finds audio). The other Media Foundation services work on the player and
    /// the video presenter it holds; the end of the presentation comes out as StreamCompleteEvent.
    /// </summary>
    public sealed class MediaFrameworkMediaFoundationPipelineService : IMediaFrameworkPlayerCoreService
    {
        private const ushort EtwComponentId = 5;

        private readonly ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        private readonly AutoResetEvent m_sourceLoadedEvent = new AutoResetEvent(false);
        private readonly object m_stateLock = new object();
        private readonly HardwareDecodingManager m_hardwareDecodingManager;
        private MediaFoundationVideoPresenter m_videoPresenter;
        private MediaSourceCharacteristics m_sourceCharacteristics;
        private IntPtr m_streamConsumer;
        private bool m_processEvents = true;
        private bool m_completePending;

        public MediaFrameworkMediaFoundationPipelineService(MediaSourceCreationData creationData)
        {
            CreationData = creationData;
            VideoControlId = creationData.VideoControlId;
            ExceptionswhileLoading = new List<Exception>();
            DecodingBy = DecodingType.Cpu.ToString();
            m_hardwareDecodingManager = new HardwareDecodingManager(VideoControlId);

            MediaPlayer = new SyravexMediaFoundationPlayer.MediaPlayer(VideoControlId);
            MediaPlayer.SourceLoadedEvent += MediaPlayerSourceLoadedEvent;
            MediaPlayer.NotifyEvent += MediaPlayerNotifyEvent;

            // The presenter reads the player, so it is made after it; what it is asked to show
            // goes on to the player.
            m_videoPresenter = new MediaFoundationVideoPresenter(this);
            m_videoPresenter.WindowIsSetEvent += MediaPlayer.SetVideoWindow;
            m_videoPresenter.RepaintVideoEvent += MediaPlayer.RepaintVideo;
            m_videoPresenter.ShowOverlayEvent += MediaPlayer.SetOverlay;
            m_videoPresenter.ShowOverlayBitmapEvent += MediaPlayer.SetOverlayBitmap;
        }

        public event MediaFrameworkStreamCompleteDelegate StreamCompleteEvent;
        public event MediaFrameworkEventDelegate VideoSizeChangeEvent;
        public event MediaFrameworkEventDelegate BufferingDataEvent;
        public event MediaFrameworkEventDelegate OleEvent;
        public event MediaFrameworkEventDelegate GapEnterEvent;
        public event MediaFrameworkEventDelegate GapLeftEvent;
        public event MediaFrameworkEventDelegate RecordingStatusChangeEvent;
        public event MediaFrameworkBatchEventsProcessorDeleagate BatchEventsProcessor;
        public event MediaFrameworkExceptionDelegate SourceExceptionEvent;
        public event MediaFrameworkErrorEventDelegate ErrorEvent;
        public event MediaFrameworkVideoStreamDelegate VideoStreamEvent;
        public event MediaFrameworkStreamAddedDelegate StreamAddedEvent;
        public event MediaFrameworkEventDelegate UpdatePositionEvent;
        public event MediaFrameworkEventDelegate StepCompleteEvent;

        /// <summary>The Media Foundation player (null after Destroy).</summary>
        internal SyravexMediaFoundationPlayer.MediaPlayer MediaPlayer { get; private set; }

        /// <summary>The native source (null before Load).</summary>
        internal IVMSMediaSource VmsMediaSource { get; private set; }

        /// <summary>The presenter that shows the player's video (null after Destroy).</summary>
        public IVideoPresenter VideoPresenter
        {
            get { return m_videoPresenter; }
        }

        /// <summary>
        /// Where the source's connection is: None while it is connected; while it is lost, whether
        /// playback is to go on (Running) or not (NotRunning) once it is back.
        /// </summary>
        internal DisconnectionState DisconnectionState { get; set; }

        /// <summary>Name of the source in the traces.</summary>
        internal string PropertyName { get; private set; } = string.Empty;

        public MediaSourceCreationData CreationData { get; }

        public int VideoControlId { get; }

        public List<Exception> ExceptionswhileLoading { get; set; }

        public List<Exception> ExceptionsWhileLoading
        {
            get { return ExceptionswhileLoading; }
        }

        public WaitHandle WaitHandle
        {
            get { return MediaPlayer.GetOperationWaitHandle(); }
        }

        public bool IsLive
        {
            get { return m_sourceCharacteristics != null && m_sourceCharacteristics.IsLive; }
        }

        public bool IsPausable
        {
            get { return m_sourceCharacteristics != null && m_sourceCharacteristics.Pausable; }
        }

        public bool DewarpEnable
        {
            get { return false; }
        }

        public string DecodingBy { get; private set; }

        public bool IsFileMediaSource { get; private set; }

        /// <summary>
        /// Makes the native source, opens it in the player, chooses the decoder and builds the
        /// player's pipeline; returns the video stream, and the audio stream when there is audio.
        /// </summary>
        public ArrayList Load(IMediaSource mediaSource)
        {
            IVMSMediaSourceInitiator initiator = CreationData.VMSMediaSourceCreationData as IVMSMediaSourceInitiator;
            if (initiator == null)
                throw new CouldntLoadStream(new BadParameter());
            VmsMediaSource = initiator.Init(CreationData.VMSMediaSourceCreationData);
            if (VmsMediaSource == null)
                throw new CouldntLoadStream(new MediaSourceNotLoaded());
            CreationData.m_VMSMediaSource = VmsMediaSource;
            IsFileMediaSource = (VmsMediaSource as IServiceProvider)?.GetService(typeof(Syravex.MediaCore.FileMediaSourceLib.IFileMediaSource)) != null;

            string filePath = null;
            IVMSPropertySet properties = CreationData.Properties;
            if (properties != null && properties.NamedPropertyExists("Name"))
                PropertyName = properties.GetPropertyByName("Name") as string ?? string.Empty;
            if (properties != null && properties.NamedPropertyExists("FileName"))
                filePath = properties.GetPropertyByName("FileName") as string;

            // The player holds a reference of its own to the source until Destroy releases it.
            m_streamConsumer = Marshal.GetComInterfaceForObject(VmsMediaSource, typeof(IVMSMediaSource));
            MediaPlayer.OpenSource(filePath, m_streamConsumer);
            if (!m_sourceLoadedEvent.WaitOne(Configuration.TimeOutForStateCompletion))
                throw new CouldntLoadStream(new MediaSourceNotLoaded());
            m_sourceCharacteristics = MediaPlayer.SourceCharacteristics;

            DecodingOutputInfo decoding = m_hardwareDecodingManager.DecodingInfo(new DecodingActivityInfo
            {
                Id = VideoControlId,
                AvailableDecoders = MediaPlayer.GetAvailableDecoders(),
                Codec = StreamCodec(),
            });
            DecodingBy = decoding.DecodingType.ToString();
            MediaPlayer.BuildPipeline(decoding.DecodingType == DecodingType.Gpu, decoding.DecoderId, Guid.Empty, new List<IntPtr>(), new List<IntPtr>());
            EtwLogger.EtwDebug(EtwComponentId, 514, VideoControlId, (uint)GetHashCode(),
                $"Source is loaded. IsLive={IsLive} Seekable={m_sourceCharacteristics?.Seekable} decoder={decoding.DecoderName} by {DecodingBy}");

            ArrayList streams = new ArrayList();
            streams.Add(new VideoStream("video", mediaSource as MediaSource));
            if (MediaPlayer.HasAudioSupport())
                streams.Add(new AudioStream("audio", mediaSource as MediaSource));
            StreamAddedEvent?.Invoke(streams);
            return streams;
        }

        public bool GetAvailableTime(out long start, out long end)
        {
            start = 0;
            end = 0;
            SyravexMediaFoundationPlayer.MediaPlayer player = MediaPlayer;
            if (player == null || m_sourceCharacteristics == null)
                return false;
            start = player.GetStartMediaTime();
            end = player.GetEndMediaTime();
            return true;
        }

        public Hashtable GetStreamProperties(int index)
        {
            return NativeSourceCalls.GetStreamProperties(VmsMediaSource, index);
        }

        public void SendMessage(MediaSourceGenericMessage msg)
        {
            NativeSourceCalls.SendMessage(VmsMediaSource, msg);
        }

        public void StartProcessingEvent()
        {
            m_processEvents = true;
        }

        /// <summary>The end of the presentation is held back until DeliverAvailableEvents.</summary>
        public void StopProcessingEvent()
        {
            m_processEvents = false;
        }

        public void DeliverAvailableEvents()
        {
            if (m_completePending)
            {
                m_completePending = false;
                FireStreamComplete();
            }
        }

        public void AquireState()
        {
            Monitor.Enter(m_stateLock);
        }

        public void ReleaseState()
        {
            if (Monitor.IsEntered(m_stateLock))
                Monitor.Exit(m_stateLock);
        }

        /// <summary>Drops the end of presentation not yet delivered.</summary>
        public void Flush()
        {
            m_completePending = false;
        }

        /// <summary>Closes the player and lets go of the source.</summary>
        public void Destroy()
        {
            SyravexMediaFoundationPlayer.MediaPlayer player = MediaPlayer;
            MediaPlayer = null;
            if (player != null)
            {
                player.Close();
                player.SourceLoadedEvent -= MediaPlayerSourceLoadedEvent;
                player.NotifyEvent -= MediaPlayerNotifyEvent;
            }
            m_sourceLoadedEvent.Set();
            m_videoPresenter?.Dispose();
            m_videoPresenter = null;
            if (m_streamConsumer != IntPtr.Zero)
            {
                Marshal.Release(m_streamConsumer);
                m_streamConsumer = IntPtr.Zero;
            }
        }

        /// <summary>Does the same teardown as Destroy, as the server pipeline does.</summary>
        public void Abort()
        {
            Destroy();
        }

        /// <summary>The player played the media to its end.</summary>
        internal void OnEndOfPresentationEvent()
        {
            if (!m_processEvents)
            {
                m_completePending = true;
                return;
            }
            FireStreamComplete();
        }

        private void FireStreamComplete()
        {
            try
            {
                StreamCompleteEvent?.Invoke(PropertyName, 0, 0);
            }
            catch (Exception e)
            {
                m_logger.Warn("End of presentation handler failed: {0}", e);
                SourceExceptionEvent?.Invoke(this, e);
            }
        }

        private void MediaPlayerSourceLoadedEvent()
        {
            m_sourceLoadedEvent.Set();
        }

        /// <summary>
        /// A lost source is reported as a source error and remembers whether the player was
        /// running; when the source is back, a running player plays on.
        /// </summary>
        private void MediaPlayerNotifyEvent(MediaNotifyEventCode notifyEventCode, int lParam1, int lParam2)
        {
            switch (notifyEventCode)
            {
                case MediaNotifyEventCode.EcErrorabort:
                    DisconnectionState = MediaPlayer?.GetState() == SyravexMediaFoundationPlayer.MediaPlayerState.Started
                        ? DisconnectionState.Running
                        : DisconnectionState.NotRunning;
                    SourceExceptionEvent?.Invoke(this, new SourceError(new Source_Disconnected()));
                    break;
                case MediaNotifyEventCode.EcReconnected:
                    bool running = DisconnectionState == DisconnectionState.Running;
                    DisconnectionState = DisconnectionState.None;
                    if (running)
                        MediaPlayer?.Play();
                    SourceExceptionEvent?.Invoke(this, new SourceError(new Source_Reconnected()));
                    break;
                case MediaNotifyEventCode.EcErrorabortex:
                    OleEvent?.Invoke(lParam1, lParam2);
                    break;
            }
        }

        /// <summary>The codec of the first stream, as its FourCC.</summary>
        private string StreamCodec()
        {
            IVMSMediaFormat format = VmsMediaSource.Streams > 0 ? VmsMediaSource.get_StreamFormat(0) : null;
            return format == null ? string.Empty : MediaFrameworkMediaFoundationServerPipelineService.ConverGuidToCodecString(format.Codec);
        }
    }
}
