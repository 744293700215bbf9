/*
 * Enumerates stream lifecycle states: reserved or freed, a pending controller close, and the
 * delayed, pending, completed, failed and abandoned phases of source start and stop.
 */
namespace Syravex.Vms.Streaming.Common
{
    public enum EStreamState
    {
        Reserved = 0,
        Freed = 1,
        ControllerClosePending = 2,
        SourceStopDelayed = 3,
        SourceStopPending = 4,
        SourceStopPendingInitiator = 5,
        SourceStartPending = 6,
        SourceStartCompletedNotifyClient = 7,
        SourceStartFailedNotifyClient = 8,
        SourceStartAbandonnedNotifyClient = 9,
    }
}
