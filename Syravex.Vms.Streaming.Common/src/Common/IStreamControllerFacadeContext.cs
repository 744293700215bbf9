/*
 * Controller operations are routed through these Handle methods: reservation results, start, stop,
 * close with or without stopping, I-frame requests, connect, forced close with a reason and an out
 * flag, stream freeing and device connection-state changes.
 */
namespace Syravex.Vms.Streaming.Common
{
    using Syravex.VideoSolutions.General;

    /// <summary>
    ///     Context interface for StreamControllerFacade
    /// </summary>
    internal interface IStreamControllerFacadeContext
    {
        bool RequiresConnect();
        void HandleReservationCompleted(ReservationCompletedArgs reservationCompletedEventArgs);
        void HandleStart();
        void HandleStop();
        void HandleClose(bool doStop);
        void HandleRequestIFrame();
        object HandleConnect(StreamControllerConnectParams @params);
        void HandleForceClose(ECloseReason closeReason, bool doStop, out bool needToWaitForFreeNotification);
        void HandleStreamFreed();
        void HandleOnDeviceStateChanged(EConnectionState connectionState);
    }
}
