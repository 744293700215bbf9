/*
 * Enumerates reasons for closing a stream controller, each member pinned to an explicit integer.
 */
namespace Syravex.Vms.Streaming.Common
{
    public enum ECloseReason
    {
        /// <summary>
        /// Because the values are explicit, any new or reordered member must keep the existing
        /// numbers unchanged.
        /// </summary>
        UserSessionWasTerminated = 0,
        SystemTransmissionModeChanged = 1,
        DeviceRebooted = 2,
        SourceRequestingToCloseController = 3,
        DestinationRemoved = 4,
        AdministratorRequestingToCloseStream = 5,
        SourceRemoved = 6,
        SourceOwnershipMoved = 7,
        LiveSameAsRecordingChanged = 8,
        ControllerUnreachable = 9,
        NoDataReceived = 10,
        ReservationStatusUnknown = 11,
    }
}
