// Trace identifiers of the media player: the source, event and level numbers its trace points
// (Syravex.Diagnostics.EtwLogger) carry. Numbered in the order of their names.
namespace Syravex.MediaPlayer
{
    /// <summary>Trace points of the media controls, one per traced method step.</summary>
    public enum EtwTraceMethodId : ushort
    {
        /// <summary>
        /// Each value is a ushort that a trace carries instead of the name, so what an already
        /// written trace means depends on these numbers staying put; since members are numbered by
        /// name order, adding one in its sorted place shifts every later value. Numbering starts at
        /// 1, so default(EtwTraceMethodId), which is 0, names no member.
        /// </summary>
        AsyncMediaControl_SeekVideoFrames = 1,
        /// <summary>
        /// An _Out member takes the value right after its step's entry member, e.g. SeekVideoFrames
        /// 1 and SeekVideoFrames_Out 2, Play 7 and Play_Out 8; steps without an _Out member, such
        /// as AsyncPause 3, take a single value.
        /// </summary>
        AsyncMediaControl_SeekVideoFrames_Out = 2,
        NMI_AsyncMediaControl_AsyncPause = 3,
        NMI_AsyncMediaControl_AsyncSetPosition = 4,
        NMI_AsyncMediaControl_Pause = 5,
        NMI_AsyncMediaControl_Pause_Out = 6,
        NMI_AsyncMediaControl_Play = 7,
        NMI_AsyncMediaControl_Play_Out = 8,
        /// <summary>
        /// The queue points take 9 to 12 in name order: PreProcessQueue 9 sorts before ProcessQueue
        /// 10, whose _Commands and _Loop points follow at 11 and 12.
        /// </summary>
        NMI_AsyncMediaControl_PreProcessQueue = 9,
        NMI_AsyncMediaControl_ProcessQueue = 10,
        NMI_AsyncMediaControl_ProcessQueue_Commands = 11,
        NMI_AsyncMediaControl_ProcessQueue_Loop = 12,
        NMI_AsyncMediaControl_Rate = 13,
        NMI_AsyncMediaControl_Rate_Out = 14,
        NMI_AsyncMediaControl_SetPosition = 15,
        NMI_AsyncMediaControl_SetPosition_Out = 16,
        NMI_AsyncMediaControl_Stop = 17,
        NMI_AsyncMediaControl_Stop_Out = 18,
    }

    /// <summary>Component that writes a media framework trace.</summary>
    public enum ETW_DEVICE_TYPE : ushort
    {
        /// <summary>
        /// Player is the only component and has value 1; a zero ETW_DEVICE_TYPE names no component.
        /// </summary>
        Player = 1,
    }

    /// <summary>Trace points of the media framework builder and service provider.</summary>
    public enum MEDIA_FRAMEWORK_EVENTS : ushort
    {
        /// <summary>
        /// The builder's two points take 1 and 2 and the service provider's three take 3 to 5; the
        /// Fail and Start points follow the plain CreateCalled point because their names extend it.
        /// </summary>
        MediaFrameworkBuilderMediaFramework = 1,
        MediaFrameworkBuilderPipelineType = 2,
        MediaFrameworkServiceProviderCreateCalled = 3,
        MediaFrameworkServiceProviderCreateCalledFail = 4,
        MediaFrameworkServiceProviderCreateCalledStart = 5,
    }

    /// <summary>Detail level of a trace point.</summary>
    public enum EtwLogLevel : ushort
    {
        /// <summary>
        /// Full is the only level and has value 1, so a level of 0 is not a defined EtwLogLevel.
        /// </summary>
        Full = 1,
    }

    /// <summary>Trace points of the media framework services.</summary>
    public enum LoggingClientIdentities : ushort
    {
        /// <summary>
        /// The DirectShow control service's points run from 1 to 14 and the diagnostics service's
        /// from 15 to 37, so the two services share one value range and a value alone tells which
        /// service traced.
        /// </summary>
        VM_VMP_MediaFrameworkDirectShowControlService_ConvertAbsolutePositionToRelativePosition = 1,
        VM_VMP_MediaFrameworkDirectShowControlService_ConvertInternalStateToState = 2,
        VM_VMP_MediaFrameworkDirectShowControlService_ConvertRelativePositionToAbsolutePosition = 3,
        VM_VMP_MediaFrameworkDirectShowControlService_DisableCorrectRate = 4,
        VM_VMP_MediaFrameworkDirectShowControlService_Pause = 5,
        VM_VMP_MediaFrameworkDirectShowControlService_Play = 6,
        VM_VMP_MediaFrameworkDirectShowControlService_Position = 7,
        VM_VMP_MediaFrameworkDirectShowControlService_Rate = 8,
        VM_VMP_MediaFrameworkDirectShowControlService_Seek = 9,
        VM_VMP_MediaFrameworkDirectShowControlService_Step = 10,
        VM_VMP_MediaFrameworkDirectShowControlService_Stop = 11,
        VM_VMP_MediaFrameworkDirectShowControlService_StreamAdded = 12,
        VM_VMP_MediaFrameworkDirectShowControlService_StreamPosition = 13,
        VM_VMP_MediaFrameworkDirectShowControlService_UpdateUserPlayState = 14,
        /// <summary>
        /// Each diagnostics reading has a point and a _DONE point at consecutive values, the
        /// reading's odd and its _DONE point even, e.g. FPS 23 and FPS_DONE 24.
        /// </summary>
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_ActuallyBypassingTranscoding = 15,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_ActuallyBypassingTranscoding_DONE = 16,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_AvgFrameDropped = 17,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_AvgFrameDropped_DONE = 18,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_CurrentBufferedTime = 19,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_CurrentBufferedTime_DONE = 20,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_DevSyncOffset = 21,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_DevSyncOffset_DONE = 22,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FPS = 23,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FPS_DONE = 24,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDrawn = 25,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDrawn_DONE = 26,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDropped = 27,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDropped_DONE = 28,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_InputBitrate = 29,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_InputBitrate_DONE = 30,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Jitter = 31,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Jitter_DONE = 32,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Lateness = 33,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Lateness_DONE = 34,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_SourceInputStatistics = 35,
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_SourceInputStatistics_DONE = 36,
        /// <summary>
        /// onDistroyEvent 37 is the last value and has no _DONE partner; it sorts after the
        /// capitalised names, as an ordinal sort puts lowercase letters after uppercase ones.
        /// </summary>
        VM_VMP_MediaFrameworkDirectShowDiagnosticsService_onDistroyEvent = 37,
    }

    /// <summary>Kind of object a trace point concerns.</summary>
    public enum TracingObjType : ushort
    {
        /// <summary>
        /// MediaInternal is the only object kind and has value 1, so 0 names no kind.
        /// </summary>
        MediaInternal = 1,
    }

    /// <summary>Trace points of the DirectShow media framework services.</summary>
    public enum EventLogEvents : ushort
    {
        /// <summary>
        /// The audio service's Get points take 1 to 5 and its Set points 6 to 9, each group ordered
        /// by the setting's name; Unload 10 follows them.
        /// </summary>
        MediaFrameworkDirectShowAudioServiceGetAudioEqalizerParams = 1,
        MediaFrameworkDirectShowAudioServiceGetBalance = 2,
        MediaFrameworkDirectShowAudioServiceGetBreakCount = 3,
        MediaFrameworkDirectShowAudioServiceGetPitchCompensation = 4,
        MediaFrameworkDirectShowAudioServiceGetVolume = 5,
        MediaFrameworkDirectShowAudioServiceSetAudioEqalizerParams = 6,
        MediaFrameworkDirectShowAudioServiceSetBalance = 7,
        MediaFrameworkDirectShowAudioServiceSetPitchCompensation = 8,
        MediaFrameworkDirectShowAudioServiceSetVolume = 9,
        MediaFrameworkDirectShowAudioServiceUnload = 10,
        /// <summary>
        /// MediaFrameworkDirectShowService 11 sorts after every audio service point because, after
        /// the shared prefix, Service comes after AudioService.
        /// </summary>
        MediaFrameworkDirectShowService = 11,
    }

    /// <summary>Trace points shared by several services.</summary>
    public enum ExtendedLogIdentities : ushort
    {
        /// <summary>A command of no importance (a diagnostics read).</summary>
        AnyUnimportantCommand = 1,
    }

    /// <summary>Sources of the trace points that report a change made by the user.</summary>
    public static class ExtendedEventCode
    {
        /// <summary>Changes made to a device (the audio output).</summary>
        public enum Device : ushort
        {
            /// <summary>The volume was changed.</summary>
            VolumeChanged = 1,
        }
    }

    /// <summary>Detail level of a trace point of the Media Foundation services.</summary>
    public enum EtwTraceLevel : ushort
    {
        /// <summary>
        /// Verbose is the only member and, unlike the other trace enums, which start at 1, its
        /// value is 5; casting a level number to EtwTraceLevel gives a named member only for 5.
        /// </summary>
        Verbose = 5,
    }

    /// <summary>Trace points of the Media Foundation services, by component.</summary>
    public static class EtwMsg
    {
        /// <summary>Trace points of the media source's Media Foundation services.</summary>
        public enum MediaSource : ushort
        {
            /// <summary>
            /// Values run 1 to 33 across three services in name order: the Mg control service takes
            /// 1 and 2, the server control service 3 to 28 and the video presenter service 29 to
            /// 33.
            /// </summary>
            MediaFrameworkMediaFoundationMgControlService_SetBypassTranscoding = 1,
            MediaFrameworkMediaFoundationMgControlService_SetStridingThreshold = 2,
            MediaFrameworkMediaFoundationServerControlService_CanPlayReverse = 3,
            MediaFrameworkMediaFoundationServerControlService_CanSeek = 4,
            MediaFrameworkMediaFoundationServerControlService_ClosedEvent = 5,
            MediaFrameworkMediaFoundationServerControlService_ConvertAbsolutePositionToRelativePosition = 6,
            MediaFrameworkMediaFoundationServerControlService_ConvertInternalStateToState = 7,
            MediaFrameworkMediaFoundationServerControlService_ConvertRelativePositionToAbsolutePosition = 8,
            MediaFrameworkMediaFoundationServerControlService_FireCompleted = 9,
            MediaFrameworkMediaFoundationServerControlService_Pause = 10,
            MediaFrameworkMediaFoundationServerControlService_PausedEvent = 11,
            MediaFrameworkMediaFoundationServerControlService_Play = 12,
            /// <summary>
            /// Property points are split by accessor, so reading and writing Position trace as 13
            /// and 14 and Rate as 15 and 16, while RealRate, ReferenceTime and Seekable have only a
            /// GetValue point.
            /// </summary>
            MediaFrameworkMediaFoundationServerControlService_Position_GetValue = 13,
            MediaFrameworkMediaFoundationServerControlService_Position_SetValue = 14,
            MediaFrameworkMediaFoundationServerControlService_Rate_GetValue = 15,
            MediaFrameworkMediaFoundationServerControlService_Rate_SetValue = 16,
            MediaFrameworkMediaFoundationServerControlService_RealRate_GetValue = 17,
            MediaFrameworkMediaFoundationServerControlService_ReferenceTime_GetValue = 18,
            MediaFrameworkMediaFoundationServerControlService_Seek = 19,
            MediaFrameworkMediaFoundationServerControlService_Seekable_GetValue = 20,
            /// <summary>
            /// The event points, ClosedEvent 5, PausedEvent 11, StartedEvent 21 and StoppedEvent
            /// 25, are spread through the range by name rather than grouped together.
            /// </summary>
            MediaFrameworkMediaFoundationServerControlService_StartedEvent = 21,
            MediaFrameworkMediaFoundationServerControlService_State_SetValue = 22,
            MediaFrameworkMediaFoundationServerControlService_Step = 23,
            MediaFrameworkMediaFoundationServerControlService_Stop = 24,
            MediaFrameworkMediaFoundationServerControlService_StoppedEvent = 25,
            MediaFrameworkMediaFoundationServerControlService_StreamAdded = 26,
            MediaFrameworkMediaFoundationServerControlService_StreamPosition = 27,
            MediaFrameworkMediaFoundationServerControlService_UpdateUserPlayState = 28,
            MediaFrameworkMediaFoundationVideoPresenterService_Ctor = 29,
            MediaFrameworkMediaFoundationVideoPresenterService_Relink = 30,
            MediaFrameworkMediaFoundationVideoPresenterService_Unlink = 31,
            MediaFrameworkMediaFoundationVideoPresenterService_Unload = 32,
            MediaFrameworkMediaFoundationVideoPresenterService_UpdateAvgTimePerFrame = 33,
        }
    }
}
