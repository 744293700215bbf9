#region Using directives

using System;
using Syravex.VideoSolutions.MediaCommon;
using Syravex.VideoSolutions.MediaProcessing.Encoders.Cameras;
using Syravex.VideoSolutions.MediaProcessing.Encoders.Cameras.Profile;
using Syravex.VideoSolutions.MediaProcessing.Encoders.Common;
using Syravex.VideoSolutions.MediaProcessing.Decoders;
using Syravex.VideoSolutions.MediaProcessing.Encoders;
using Syravex.VideoSolutions.MediaProcessing.Encoders.TwoWay;
using Syravex.VideoSolutions.Server;
using Syravex.VideoSolutions.Media.Archive.Exceptions;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.ConfigModel.Common;
using Syravex.VideoSolutions.Utilities.Logging;
using Syravex.VideoSolutions.Utilities.Networks;
using Syravex.VideoSolutions.Media.Archive;
using Syravex.Vms.Streaming.Common.Services.Core;
using Syravex.Vms.Streaming.Common.Services.Core.StreamUser;
using Syravex.Vms.DeviceManagement.Common;
using Syravex.Vms.VideoSources.Common.Providers;
using Syravex.Vms.Management.Common.Services.Common.ErrorReporting;
using Syravex.Vms.Streaming.Management.Common;
using Syravex.VideoSolutions.MediaProcessing.Encoders.BspEncoder;
using Syravex.Vms.VideoSources.Common;
using Syravex.VideoSolutions.M2KArchive;

#endregion

namespace Syravex.Vms.Streaming.Common
{
    /// <summary>
    /// Delegate used when registering to receive MediaSource events.
    /// </summary>
    /// <param name="args">The args.</param>
    public delegate void MediaSourceChangedDelegate(MediaSourceChangedEventArgs args);
    /// <summary>
    /// Raised when a reservation finishes; the args carry the outcome to each registered listener.
    /// </summary>
    public delegate void ReservationCompletedDelegate(ReservationCompletedArgs reservationCompletedEventArgs);
    /// <summary>
    /// Raised when a stream's information changes, so listeners can refresh what they hold about
    /// it.
    /// </summary>
    public delegate void StreamInformationChangedDelegate(StreamInformationChangedEventArgs args);
    /// <summary>
    /// Raised for each block of serial data received, with the data passed in the args.
    /// </summary>
    public delegate void SerialDataReceivedDelegate(SerialDataReceivedEventArgs args);

    /// <summary>
    /// Reports the end of a controller reservation for one stream; a non-null exception marks the
    /// reservation as failed.
    /// </summary>
    public delegate void StreamControllerReservationCompleted(StreamId streamId, IStreamController streamController, Exception exception);
}
