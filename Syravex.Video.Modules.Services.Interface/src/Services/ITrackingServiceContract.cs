/*
 * Declares the WCF tracking contract: StartTracking turns tracking input into a task handle, whose
 * TaskID is then passed back to update its state or apply display results, and StopTracking takes
 * the task info itself.
 */
namespace Syravex.Video.Modules.Services.Interface.Services
{
    using System.ServiceModel;

    using Data;

    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface ITrackingServiceContract
	{
        /// <summary>
        /// Marked non-initiating, like every operation here, so it cannot be the first call of a
        /// session.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        TrackingTaskInfo StartTracking(TrackingInfo info);

        [OperationContract(IsInitiating = false)]
        TrackingTaskInfo StopTracking(TrackingTaskInfo task);

        [OperationContract(IsInitiating = false)]
        void UpdateTrackingState(TaskID task, TrackingStateInfo trackingState);

        [OperationContract(IsInitiating = false)]
        void ApplyTracking(TaskID task, DisplayInfo[] info);
    }
}
