using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
	/// <summary>
	/// The client SDK error codes as COM clients read them: each property gives the code of the
	/// same name that <see cref="ClientSDKErrors"/> holds in its static fields.
	/// </summary>
	[ComVisible(true)]
	[Guid("5B0E6C1A-3D47-4F2B-9A8E-2C71D4E9B613")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IClientSDKErrors
	{
		/// <summary>Code of the InvalidPlaybackRate error.</summary>
		int InvalidPlaybackRate { get; }

		/// <summary>Code of the GeneralError error.</summary>
		int GeneralError { get; }

		/// <summary>Code of the UnusedPlaybackController error.</summary>
		int UnusedPlaybackController { get; }

		/// <summary>Code of the MustInitializeNextivaSite error.</summary>
		int MustInitializeNextivaSite { get; }

		/// <summary>Code of the UnknownAuthenticationMode error.</summary>
		int UnknownAuthenticationMode { get; }

		/// <summary>Code of the AuthenticationProviderCouldNotCollect error.</summary>
		int AuthenticationProviderCouldNotCollect { get; }

		/// <summary>Code of the NextivaServiceCannotBeReached error.</summary>
		int NextivaServiceCannotBeReached { get; }

		/// <summary>Code of the CannotLoadServiceHandler error.</summary>
		int CannotLoadServiceHandler { get; }

		/// <summary>Code of the InvalidArgument error.</summary>
		int InvalidArgument { get; }

		/// <summary>Code of the FailedToGetServiceProperties error.</summary>
		int FailedToGetServiceProperties { get; }

		/// <summary>Code of the NoOutputRelayAvailable error.</summary>
		int NoOutputRelayAvailable { get; }

		/// <summary>Code of the FailedToChangeOutputRelayState error.</summary>
		int FailedToChangeOutputRelayState { get; }

		/// <summary>Code of the NextivaSiteMustBeLogged error.</summary>
		int NextivaSiteMustBeLogged { get; }

		/// <summary>Code of the AlreadyLogged error.</summary>
		int AlreadyLogged { get; }

		/// <summary>Code of the BookmarkTitleCouldNotBeNull error.</summary>
		int BookmarkTitleCouldNotBeNull { get; }

		/// <summary>Code of the BookmarkTitleIsTooLong error.</summary>
		int BookmarkTitleIsTooLong { get; }

		/// <summary>Code of the BookmarkAnnotationIsTooLong error.</summary>
		int BookmarkAnnotationIsTooLong { get; }

		/// <summary>Code of the FailedToAddBookmark error.</summary>
		int FailedToAddBookmark { get; }

		/// <summary>Code of the FailedToUpdateMultipleOutputRelays error.</summary>
		int FailedToUpdateMultipleOutputRelays { get; }

		/// <summary>Code of the IntelliStreamUnknownError error.</summary>
		int IntelliStreamUnknownError { get; }

		/// <summary>Code of the IntelliStreamCannotUseMonitor error.</summary>
		int IntelliStreamCannotUseMonitor { get; }

		/// <summary>Code of the IntelliStreamRecordedClipsNotAvailableForPlayback error.</summary>
		int IntelliStreamRecordedClipsNotAvailableForPlayback { get; }

		/// <summary>Code of the IntelliStreamInitialPositionOutOfRange error.</summary>
		int IntelliStreamInitialPositionOutOfRange { get; }

		/// <summary>Code of the IntelliStreamStartGreaterThanEnd error.</summary>
		int IntelliStreamStartGreaterThanEnd { get; }

		/// <summary>Code of the IntelliStreamNextivaServerCannotBeReachedOrRebooted error.</summary>
		int IntelliStreamNextivaServerCannotBeReachedOrRebooted { get; }

		/// <summary>Code of the NextivaSystemCannotBeReached error.</summary>
		int NextivaSystemCannotBeReached { get; }

		/// <summary>Code of the StartDateGreaterThanEndDate error.</summary>
		int StartDateGreaterThanEndDate { get; }

		/// <summary>Code of the UnusedPTZController error.</summary>
		int UnusedPTZController { get; }

		/// <summary>Code of the ErrorSavingFile error.</summary>
		int ErrorSavingFile { get; }

		/// <summary>Code of the IntelliStreamCameraNotConfigured error.</summary>
		int IntelliStreamCameraNotConfigured { get; }

		/// <summary>Code of the IntelliStreamMonitorNotConfigured error.</summary>
		int IntelliStreamMonitorNotConfigured { get; }

		/// <summary>Code of the IntelliStreamConfigMismatch error.</summary>
		int IntelliStreamConfigMismatch { get; }

		/// <summary>Code of the IntelliStreamMaximumPlaybackIntervalExceeded error.</summary>
		int IntelliStreamMaximumPlaybackIntervalExceeded { get; }

		/// <summary>Code of the AlarmAlreadyAcknowledged error.</summary>
		int AlarmAlreadyAcknowledged { get; }

		/// <summary>Code of the CameraNotPTZ error.</summary>
		int CameraNotPTZ { get; }

		/// <summary>Code of the NoCameraRights error.</summary>
		int NoCameraRights { get; }

		/// <summary>Code of the NoClipsFound error.</summary>
		int NoClipsFound { get; }

		/// <summary>Code of the UnknownConnectionError error.</summary>
		int UnknownConnectionError { get; }

		/// <summary>Code of the ServerConnectionFailedForVideoQuery error.</summary>
		int ServerConnectionFailedForVideoQuery { get; }

		/// <summary>Code of the ValidationPropertyMaximumLength error.</summary>
		int ValidationPropertyMaximumLength { get; }

		/// <summary>Code of the ValidationPropertyMinimumLength error.</summary>
		int ValidationPropertyMinimumLength { get; }

		/// <summary>Code of the ValidationPropertyMaximumValue error.</summary>
		int ValidationPropertyMaximumValue { get; }

		/// <summary>Code of the PtzCommandNotSupported error.</summary>
		int PtzCommandNotSupported { get; }

		/// <summary>Code of the InvalidPatternForPtzController error.</summary>
		int InvalidPatternForPtzController { get; }

		/// <summary>Code of the InvalidPresetForPtzController error.</summary>
		int InvalidPresetForPtzController { get; }

		/// <summary>Code of the InvalidPtzSpeed error.</summary>
		int InvalidPtzSpeed { get; }

		/// <summary>Code of the ValidationAlreadyExists error.</summary>
		int ValidationAlreadyExists { get; }

		/// <summary>Code of the ValidationPropertyMinimumValue error.</summary>
		int ValidationPropertyMinimumValue { get; }

		/// <summary>Code of the CameraNotAssignedToRecordingProfile error.</summary>
		int CameraNotAssignedToRecordingProfile { get; }

		/// <summary>Code of the RecordingProfileMustSupportSystemEvents error.</summary>
		int RecordingProfileMustSupportSystemEvents { get; }

		/// <summary>Code of the StartManualRecordingRequestRejected error.</summary>
		int StartManualRecordingRequestRejected { get; }

		/// <summary>Code of the StopManualRecordingRequestRejected error.</summary>
		int StopManualRecordingRequestRejected { get; }

		/// <summary>Code of the AsynchronousCallMissingTaskId error.</summary>
		int AsynchronousCallMissingTaskId { get; }

		/// <summary>Code of the NotImplementedOnSynchronousObject error.</summary>
		int NotImplementedOnSynchronousObject { get; }

		/// <summary>Code of the SiteMismatch error.</summary>
		int SiteMismatch { get; }

		/// <summary>Code of the ImageNotFound error.</summary>
		int ImageNotFound { get; }

		/// <summary>Code of the CodecInstallFilesAreNotInRequiredPath error.</summary>
		int CodecInstallFilesAreNotInRequiredPath { get; }

		/// <summary>Code of the IncompatibleClientSDKVersion error.</summary>
		int IncompatibleClientSDKVersion { get; }

		/// <summary>Code of the BookmarkPostTimeCannotBeInFuture error.</summary>
		int BookmarkPostTimeCannotBeInFuture { get; }

		/// <summary>Code of the AccessDenied error.</summary>
		int AccessDenied { get; }

		/// <summary>Code of the FailedToArchiveBookmark error.</summary>
		int FailedToArchiveBookmark { get; }

		/// <summary>Code of the ExportJobCreationFailed error.</summary>
		int ExportJobCreationFailed { get; }

		/// <summary>Code of the ExportJobCannotBeDeleted error.</summary>
		int ExportJobCannotBeDeleted { get; }

		/// <summary>Code of the ExportJobNotFound error.</summary>
		int ExportJobNotFound { get; }

		/// <summary>Code of the ExportOperationFailed error.</summary>
		int ExportOperationFailed { get; }

		/// <summary>Code of the ExportJobAccessDenied error.</summary>
		int ExportJobAccessDenied { get; }

		/// <summary>Code of the EndDateGreaterThenNow error.</summary>
		int EndDateGreaterThenNow { get; }

		/// <summary>Code of the FileDownloadDeniedBeforeCreation error.</summary>
		int FileDownloadDeniedBeforeCreation { get; }

		/// <summary>Code of the ExportJobStatusUnavailable error.</summary>
		int ExportJobStatusUnavailable { get; }

		/// <summary>Code of the DirectoryCreationError error.</summary>
		int DirectoryCreationError { get; }

		/// <summary>Code of the CopyingCodecFilesLocallyFailed error.</summary>
		int CopyingCodecFilesLocallyFailed { get; }

		/// <summary>Code of the StringCannotBeEmpty error.</summary>
		int StringCannotBeEmpty { get; }

		/// <summary>Code of the InvalidPTZPanPosition error.</summary>
		int InvalidPTZPanPosition { get; }

		/// <summary>Code of the InvalidPTZTiltPosition error.</summary>
		int InvalidPTZTiltPosition { get; }

		/// <summary>Code of the InvalidPTZZoomPosition error.</summary>
		int InvalidPTZZoomPosition { get; }

		/// <summary>Code of the InvalidExternalGroupName error.</summary>
		int InvalidExternalGroupName { get; }

		/// <summary>Code of the PTZAccessDeniedLock error.</summary>
		int PTZAccessDeniedLock { get; }

		/// <summary>Code of the PTZAccessDeniedPriority error.</summary>
		int PTZAccessDeniedPriority { get; }

		/// <summary>Code of the PTZAccessDenied error.</summary>
		int PTZAccessDenied { get; }

		/// <summary>Code of the ClientApplicationMessageWithoutVersionInformation error.</summary>
		int ClientApplicationMessageWithoutVersionInformation { get; }

		/// <summary>Code of the TooManyRemoteUsers error.</summary>
		int TooManyRemoteUsers { get; }

		/// <summary>Code of the CameraNameAlreadyExists error.</summary>
		int CameraNameAlreadyExists { get; }

		/// <summary>Code of the CannotLoadStreamForCamInTour error.</summary>
		int CannotLoadStreamForCamInTour { get; }

		/// <summary>Code of the OnlyFullBandwidthSupportedForNonRemoteComputer error.</summary>
		int OnlyFullBandwidthSupportedForNonRemoteComputer { get; }

		/// <summary>Code of the MaximumAllowedPortNumberReached error.</summary>
		int MaximumAllowedPortNumberReached { get; }

		/// <summary>Code of the CannotModifyDefaultCameraGroups error.</summary>
		int CannotModifyDefaultCameraGroups { get; }

		/// <summary>Code of the TaskDoesNotExist error.</summary>
		int TaskDoesNotExist { get; }

		/// <summary>Code of the CannotModifyBookmarkCreatedByOtherUserException error.</summary>
		int CannotModifyBookmarkCreatedByOtherUserException { get; }

		/// <summary>Code of the FailedToModifyBookmarkException error.</summary>
		int FailedToModifyBookmarkException { get; }

		/// <summary>Code of the ExportDownloadError error.</summary>
		int ExportDownloadError { get; }

		/// <summary>Code of the StreamDisconnected_MediaGatewayLostConnectionWithCameraException error.</summary>
		int StreamDisconnected_MediaGatewayLostConnectionWithCameraException { get; }

		/// <summary>Code of the FailedToArchiveMedia error.</summary>
		int FailedToArchiveMedia { get; }

		/// <summary>Code of the CannotModifyReadOnlyObjectException error.</summary>
		int CannotModifyReadOnlyObjectException { get; }

		/// <summary>Code of the CannotViewPrivateObjectException error.</summary>
		int CannotViewPrivateObjectException { get; }

		/// <summary>Code of the AuthenticationFailedException error.</summary>
		int AuthenticationFailedException { get; }

		/// <summary>Code of the ValueOutOfRangeException error.</summary>
		int ValueOutOfRangeException { get; }

		/// <summary>Code of the ExecutionProxyAlreadyInUseException error.</summary>
		int ExecutionProxyAlreadyInUseException { get; }

		/// <summary>Code of the OperationDeniedException error.</summary>
		int OperationDeniedException { get; }

		/// <summary>Code of the RecursivelyNestedInvestigationsNotSupported error.</summary>
		int RecursivelyNestedInvestigationsNotSupported { get; }

		/// <summary>Code of the InvalidInvestigationAttachmentStructure error.</summary>
		int InvalidInvestigationAttachmentStructure { get; }

		/// <summary>Code of the SaveModifiedChildInvestigationsFirst error.</summary>
		int SaveModifiedChildInvestigationsFirst { get; }

		/// <summary>Code of the ExecutionSkippedException error.</summary>
		int ExecutionSkippedException { get; }

		/// <summary>Code of the ObjectDoesNotExist error.</summary>
		int ObjectDoesNotExist { get; }

		/// <summary>Code of the CannotReferenceDirtyObject error.</summary>
		int CannotReferenceDirtyObject { get; }

		/// <summary>Code of the CannotDeleteBookmarkCreatedByOtherUserException error.</summary>
		int CannotDeleteBookmarkCreatedByOtherUserException { get; }

		/// <summary>Code of the FailedToDeleteBookmarkException error.</summary>
		int FailedToDeleteBookmarkException { get; }

		/// <summary>Code of the ScreenLayoutException error.</summary>
		int ScreenLayoutException { get; }

		/// <summary>Code of the InvestigationNameAlreadyExists error.</summary>
		int InvestigationNameAlreadyExists { get; }

		/// <summary>Code of the MissingMandatoryAdvancedParameters error.</summary>
		int MissingMandatoryAdvancedParameters { get; }

		/// <summary>Code of the InvalidAdvancedParameterType error.</summary>
		int InvalidAdvancedParameterType { get; }

		/// <summary>Code of the MaximumFileSizeReached error.</summary>
		int MaximumFileSizeReached { get; }

		/// <summary>Code of the InvalidCustomEventName error.</summary>
		int InvalidCustomEventName { get; }

		/// <summary>Code of the OnlyOpenAlertsCanBeClosed error.</summary>
		int OnlyOpenAlertsCanBeClosed { get; }

		/// <summary>Code of the VirtualMatrixMonitorIsNotInLayout error.</summary>
		int VirtualMatrixMonitorIsNotInLayout { get; }

		/// <summary>Code of the PTZPresetCannotBeDeleted error.</summary>
		int PTZPresetCannotBeDeleted { get; }

		/// <summary>Code of the PTZPatternCannotBeDeleted error.</summary>
		int PTZPatternCannotBeDeleted { get; }

		/// <summary>Code of the ExportJobDiskFullError error.</summary>
		int ExportJobDiskFullError { get; }

		/// <summary>Code of the PlaybackserverCannotBeReached error.</summary>
		int PlaybackserverCannotBeReached { get; }

		/// <summary>Code of the CannotCreateBookmarkForNonRecordingCamera error.</summary>
		int CannotCreateBookmarkForNonRecordingCamera { get; }

		/// <summary>Code of the VirtualMatrixUnreachableMonitor error.</summary>
		int VirtualMatrixUnreachableMonitor { get; }

		/// <summary>Code of the DateTimeIsNotInUniversalTime error.</summary>
		int DateTimeIsNotInUniversalTime { get; }

		/// <summary>Code of the SiteAlreadyExists error.</summary>
		int SiteAlreadyExists { get; }

		/// <summary>Code of the GeneralMediaLoadError error.</summary>
		int GeneralMediaLoadError { get; }

		/// <summary>Code of the ExportJobCatalogFileInvalid error.</summary>
		int ExportJobCatalogFileInvalid { get; }
	}
}
