/*
 * Declares the event handler types and the interface for playing several clips together. A caller
 * opens the player with an array of clip collections, an audio decoder service and init
 * parameters. It then drives playback with Play, Pause, Stop, direction changes and single steps.
 * Position can be read or moved either as a relative value or as an absolute time, and a rate can
 * be read or set. Progress comes back through events for the beginning and end of the stream,
 * missing or available data, and changes of date-time and frame number.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;

using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Messaging;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Services.Common.STM;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public delegate void BeginningOfStreamEventHandler(object sender, EventArgs args);
    public delegate void EndOfStreamEventHandler(object sender, EventArgs args);
    public delegate void DataMissingEventHandler(object sender, EventArgs args);
    public delegate void DataAvailableEventHandler(object sender, DataAvailableEventArgs args);
    public delegate void DateTimeChangeEventHandler(object sender, DateTimeChangeEventArgs args);
    public delegate void FrameNumberChangeEventHandler(object sender, FrameNumberChangeEventArgs args);

    #region ISyncStreamManager
    /// <summary>
    /// Interface to play back multiple clips simultaneously (play, pause, reverse, step).
    /// </summary>	
    public interface ISyncStreamManager
    {
        event BeginningOfStreamEventHandler BeginningOfStream;
        event EndOfStreamEventHandler EndOfStream;
        event DataMissingEventHandler DataMissing;
        event DataAvailableEventHandler DataAvailable;
        event DateTimeChangeEventHandler DateTimeChange;
        event FrameNumberChangeEventHandler FrameNumberChange;
        void Open(IMediaObjectCollection[] clips, IService audioDecoderService, Hashtable initParams);
        void Close();
        bool Play();
        bool Pause();
        bool Stop();
        void Forward();
        void Reverse();
        bool StepBackward();
        bool StepForward();
        double Rate { get; set; }
        long TotalDuration { get; }
        long Position { get; set; }
        DateTime AbsolutePosition { get; set; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
    }
    #endregion
}
