namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Defines all special operation privileges that can be applied to a user or to a group
    /// </summary>
    public interface IReviewUserOperationPrivilegeTypes
    {
        /// <summary>
        /// Alarm history privilege
        /// </summary>
        IReviewPrivilege AlarmHistory { get; }
        /// <summary>
        /// Export video privilege
        /// </summary>
        IReviewPrivilege ExportVideo { get; }
        /// <summary>
        /// Export video to a hard drive privilege
        /// </summary>
        IReviewPrivilege ExportToHardDrive { get; }
        /// <summary>
        /// Export video to removable device privilege
        /// </summary>
        IReviewPrivilege ExportToRemovableDevice { get; }
        /// <summary>
        /// Investigations privilege
        /// </summary>
        IReviewPrivilege InvestigationManagement { get; }
        /// <summary>
        /// Live video privilege
        /// </summary>
        IReviewPrivilege LiveVideo { get; }
        /// <summary>
        /// PTZ camera configuration privilege
        /// </summary>
        IReviewPrivilege PtzCameraConfiguration { get; }
        /// <summary>
        /// PTZ control privilege
        /// </summary>
        IReviewPrivilege PtzControl { get; }
        /// <summary>
        /// PTZ lock privilege
        /// </summary>
        IReviewPrivilege PtzLock { get; }
        /// <summary>
        /// Recorded video privilege
        /// </summary>
        IReviewPrivilege RecordedVideo { get; }
        /// <summary>
        /// View remote video privilege 
        /// </summary>
        IReviewPrivilege RemoteViewingAccess { get; }
        /// <summary>
        /// Get still image privilege
        /// </summary>
        IReviewPrivilege GetStillImage { get; }
        /// <summary>
        /// Bookmark management privilege
        /// </summary>
        IReviewPrivilege BookmarkManagement { get; }
        /// <summary>
        /// Camera group management privilege
        /// </summary>
        IReviewPrivilege CameraGroupManagement { get; }
        /// <summary>
        /// Rename camera privilege 
        /// </summary>
        IReviewPrivilege RenameCamera { get; }
        /// <summary>
        /// Alarm subscription management privilege
        /// </summary>
        IReviewPrivilege AlarmSubscriptionManagement { get; }
        /// <summary>
        /// Remote control privilege
        /// </summary>
        IReviewPrivilege RemoteControl { get; }
        /// <summary>
        /// Face Tracking privilege
        /// </summary>
        IReviewPrivilege FaceFinder { get; }
        
    }
}
