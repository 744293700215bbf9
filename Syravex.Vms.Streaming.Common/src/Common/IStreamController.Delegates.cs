/*
 * Declares the callback signatures for media-source, reservation, stream-information and
 * serial-data notifications, and one for a finished stream-controller reservation.
 */
#region Using directives

using System;
using Syravex.VideoSolutions.Services.Common;
using Syravex.Vms.DeviceManagement.Common;
using Syravex.Vms.Streaming.Management.Common;

#endregion

namespace Syravex.Vms.Streaming.Common
{
    /// <summary>
    /// Delegate used when registering to receive MediaSource events.
    /// </summary>
    /// <param name="args">The args.</param>
    public delegate void MediaSourceChangedDelegate(MediaSourceChangedEventArgs args);
    public delegate void ReservationCompletedDelegate(ReservationCompletedArgs reservationCompletedEventArgs);
    public delegate void StreamInformationChangedDelegate(StreamInformationChangedEventArgs args);
    public delegate void SerialDataReceivedDelegate(SerialDataReceivedEventArgs args);

    /// <summary>
    /// Unlike the delegates above, this one takes the stream id, the controller and an exception as
    /// separate parameters instead of a single args object.
    /// </summary>
    public delegate void StreamControllerReservationCompleted(StreamId streamId, IStreamController streamController, Exception exception);
}
