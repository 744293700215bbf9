/*
 * Adapts a MediaServer playback pipeline to the IMediaFrameworkPlayerCoreService contract, turning
 * the server's callbacks into framework events and writing an ETW record at most steps. The
 * constructor creates the server and subscribes to its callbacks. Load may first build a COM
 * stream consumer from a VMS media source, then opens the source, blocks until the server signals
 * that it has loaded, asks the hardware acceleration manager for a decoder and builds the pipeline
 * with sample-grabber callbacks and stream formats. When the codec changes mid-stream, the same
 * decoder selection runs again and the pipeline is rebuilt. Destroy, which Abort also calls,
 * closes the server, releases the consumer pointer and disposes the VMS source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Syravex.Logging;
using Syravex.MediaCoreLib;
using SyravexMediaFoundationServer;
using SyravexMediaFoundationCommon;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.Diagnostics;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoding;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    //---------------------------------------------------------------------------
    public sealed class MediaFrameworkMediaFoundationServerPipelineService : IMediaFrameworkPlayerCoreService
    {
        //---------------------------------------------------------------------------
        private const ushort EtwComponentId = 5;

        //---------------------------------------------------------------------------
        private readonly MediaSourceCreationData m_creationData;

        //---------------------------------------------------------------------------
        public int VideoControlId { get; }

        //---------------------------------------------------------------------------
        private MediaServer m_mediaServer;

        // m_mediaServer property accessor
        //---------------------------------------------------------------------------
        internal MediaServer MediaServer
        {
            get
            {
                // Null when construction returned early, and again after ClosePlayer has run.
                return m_mediaServer;
            }
        }

        //---------------------------------------------------------------------------
        private IVMSMediaSource m_vmsMediaSource;
        // m_vmsMediaSource property accessor
        //---------------------------------------------------------------------------
        internal IVMSMediaSource VmsMediaSource
        {
            get
            {
                // Stays null unless Load built a stream consumer, because only
                // BuildNextivaStreamConsumer assigns it.
                return m_vmsMediaSource;
            }
        }

        //---------------------------------------------------------------------------
        private readonly AutoResetEvent m_sourceLoadedEvent;

        //---------------------------------------------------------------------------
        private MediaSourceCharacteristics m_sourceCharacteristics;

        //---------------------------------------------------------------------------
        private readonly ServerHardwareAccelerationManager m_hardwareAccelerationManager;

        //---------------------------------------------------------------------------
        ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        //---------------------------------------------------------------------------
        IntPtr m_nextivaStreamConsumer;

        //---------------------------------------------------------------------------
        public MediaFrameworkMediaFoundationServerPipelineService(MediaSourceCreationData creationData,MfPipelineType pipelineType)
        {
            // A null creationData ends construction here. m_creationData, the wait event, the
            // acceleration manager and the media server all stay null, and VideoControlId keeps
            // its default of 0, which is also the id this warning is logged with.
            if (creationData == null)
            {
                EtwLogger.EtwWarning(
                    EtwComponentId,
                    535,
                    VideoControlId,
                    (uint)GetHashCode(),
                    "NULL media source creation data!!!");
                return;
            }

            m_creationData = creationData;
            VideoControlId = creationData.VideoControlId;
            string creationDataHash = string.Format("{0}", creationData.GetHashCode());
            EtwLogger.EtwDebug(
                EtwComponentId,
                500,
                VideoControlId,
                (uint)GetHashCode(),
                "creationData=" + creationDataHash);

            // Starts unsignalled, so the WaitOne in Load blocks until MediaServerSourceLoadedEvent
            // or ClosePlayer sets it.
            m_sourceLoadedEvent = new AutoResetEvent(false);

            // Created before the guarded property reads below, so the readonly field is set even
            // if those reads fail and the constructor returns.
            m_hardwareAccelerationManager = new ServerHardwareAccelerationManager(VideoControlId);
            // Decoding is reported as Cpu until HardareDecoding records a different DecodingType
            // from the acceleration manager.
            DewarpEnable = false;
            DecodingBy = DecodingType.Cpu.ToString();

            // Reading the FileName and Name properties is guarded. Any exception is logged and the
            // constructor returns before the MediaServer is created, so m_mediaServer stays null.
            try
            {
                if (creationData.Properties.NamedPropertyExists("FileName"))
                {
                    // The file path is only logged here; Load reads the same property again when
                    // it opens the source.
                    string filePath = m_creationData.Properties.GetPropertyByName("FileName") as string;
                    EtwLogger.EtwDebug(
                        EtwComponentId,
                        501,
                        VideoControlId,
                        (uint)GetHashCode(),
                        "filePath=" + filePath);
                }

                if (creationData.Properties.NamedPropertyExists("Name"))
                {
                    string prefix = creationData.Properties.GetPropertyByName("Name") as string;
                    // When the creation data carries a Name, it becomes the prefix of the extended
                    // logger.
                    m_logger.Prefix = prefix;
                }

            }
            catch (Exception e)
            {
                EtwLogger.EtwError(
                    EtwComponentId,
                    502,
                    VideoControlId,
                    (uint)GetHashCode(),
                    e.ToString());
                return;
            }

            EtwLogger.EtwLog(
                EtwComponentId,
                503,
                VideoControlId,
                0, 0, 0);

            // Reached only after the creation data was read without error; pipelineType is passed
            // through unchanged.
            m_mediaServer = new MediaServer(VideoControlId, pipelineType);

            // The handlers are attached before any OpenSource call, so callbacks from the first
            // load already reach this object. ClosePlayer detaches the source-loaded, subtype and
            // resolution handlers.
            m_mediaServer.SourceLoadedEvent += MediaServerSourceLoadedEvent;
            m_mediaServer.SubTypeSetEvent += MediaServerSubTypeSetEvent;
            m_mediaServer.SubTypeChangedEvent += MediaServerSubTypeChangedEvent;
            m_mediaServer.VideoResolutionChangedEvent += MediaServerVideoResolutionChangedEvent;
            m_mediaServer.NotifyEvent += MediaServerNotifyEvent;

            EtwLogger.EtwLog(
                EtwComponentId,
                504,
                VideoControlId,
                0, 0, 0);

            // Load fills these fields; until then IsLive is false and Destroy has no consumer
            // pointer to release.
            m_vmsMediaSource = null;
            m_sourceCharacteristics = null;
            m_nextivaStreamConsumer = IntPtr.Zero;
        }

        //---------------------------------------------------------------------------
        void MediaServerSourceLoadedEvent()
        {
            // Handles the server's signal that the opened source is ready.
            EtwLogger.EtwLog(
                EtwComponentId,
                576,
                VideoControlId,
                0, 0, 0);
            // An AutoResetEvent releases one waiter per Set and then resets itself, so this wakes
            // the WaitOne in Load.
            m_sourceLoadedEvent.Set();
        }

        //---------------------------------------------------------------------------
        void MediaServerSubTypeSetEvent(Guid subType)
        {
            // Only reports the new subtype to SourceExceptionEvent listeners. Unlike
            // MediaServerSubTypeChangedEvent, it neither reselects a decoder nor rebuilds the
            // pipeline.
            EtwLogger.EtwInfo(
                EtwComponentId,
                588,
                VideoControlId,
                (uint)GetHashCode(),
                "MediaServerSubTypeSetEvent: media type is set on the fly new codec=" + ConverGuidToCodecString(subType));

            // The value sent with CodecChanged is the first four bytes of the subtype GUID read as
            // a uint by BitConverter. It is the same number that ConverGuidToCodecString turns
            // into characters.
            var bytes = subType.ToByteArray();
            SourceExceptionEvent?.Invoke(this, new CodecChanged(BitConverter.ToUInt32(bytes, 0)));
        }

        //---------------------------------------------------------------------------
        void MediaServerSubTypeChangedEvent(Guid subType)
        {
            // Handles a codec change mid-stream. It picks a decoder for the new codec, rebuilds
            // the pipeline with fresh grabber callbacks and stream formats, records the decoding
            // type and then reports CodecChanged.
            EtwLogger.EtwInfo(
                EtwComponentId,
                13,
                VideoControlId,
                (uint)GetHashCode(),
                "MediaServerSubTypeChangedEvent: media type is set on the fly new codec=" + ConverGuidToCodecString(subType));

            DecodingActivityInfo activityInfo = null;
            DecodingOutputInfo decodingOutputInfo = null;
            try
            {
                // The activity pairs the decoders the server currently offers with the new codec
                // name. The acceleration manager decides between CPU and GPU decoding from it.
                activityInfo = new DecodingActivityInfo()
                {
                    AvailableDecoders = m_mediaServer.GetAvailableDecoders(),
                    Codec = ConverGuidToCodecString(subType),
                };

                // HardareDecoding catches its own failures and still returns an output info. An
                // exception that reaches the catch below therefore comes from building the lists,
                // the rebuild or the notification.
                decodingOutputInfo = HardareDecoding(activityInfo);
                var gpu = decodingOutputInfo.DecodingType == DecodingType.Gpu;

                var grabberCbList = GetGrabberCbList();
                var mediaFormatList = GetVmsMediaFormat();
                // The pointer lists are built the same way as in Load; gpu and DecoderId come from
                // the decoder choice made just above.
                m_mediaServer
                    .RebuildPipeline(gpu, decodingOutputInfo.DecoderId, Guid.Empty, grabberCbList, mediaFormatList);
                DecodingBy = decodingOutputInfo.DecodingType.ToString();

                var bytes = subType.ToByteArray();
                // CodecChanged is raised only after the rebuild returned; a failing rebuild skips
                // it.
                SourceExceptionEvent?.Invoke(this, new CodecChanged(BitConverter.ToUInt32(bytes, 0)));
            }
            catch(Exception e)
            {
                EtwLogger.EtwError(
                    EtwComponentId,
                    561,
                    VideoControlId,
                    (uint)GetHashCode(),
                    e.ToString());
                // When the decoder choice had registered an activity, the registration is undone
                // on failure so that it is not left behind for a pipeline that was never rebuilt.
                if (decodingOutputInfo != null && decodingOutputInfo.ActivityRegistered)
                {
                    m_hardwareAccelerationManager.UnregisterActivity(activityInfo);
                }

            }

        }

        //---------------------------------------------------------------------------
        void MediaServerVideoResolutionChangedEvent(int width, int height)
        {
            EtwLogger.EtwInfo(
                EtwComponentId,
                589,
                VideoControlId,
                (uint)GetHashCode(),
                $"MediaServerVideoResolutionChangedEvent: Video Resolution is set on the fly new size={width}x{height}");
            // Only forwards the new size to listeners; the pipeline is not touched here.
            SourceExceptionEvent?.Invoke(this, new VideoResolutionChanged(width, height));
        }

        //---------------------------------------------------------------------------
        void MediaServerNotifyEvent(MediaNotifyEventCode notifyEventCode, Int32 lParam1, Int32 lParam2)
        {
            EtwLogger.EtwInfo(
                EtwComponentId,
                590,
                VideoControlId,
                (uint)GetHashCode(),
                $"MediaServerVideoResolutionChangedEvent: Event Code: {notifyEventCode}, lParam1: {lParam1}, lParam2: {lParam2}");
            // Only three codes are mapped and every other code is just logged. EcErrorabort is
            // reported as a disconnect, EcReconnected as a reconnect, and EcErrorabortex passes
            // both raw parameters to OleEvent.
            switch (notifyEventCode)
            {
                case MediaNotifyEventCode.EcErrorabort:
                    SourceExceptionEvent?.Invoke(this, new SourceError(new Source_Disconnected()));
                    break;

                case MediaNotifyEventCode.EcReconnected:
                    SourceExceptionEvent?.Invoke(this, new SourceError(new Source_Reconnected()));
                    break;

                case MediaNotifyEventCode.EcErrorabortex:
                    OleEvent?.Invoke(lParam1, lParam2);
                    break;
            }
        }

        //---------------------------------------------------------------------------
        #region IMediaFrameworkPlayerCoreService Members

        public MediaSourceCreationData CreationData
        {
            get
            {
                return m_creationData;
            }
        }

        //---------------------------------------------------------------------------
        public List<Exception> ExceptionswhileLoading { get; set; }
        //---------------------------------------------------------------------------
        public WaitHandle WaitHandle
        {
            get
            {
                // Delegates to the server, so it depends on m_mediaServer, which is null after
                // ClosePlayer or a constructor that returned early.
                return m_mediaServer.GetOperationWaitHandle();
            }
        }

        //---------------------------------------------------------------------------      
        public bool IsLive
        {
            get
            {
                // False until Load has stored the source characteristics, and also false when the
                // server returned none.
                return m_sourceCharacteristics != null && m_sourceCharacteristics.IsLive;
            }
        }

        //---------------------------------------------------------------------------      
        public bool IsPausable
        {
            get
            {
                // Reported as pausable for every source, live or not.
                return true;
            }
        }

        /// <summary>
        /// Fixed to false by the constructor.
        /// </summary>
        public bool DewarpEnable { get; }

        /// <summary>
        /// Holds the DecodingType name of the last successful decoder choice, starting from Cpu.
        /// </summary>
        public string DecodingBy
        {
            get; private set;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public List<Exception> ExceptionsWhileLoading => null;

        /// <summary>
        /// Set by BuildNextivaStreamConsumer from a service query on the VMS source. It stays false
        /// when no stream consumer is built.
        /// </summary>
        public bool IsFileMediaSource
        {
            get; private set;
        }
       
        //---------------------------------------------------------------------------
        public event MediaFrameworkStreamCompleteDelegate StreamCompleteEvent;
        public event MediaFrameworkEventDelegate VideoSizeChangeEvent;
        public event MediaFrameworkEventDelegate BufferingDataEvent;
        /// <summary>
        /// Raised with the two raw parameters of an EcErrorabortex notification.
        /// </summary>
        public event MediaFrameworkEventDelegate OleEvent;
        public event MediaFrameworkEventDelegate GapEnterEvent;
        public event MediaFrameworkEventDelegate GapLeftEvent;
        public event MediaFrameworkEventDelegate RecordingStatusChangeEvent;
        public event MediaFrameworkBatchEventsProcessorDeleagate BatchEventsProcessor;
        /// <summary>
        /// Receives codec, resolution, disconnect and reconnect notices from the server callbacks
        /// in this class.
        /// </summary>
        public event MediaFrameworkExceptionDelegate SourceExceptionEvent;
        public event MediaFrameworkErrorEventDelegate ErrorEvent;
        public event MediaFrameworkVideoStreamDelegate VideoStreamEvent;
        public event MediaFrameworkStreamAddedDelegate StreamAddedEvent;
        public event MediaFrameworkEventDelegate UpdatePositionEvent;
        public event MediaFrameworkEventDelegate StepCompleteEvent;

        //---------------------------------------------------------------------------
        public void StartProcessingEvent()
        {
            // The processing, state and flush members of the interface only write an ETW record in
            // this class.
            EtwLogger.EtwLog(
                EtwComponentId,
                505,
                VideoControlId,
                0, 0, 0);
        }

        //---------------------------------------------------------------------------
        public void StopProcessingEvent()
        {
            EtwLogger.EtwLog(
                EtwComponentId,
                506,
                VideoControlId,
                0, 0, 0);
        }

        //---------------------------------------------------------------------------
        public void DeliverAvailableEvents()
        {
        }

        //---------------------------------------------------------------------------
        public void AquireState()
        {
            EtwLogger.EtwLog(
                EtwComponentId,
                507,
                VideoControlId,
                0, 0, 0);
        }

        //---------------------------------------------------------------------------
        public void ReleaseState()
        {
            EtwLogger.EtwLog(
                EtwComponentId,
                508,
                VideoControlId,
                0, 0, 0);
        }

        //---------------------------------------------------------------------------
        public bool GetAvailableTime(out long start, out long end)
        {
            // Both bounds come straight from the server, and the method always returns true.
            start = m_mediaServer.GetStartMediaTime();
            end = m_mediaServer.GetEndMediaTime();
            EtwLogger.EtwLog(
                EtwComponentId,
                509,
                VideoControlId,
                (uint)GetHashCode(),
                start,
                end);
            return true;
        }

        //---------------------------------------------------------------------------
        public void Flush()
        {
            EtwLogger.EtwLog(
                EtwComponentId,
                510,
                VideoControlId,
                0, 0, 0);
        }

        //---------------------------------------------------------------------------
        public ArrayList Load(IMediaSource mediaSource)
        {
            // Any exception during loading is logged and turned into a null return instead of a
            // stream list.
            try
            {
                string filePath = null;
                // FileName is optional. Without it, filePath stays null and OpenSource receives
                // null.
                if (m_creationData.Properties.NamedPropertyExists("FileName"))
                {
                    filePath = m_creationData.Properties.GetPropertyByName("FileName") as string;
                    EtwLogger.EtwDebug(
                        EtwComponentId,
                        511,
                        VideoControlId,
                        (uint)GetHashCode(),
                        "filePath=" + filePath);
                }

                // The registry settings in UseVmsSource decide whether a VMS stream consumer is
                // built. When it is not, or the creation data has no initiator, the server
                // receives IntPtr.Zero.
                m_nextivaStreamConsumer = UseVmsSource ? BuildNextivaStreamConsumer() : IntPtr.Zero;

                EtwLogger.EtwLog(
                    EtwComponentId,
                    512,
                    VideoControlId,
                    (uint)GetHashCode(),
                    m_nextivaStreamConsumer.ToInt64(),
                    0);
                // Loading is treated as done only once the server raises SourceLoadedEvent, which
                // is waited for below.
                m_mediaServer.OpenSource(filePath, m_nextivaStreamConsumer);

                EtwLogger.EtwLog(
                    EtwComponentId,
                    513,
                    VideoControlId,
                    0, 0, 0);

                // Blocks with no timeout until MediaServerSourceLoadedEvent or ClosePlayer sets
                // the event. If ClosePlayer released it, m_mediaServer is already null, so the
                // next server call throws into the catch and Load returns null.
                m_sourceLoadedEvent.WaitOne();

                EtwLogger.EtwLog(
                    EtwComponentId,
                    5130,
                    VideoControlId,
                    0, 0, 0);

                // Let this be an exception - serioso problem
                bool hasAudioSupport = m_mediaServer.HasAudioSupport();

                EtwLogger.EtwLog(
                    EtwComponentId,
                    5131,
                    VideoControlId,
                    0, 0, 0);

                // Stored for IsLive. It may be null, and the null-conditional reads below then
                // give false.
                m_sourceCharacteristics = m_mediaServer.SourceCharacteristics;

                string newFilePath = string.IsNullOrEmpty(filePath) ? "" : filePath;
                bool se_IsLive = m_sourceCharacteristics?.IsLive ?? false;
                bool se_Seekable = m_sourceCharacteristics?.IsLive ?? false;
                EtwLogger.EtwDebug(
                    EtwComponentId,
                    514,
                    VideoControlId,
                    (uint)GetHashCode(),
                    $"Source is loaded. filePath={newFilePath} hasAudioSupport={hasAudioSupport} IsLive={se_IsLive} Seekable={se_Seekable}");

                // The list always starts with the video stream. An audio stream is appended only
                // when the server reports audio support, so the list holds one or two entries.
                ArrayList outStreams = new ArrayList();
                VideoStream videoStream = new VideoStream("video", mediaSource as MediaSource);
                outStreams.Add(videoStream);
                if (hasAudioSupport)
                {
                    AudioStream audioStream = new AudioStream("audio", mediaSource as MediaSource);
                    outStreams.Add(audioStream);
                }

                // 1. Try hardware decoding
                var decodingOutputInfo = InitHardwareAcceleration();
                // HardareDecoding returns an output info even after a failure, so the pipeline is
                // built with whatever DecodingType and DecoderId that info carries.
                var gpu = decodingOutputInfo.DecodingType == DecodingType.Gpu;

                // 2. Create grabber plugin CB list
                var grabberCbList = GetGrabberCbList();
                // 3. Create media format list
                var mediaFormatList =  GetVmsMediaFormat();
                // 4. Create pipeline
                m_mediaServer
                    .BuildPipeline(gpu, decodingOutputInfo.DecoderId, Guid.Empty, grabberCbList, mediaFormatList);

                EtwLogger.EtwLog(
                    EtwComponentId,
                    515,
                    VideoControlId,
                    0, 0, 0);

                return outStreams;
            }
            catch (Exception e)
            {
                EtwLogger.EtwError(
                    EtwComponentId,
                    516,
                    VideoControlId,
                    (uint)GetHashCode(),
                    e.ToString());
                return null;
            }
        }

        //---------------------------------------------------------------------------
        public void Destroy()
        {
            // The last two values record whether a stream consumer pointer exists at teardown.
            EtwLogger.EtwLog(
                EtwComponentId,
                517,
                VideoControlId,
                (uint)GetHashCode(),
                m_nextivaStreamConsumer == IntPtr.Zero ? 0 : 1,
                0);
            // The server is closed before the COM pointer to its source is released and the source
            // is disposed.
            ClosePlayer();

            // Only a Load that built a stream consumer has a pointer to release. The pointer is
            // reset below, so a second Destroy skips this block.
            if (m_nextivaStreamConsumer != IntPtr.Zero)
            {
                // Balances the interface reference returned by Marshal.GetComInterfaceForObject in
                // BuildNextivaStreamConsumer. count is the reference count that Release returns,
                // and it is logged for diagnosis.
                int count = Marshal.Release(m_nextivaStreamConsumer);
                var vms = m_vmsMediaSource as IDisposable;
                EtwLogger.EtwLog(
                    EtwComponentId,
                    518,
                    VideoControlId,
                    (uint)GetHashCode(),
                    count,
                    vms == null ? 0 : 1);
                // The VMS source is disposed only when it implements IDisposable.
                vms?.Dispose();

                m_nextivaStreamConsumer = IntPtr.Zero;
            }
        }

        //---------------------------------------------------------------------------
        public void Abort()
        {
            EtwLogger.EtwLog(
                EtwComponentId,
                519,
                VideoControlId,
                0, 0, 0);
            // Abort has no separate path; it runs the full Destroy.
            Destroy();
        }
        #endregion

        //---------------------------------------------------------------------------
        public Hashtable GetStreamProperties(int index)
        {
            EtwLogger.EtwLog(
                EtwComponentId,
                520,
                VideoControlId,
                0, 0, 0);
            // No stream properties are provided, so callers always get null for any index.
            return null;
        }

        //---------------------------------------------------------------------------
        public void SendMessage(MediaSourceGenericMessage msg)
        {
            // Messages are only logged; nothing is forwarded to the server.
            EtwLogger.EtwLog(
                EtwComponentId,
                521,
                VideoControlId,
                0, 0, 0);
        }

        //---------------------------------------------------------------------------
        private bool UseVmsSource
        {
            get
            {
                // The key is opened on every read of this property, so registry changes take
                // effect at the next Load.
                Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Syravex\\Nextiva");

                // Without the key, the VMS source is used.
                if (registryKey == null)
                {
                    EtwLogger.EtwLog(
                        EtwComponentId,
                        522,
                        VideoControlId,
                        (uint)GetHashCode(),
                        0, 0);
                    return true;
                }

                try
                {
                    // The (int) cast runs before the kind check. A missing value or a value that
                    // is not an integer therefore throws, is logged in the catch and counts as not
                    // set.
                    if ((int)registryKey.GetValue("UseBookSource") == 1 && registryKey.GetValueKind("UseBookSource") == Microsoft.Win32.RegistryValueKind.DWord)
                    {
                        EtwLogger.EtwLog(
                            EtwComponentId,
                            523,
                            VideoControlId,
                            (uint)GetHashCode(),
                            0, 0);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(
                        EtwComponentId,
                        524,
                        VideoControlId,
                        (uint)GetHashCode(),
                        "Key=UseBookSource.\n" + ex.Message);
                }

                try
                {
                    // Follows the same rule as UseBookSource: only a DWORD value of 1 turns the
                    // VMS source off.
                    if ((int)registryKey.GetValue("UseMicrosoftSource") == 1 && registryKey.GetValueKind("UseMicrosoftSource") == Microsoft.Win32.RegistryValueKind.DWord)
                    {
                        EtwLogger.EtwLog(
                            EtwComponentId,
                            525,
                            VideoControlId,
                            (uint)GetHashCode(),
                            0, 0);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(
                        EtwComponentId,
                        526,
                        VideoControlId,
                        (uint)GetHashCode(),
                        "Key=UseMicrosoftSource.\n" + ex.Message);
                }
                EtwLogger.EtwLog(
                    EtwComponentId,
                    527,
                    VideoControlId,
                    (uint)GetHashCode(),
                    0, 0);
                // Reached when neither value is a DWORD of 1, so the VMS source stays on.
                return true;
            }
        }

        //---------------------------------------------------------------------------
        private IntPtr BuildNextivaStreamConsumer()
        {
            // Without an IVMSMediaSourceInitiator in the creation data, no source is built,
            // m_vmsMediaSource stays null and IsFileMediaSource keeps its value.
            var ivmsMediaSourceInitiator = m_creationData.VMSMediaSourceCreationData as IVMSMediaSourceInitiator;
            if (ivmsMediaSourceInitiator == null)
            {
                return IntPtr.Zero;
            }

            EtwLogger.EtwLog(
                EtwComponentId,
                528,
                VideoControlId,
                0, 0, 0);
            // Init receives the same creation object that the initiator was cast from.
            m_vmsMediaSource = ivmsMediaSourceInitiator.Init(m_creationData.VMSMediaSourceCreationData);

            // HACK: A weak check whether the VMS media source is our file media source
            IsFileMediaSource = (m_vmsMediaSource as IServiceProvider)?.GetService(typeof(Syravex.MediaCore.FileMediaSourceLib.IFileMediaSource)) as Syravex.MediaCore.FileMediaSourceLib.IFileMediaSource != null;

            EtwLogger.EtwDebug(
                EtwComponentId,
                529,
                VideoControlId,
                (uint)GetHashCode(),
                $"Media source type is {m_vmsMediaSource.GetType()}, IsFileMediaSource: {IsFileMediaSource}");

            // Save in creationData, so the plugin (SaveToDiskPlugin) may get access to it
            m_creationData.m_VMSMediaSource = m_vmsMediaSource;
            // The interface pointer handed to the server holds a reference, which Destroy later
            // releases with Marshal.Release.
            return Marshal.GetComInterfaceForObject(m_vmsMediaSource, typeof(IVMSMediaSource));
        }

        //---------------------------------------------------------------------------
        private void ClosePlayer()
        {
            // The second value records whether a server still exists when closing starts.
            EtwLogger.EtwLog(
                EtwComponentId,
                530,
                VideoControlId,
                (uint)GetHashCode(),
                m_mediaServer == null ? 0 : 1,
                0);

            // Guarded so that a second call, or a call after a constructor that returned early
            // after the event was created, does not touch a missing server.
            if (m_mediaServer != null)
            {
                m_mediaServer.Close();
                m_mediaServer.SourceLoadedEvent -= MediaServerSourceLoadedEvent;
                m_mediaServer.SubTypeSetEvent -= MediaServerSubTypeSetEvent;
                m_mediaServer.SubTypeChangedEvent -= MediaServerSubTypeChangedEvent;
                m_mediaServer.VideoResolutionChangedEvent -= MediaServerVideoResolutionChangedEvent;
            }

            // Cleared so that a later ClosePlayer skips the block above.
            m_mediaServer = null;
            // Wakes a Load that is still blocked in WaitOne, so teardown does not leave that
            // thread waiting.
            m_sourceLoadedEvent.Set();
        }

        //---------------------------------------------------------------------------
        private DecodingOutputInfo InitHardwareAcceleration()
        {
            // The codec name comes from stream 0 of the VMS source. When there is no VMS source,
            // the name is an empty string.
            GetCodec(out var codecId, out var codecName);
            var activityInfo = new DecodingActivityInfo()
            {
                AvailableDecoders = m_mediaServer.GetAvailableDecoders(),
                Codec = codecName
            };

            return HardareDecoding(activityInfo);
        }

        //---------------------------------------------------------------------------
        private DecodingOutputInfo HardareDecoding(DecodingActivityInfo decodingActivityInfo)
        {
            // Pre-filled with only the control id, so a failure inside the try still returns a
            // non-null result whose other fields keep their defaults.
            DecodingOutputInfo decodingOutputInfo = new DecodingOutputInfo()
            { Id = VideoControlId };
            try
            {
                // A null decoder list is logged as a count of 0.
                var decodersCount = decodingActivityInfo.AvailableDecoders?.Count ?? 0;
                EtwLogger.EtwInfo(
                    EtwComponentId,
                    544,
                    VideoControlId,
                    (uint)GetHashCode(),
                    $"Number of Available Decoders={decodersCount}, Codec={decodingActivityInfo.Codec}");

                // The acceleration manager returns the decoder choice and may register an activity
                // for it. DecodingBy is updated only on this success path.
                decodingOutputInfo = m_hardwareAccelerationManager.DecodingInfo(decodingActivityInfo);
                var gpu = decodingOutputInfo.DecodingType == DecodingType.Gpu;
                DecodingBy = decodingOutputInfo.DecodingType.ToString();
                EtwLogger.EtwInfo(
                    EtwComponentId,
                    545,
                    VideoControlId,
                    (uint)GetHashCode(),
                    $"Decoder Id={decodingOutputInfo.DecoderId} hardware decoding={gpu}");
            }
            catch (Exception e)
            {
                EtwLogger.EtwInfo(
                    EtwComponentId,
                    546,
                    VideoControlId,
                    (uint)GetHashCode(),
                    $"Hardware Decoding Failed.\n{e}");
                // If the exception came after DecodingInfo returned a registered activity, the
                // activity is unregistered and the flag cleared. The ActivityRegistered check in
                // MediaServerSubTypeChangedEvent then does not unregister it a second time.
                if (decodingOutputInfo != null && decodingOutputInfo.ActivityRegistered)
                {
                    m_hardwareAccelerationManager.UnregisterActivity(decodingActivityInfo);
                    decodingOutputInfo.ActivityRegistered = false;
                }
            }

            return decodingOutputInfo;
        }

        //---------------------------------------------------------------------------
        private List<IntPtr> GetGrabberCbList()
        {
            // Builds one COM interface pointer for each sample-grabber plugin that has a callback,
            // in the order GetPlugins returns them. Null entries and other plugin types are
            // skipped.
            List<IntPtr> grabberCbList = new List<IntPtr>();

            if (m_creationData == null)
            {
                // With no creation data, the pipeline gets an empty callback list.
                return grabberCbList;
            }

            var plugins = m_creationData.GetPlugins();

            foreach (var plugin in plugins)
            {
                if (plugin == null)
                {
                    continue;
                }

                if ((plugin as MediaSourceSampleGrabberPlugin)?.MediaGrabberCB != null)
                {
                    var grabberCb = ((MediaSourceSampleGrabberPlugin)plugin).MediaGrabberCB;
                    if (grabberCb != null)
                    {
                        // Each pointer is a COM interface for IVMSMediaGrabberCB and is passed on
                        // to BuildPipeline or RebuildPipeline.
                        grabberCbList.Add(Marshal.GetComInterfaceForObject(grabberCb, typeof(IVMSMediaGrabberCB)));
                    }
                }
            }

            return grabberCbList;
        }

        //---------------------------------------------------------------------------
        private List<IntPtr> GetVmsMediaFormat()
        {
            List<IntPtr> mediaFormatList = new List<IntPtr>();
            // The source is read from the creation data, where BuildNextivaStreamConsumer stores
            // it. When no VMS source is stored there, the list is empty.
            if (m_creationData == null || m_creationData.m_VMSMediaSource == null)
            {
                return mediaFormatList;
            }

            var vms = m_creationData.m_VMSMediaSource;
            // One format pointer is added per stream, in index order. With Streams equal to 3, the
            // list holds the formats of streams 0, 1 and 2.
            for (uint i = 0; i < vms.Streams; ++i)
            {
                IntPtr ptr = Marshal.GetComInterfaceForObject(vms.get_StreamFormat(i), typeof(IVMSMediaFormat));
                mediaFormatList.Add(ptr);
            }
            return mediaFormatList;
        }

        //---------------------------------------------------------------------------
        private void GetCodec(out Guid codecId, out string codecName)
        {
            // Both outputs start empty, and callers get these empty values when no VMS source was
            // created.
            codecId = Guid.Empty;
            codecName = string.Empty;

            if (m_vmsMediaSource == null)
            {
                return;
            }

            // The codec of stream 0 is the one that decides the decoder choice in
            // InitHardwareAcceleration.
            codecId = m_vmsMediaSource.get_StreamFormat(0).Codec;
            codecName = ConverGuidToCodecString(codecId);
            EtwLogger.EtwDebug(
                EtwComponentId,
                547,
                VideoControlId,
                (uint)GetHashCode(),
                $"codec: guid = {codecId}, name = {codecName}");
        }

        //---------------------------------------------------------------------------
        internal static string ConverGuidToCodecString(Guid guid)
        {
            // Reads the first four bytes of ToByteArray as a uint and emits them lowest byte first
            // as characters. For example, fourCc 0x64636261 yields the characters 0x61, 0x62, 0x63
            // and 0x64, which is "abcd".
            var bytes = guid.ToByteArray();
            uint fourCc = BitConverter.ToUInt32(bytes, 0);
            //MFVideoFormat_LAV1 -> "v1al"
            string codecStr = new string(new[]
            {
                (char) (fourCc & 255),
                (char) ((fourCc & 65280) >> 8),
                (char) ((fourCc & 16711680) >> 16),
                (char) ((fourCc & (uint) byte.MaxValue << 24) >> 24)
            });
            return codecStr;
        }
    }

}
