/*
 * Core player service contract. Load builds the graph for a media source and returns its
 * initialized streams, graph events reach listeners through the declared events, and Destroy or
 * Abort tears everything down. StartProcessingEvent and StopProcessingEvent switch event delivery
 * on and off, and DeliverAvailableEvents pushes whatever is pending.
 */
using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    // delegates that the media source core player service forwards to the multimedia_manager media source wrapper.
    public delegate void MediaFrameworkStreamCompleteDelegate(String streamName, int iParam1, int lParam2);
    /// <summary>
    /// Generic payload of one int and one long parameter, shared by most of the service's events.
    /// </summary>
    public delegate void MediaFrameworkEventDelegate(int iParam1, long lParam2);

    /// <summary>
    /// Provides events processor for a group of sources Wrapper
    /// </summary>
    /// <returns></returns>
    public delegate bool MediaFrameworkBatchEventsProcessorDeleagate(IMediaFrameworkPlayerCoreService service);

    public delegate void MediaFrameworkExceptionDelegate(IMediaFrameworkPlayerCoreService sender, Exception ex);
    public delegate void MediaFrameworkErrorEventDelegate(string error, int iParam1, int lParam2);

    public delegate void MediaFrameworkVideoStreamDelegate(int eventCode, int iParam1, int lParam2);
    public delegate void MediaFrameworkStreamAddedDelegate(ArrayList list);

    public interface IMediaFrameworkPlayerCoreService 
    {
        // events from the filter to the multimedia_manager media source wrapper
        event MediaFrameworkStreamCompleteDelegate StreamCompleteEvent;
        event MediaFrameworkEventDelegate VideoSizeChangeEvent;
        event MediaFrameworkEventDelegate BufferingDataEvent;
        event MediaFrameworkEventDelegate OleEvent;
        event MediaFrameworkEventDelegate GapEnterEvent;
        event MediaFrameworkEventDelegate GapLeftEvent;
        event MediaFrameworkEventDelegate RecordingStatusChangeEvent;

        /// <summary>
        /// Unlike the other events, its handlers return a bool, so with several subscribers only
        /// the last handler's result reaches the raiser.
        /// </summary>
        event MediaFrameworkBatchEventsProcessorDeleagate BatchEventsProcessor;

        event MediaFrameworkExceptionDelegate SourceExceptionEvent;
        event MediaFrameworkErrorEventDelegate ErrorEvent;

        event MediaFrameworkVideoStreamDelegate VideoStreamEvent;
        event MediaFrameworkStreamAddedDelegate StreamAddedEvent;
        event MediaFrameworkEventDelegate UpdatePositionEvent;
        event MediaFrameworkEventDelegate StepCompleteEvent;

        void StartProcessingEvent();
        void StopProcessingEvent();
        void DeliverAvailableEvents();

        void AquireState();
        void ReleaseState();

        MediaSourceCreationData CreationData { get; }

        /// <summary>
        /// Differs from ExceptionsWhileLoading only in letter case and is also settable; the two
        /// are separate members.
        /// </summary>
        List<Exception> ExceptionswhileLoading { set; get; }

        /// <summary>
        /// Exposes a wait handle that callers can block on; what signals it is left to the
        /// implementation.
        /// </summary>
        WaitHandle WaitHandle { get; }

        /// <summary>
        /// Outputs the start and end of the available time range and returns a bool result.
        /// </summary>
        bool GetAvailableTime(out long start, out long end);

        void Flush();

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns>An ArrayList contains all graph initialized streams</returns>
        ArrayList Load(IMediaSource mediaSource);

        void Destroy();

        void Abort();

        /// <summary>
        /// Stream properties are looked up by stream index and come back as an untyped Hashtable.
        /// </summary>
        Hashtable GetStreamProperties(int index);

        void SendMessage(MediaSourceGenericMessage msg);

        bool IsLive { get; }

        bool IsPausable { get; }

        bool DewarpEnable { get; }

        string DecodingBy { get;}

        List<Exception> ExceptionsWhileLoading { get; }

        bool IsFileMediaSource { get; }

        int VideoControlId { get; }
    }
}
