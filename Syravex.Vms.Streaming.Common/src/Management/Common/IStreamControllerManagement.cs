#region Using directives

using Syravex.Vms.Streaming.Common;

#endregion

namespace Syravex.Vms.Streaming.Management.Common
{
    /// <summary>
    /// This functionality should only be used by the StreamControllers
    /// </summary>
    public interface IStreamControllerManagement
    {
        /// <summary>
        /// Returns if the stream controller is reachable remotely
        /// </summary>
        /// <returns></returns>
        bool IsReachable();

        /// <summary>
        /// Close the specific stream for a particular controller
        /// </summary>
        /// <param name="eCloseReason"></param>
        void Close(ECloseReason eCloseReason);     

        /// <summary>
        /// Call to indicate the stream request has been freed
        /// </summary>
        void StreamFreed();

        /// <summary>
        /// Notify reservation completion, allow reserve on streaming source
        /// </summary>
        void ReservationCompleted(ReservationCompletedArgs reservationCompletedEventArgs);
    }
}
