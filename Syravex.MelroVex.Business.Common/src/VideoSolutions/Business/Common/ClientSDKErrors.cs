/*
 * Defines the SDK's integer error codes and exposes each one twice: as a public static readonly
 * field on a sealed class, and as a read-only IClientSDKErrors property that returns that field.
 * The class holds no instance state, so every instance, including one created through COM, yields
 * the same values. The codes are negative 32-bit integers laid out in runs of consecutive numbers
 * with gaps between the runs, and several are marked Obsolete but are still exposed. Nothing here
 * maps a code back to a name or a message; callers compare the integer directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
	/// <summary>
	/// Only the IClientSDKErrors interface is exposed to COM, because ClassInterfaceType.None
	/// generates no class interface. The fixed Guid keeps the COM class identity stable, so
	/// changing it breaks clients already registered against it.
	/// </summary>
	[ComVisible(true)]
	[Guid("009E83F3-AC5E-4825-A39B-5C70D93F9FE4")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class ClientSDKErrors : IClientSDKErrors
	{
		#region IClientSDKErrors Members

		/// <summary>
		/// Each explicit interface member forwards to the public static field of the same name. COM
		/// clients read codes through an instance, and .NET callers read the static fields. The two
		/// must stay paired one to one, so adding a code means adding both the field and this
		/// member.
		/// </summary>
		int IClientSDKErrors.InvalidPlaybackRate => InvalidPlaybackRate;

		/// <summary>
		/// Because these members are explicit implementations, they are not found by simple name
		/// lookup inside the class. The right-hand name therefore binds to the static field, not
		/// back to this property, so there is no recursion. The same fact means a caller holding a
		/// ClientSDKErrors variable must cast to IClientSDKErrors to reach these members.
		/// </summary>
		int IClientSDKErrors.GeneralError => GeneralError;

		int IClientSDKErrors.UnusedPlaybackController => UnusedPlaybackController;

		int IClientSDKErrors.MustInitializeNextivaSite => MustInitializeNextivaSite;

		int IClientSDKErrors.UnknownAuthenticationMode => UnknownAuthenticationMode;

		int IClientSDKErrors.AuthenticationProviderCouldNotCollect => AuthenticationProviderCouldNotCollect;

		int IClientSDKErrors.NextivaServiceCannotBeReached => NextivaServiceCannotBeReached;

		int IClientSDKErrors.CannotLoadServiceHandler => CannotLoadServiceHandler;

		int IClientSDKErrors.InvalidArgument => InvalidArgument;

		/// <summary>
		/// Each forwarder is an expression-bodied getter that reads its field on every call with no
		/// caching. The fields are readonly and set once during type initialization, so repeated
		/// calls return the same number.
		/// </summary>
		int IClientSDKErrors.FailedToGetServiceProperties => FailedToGetServiceProperties;

		int IClientSDKErrors.NoOutputRelayAvailable => NoOutputRelayAvailable;

		int IClientSDKErrors.FailedToChangeOutputRelayState => FailedToChangeOutputRelayState;

		int IClientSDKErrors.NextivaSiteMustBeLogged => NextivaSiteMustBeLogged;

		int IClientSDKErrors.AlreadyLogged => AlreadyLogged;

		int IClientSDKErrors.BookmarkTitleCouldNotBeNull => BookmarkTitleCouldNotBeNull;

		int IClientSDKErrors.BookmarkTitleIsTooLong => BookmarkTitleIsTooLong;

		int IClientSDKErrors.BookmarkAnnotationIsTooLong => BookmarkAnnotationIsTooLong;

		int IClientSDKErrors.FailedToAddBookmark => FailedToAddBookmark;

		/// <summary>
		/// An explicit implementation compiles only if IClientSDKErrors declares a member with this
		/// exact name and type. Adding a code therefore also needs a matching interface
		/// declaration. Every interface member also needs an implementation here, or the class
		/// fails to compile.
		/// </summary>
		int IClientSDKErrors.FailedToUpdateMultipleOutputRelays => FailedToUpdateMultipleOutputRelays;

		int IClientSDKErrors.IntelliStreamUnknownError => IntelliStreamUnknownError;

		int IClientSDKErrors.IntelliStreamCannotUseMonitor => IntelliStreamCannotUseMonitor;

		int IClientSDKErrors.IntelliStreamRecordedClipsNotAvailableForPlayback => IntelliStreamRecordedClipsNotAvailableForPlayback;

		int IClientSDKErrors.IntelliStreamInitialPositionOutOfRange => IntelliStreamInitialPositionOutOfRange;

		int IClientSDKErrors.IntelliStreamStartGreaterThanEnd => IntelliStreamStartGreaterThanEnd;

		int IClientSDKErrors.IntelliStreamNextivaServerCannotBeReachedOrRebooted => IntelliStreamNextivaServerCannotBeReachedOrRebooted;

		int IClientSDKErrors.NextivaSystemCannotBeReached => NextivaSystemCannotBeReached;

		int IClientSDKErrors.StartDateGreaterThanEndDate => StartDateGreaterThanEndDate;

		int IClientSDKErrors.UnusedPTZController => UnusedPTZController;

		int IClientSDKErrors.ErrorSavingFile => ErrorSavingFile;

		int IClientSDKErrors.IntelliStreamCameraNotConfigured => IntelliStreamCameraNotConfigured;

		int IClientSDKErrors.IntelliStreamMonitorNotConfigured => IntelliStreamMonitorNotConfigured;

		int IClientSDKErrors.IntelliStreamConfigMismatch => IntelliStreamConfigMismatch;

		int IClientSDKErrors.IntelliStreamMaximumPlaybackIntervalExceeded => IntelliStreamMaximumPlaybackIntervalExceeded;

		int IClientSDKErrors.AlarmAlreadyAcknowledged => AlarmAlreadyAcknowledged;

		int IClientSDKErrors.CameraNotPTZ => CameraNotPTZ;

		int IClientSDKErrors.NoCameraRights => NoCameraRights;

		int IClientSDKErrors.NoClipsFound => NoClipsFound;

		int IClientSDKErrors.UnknownConnectionError => UnknownConnectionError;

		int IClientSDKErrors.ServerConnectionFailedForVideoQuery => ServerConnectionFailedForVideoQuery;

		int IClientSDKErrors.ValidationPropertyMaximumLength => ValidationPropertyMaximumLength;

		int IClientSDKErrors.ValidationPropertyMinimumLength => ValidationPropertyMinimumLength;

		int IClientSDKErrors.ValidationPropertyMaximumValue => ValidationPropertyMaximumValue;

		int IClientSDKErrors.PtzCommandNotSupported => PtzCommandNotSupported;

		int IClientSDKErrors.InvalidPatternForPtzController => InvalidPatternForPtzController;

		int IClientSDKErrors.InvalidPresetForPtzController => InvalidPresetForPtzController;

		int IClientSDKErrors.InvalidPtzSpeed => InvalidPtzSpeed;

		int IClientSDKErrors.ValidationAlreadyExists => ValidationAlreadyExists;

		int IClientSDKErrors.ValidationPropertyMinimumValue => ValidationPropertyMinimumValue;

		int IClientSDKErrors.CameraNotAssignedToRecordingProfile => CameraNotAssignedToRecordingProfile;

		int IClientSDKErrors.RecordingProfileMustSupportSystemEvents => RecordingProfileMustSupportSystemEvents;

		int IClientSDKErrors.StartManualRecordingRequestRejected => StartManualRecordingRequestRejected;

		int IClientSDKErrors.StopManualRecordingRequestRejected => StopManualRecordingRequestRejected;

		int IClientSDKErrors.AsynchronousCallMissingTaskId => AsynchronousCallMissingTaskId;

		int IClientSDKErrors.NotImplementedOnSynchronousObject => NotImplementedOnSynchronousObject;

		int IClientSDKErrors.SiteMismatch => SiteMismatch;

		int IClientSDKErrors.ImageNotFound => ImageNotFound;

		int IClientSDKErrors.CodecInstallFilesAreNotInRequiredPath => CodecInstallFilesAreNotInRequiredPath;

		int IClientSDKErrors.IncompatibleClientSDKVersion => IncompatibleClientSDKVersion;

		/// <summary>
		/// The forwarders are grouped by the same names as the fields, not by numeric value. A
		/// maintainer looking for a code's number should read the field, not the position of the
		/// forwarder.
		/// </summary>
		int IClientSDKErrors.BookmarkPostTimeCannotBeInFuture => BookmarkPostTimeCannotBeInFuture;

		int IClientSDKErrors.AccessDenied => AccessDenied;

		int IClientSDKErrors.FailedToArchiveBookmark => FailedToArchiveBookmark;

		int IClientSDKErrors.ExportJobCreationFailed => ExportJobCreationFailed;

		int IClientSDKErrors.ExportJobCannotBeDeleted => ExportJobCannotBeDeleted;

		int IClientSDKErrors.ExportJobNotFound => ExportJobNotFound;

		int IClientSDKErrors.ExportOperationFailed => ExportOperationFailed;

		int IClientSDKErrors.ExportJobAccessDenied => ExportJobAccessDenied;

		int IClientSDKErrors.EndDateGreaterThenNow => EndDateGreaterThenNow;

		int IClientSDKErrors.FileDownloadDeniedBeforeCreation => FileDownloadDeniedBeforeCreation;

		int IClientSDKErrors.ExportJobStatusUnavailable => ExportJobStatusUnavailable;

		int IClientSDKErrors.DirectoryCreationError => DirectoryCreationError;

		int IClientSDKErrors.CopyingCodecFilesLocallyFailed => CopyingCodecFilesLocallyFailed;

		int IClientSDKErrors.StringCannotBeEmpty => StringCannotBeEmpty;

		int IClientSDKErrors.InvalidPTZPanPosition => InvalidPTZPanPosition;

		int IClientSDKErrors.InvalidPTZTiltPosition => InvalidPTZTiltPosition;

		int IClientSDKErrors.InvalidPTZZoomPosition => InvalidPTZZoomPosition;

		int IClientSDKErrors.InvalidExternalGroupName => InvalidExternalGroupName;

		int IClientSDKErrors.PTZAccessDeniedLock => PTZAccessDeniedLock;

		int IClientSDKErrors.PTZAccessDeniedPriority => PTZAccessDeniedPriority;

		int IClientSDKErrors.PTZAccessDenied => PTZAccessDenied;

		/// <summary>
		/// A COM client sees each of these as a property get on the interface. It cannot read the
		/// static fields directly, so a code left without a forwarder would be invisible to COM
		/// callers.
		/// </summary>
		int IClientSDKErrors.ClientApplicationMessageWithoutVersionInformation => ClientApplicationMessageWithoutVersionInformation;

		int IClientSDKErrors.TooManyRemoteUsers => TooManyRemoteUsers;

		int IClientSDKErrors.CameraNameAlreadyExists => CameraNameAlreadyExists;

		int IClientSDKErrors.CannotLoadStreamForCamInTour => CannotLoadStreamForCamInTour;

		int IClientSDKErrors.OnlyFullBandwidthSupportedForNonRemoteComputer => OnlyFullBandwidthSupportedForNonRemoteComputer;

		int IClientSDKErrors.MaximumAllowedPortNumberReached => MaximumAllowedPortNumberReached;

		int IClientSDKErrors.CannotModifyDefaultCameraGroups => CannotModifyDefaultCameraGroups;

		int IClientSDKErrors.TaskDoesNotExist => TaskDoesNotExist;

		int IClientSDKErrors.CannotModifyBookmarkCreatedByOtherUserException => CannotModifyBookmarkCreatedByOtherUserException;

		int IClientSDKErrors.FailedToModifyBookmarkException => FailedToModifyBookmarkException;

		int IClientSDKErrors.ExportDownloadError => ExportDownloadError;

		int IClientSDKErrors.StreamDisconnected_MediaGatewayLostConnectionWithCameraException => StreamDisconnected_MediaGatewayLostConnectionWithCameraException;

		int IClientSDKErrors.FailedToArchiveMedia => FailedToArchiveMedia;

		int IClientSDKErrors.CannotModifyReadOnlyObjectException => CannotModifyReadOnlyObjectException;

		int IClientSDKErrors.CannotViewPrivateObjectException => CannotViewPrivateObjectException;

		int IClientSDKErrors.AuthenticationFailedException => AuthenticationFailedException;

		int IClientSDKErrors.ValueOutOfRangeException => ValueOutOfRangeException;

		int IClientSDKErrors.ExecutionProxyAlreadyInUseException => ExecutionProxyAlreadyInUseException;

		/// <summary>
		/// The forwarders for the -2081946492 to -2081946456 run start around here, and from this
		/// point the file order stops matching the numeric order.
		/// </summary>
		int IClientSDKErrors.OperationDeniedException => OperationDeniedException;

	    /// <summary>
	    /// These forwarders only pass through values; their order here does not need to follow the
	    /// numeric order of the fields below.
	    /// </summary>
	    int IClientSDKErrors.RecursivelyNestedInvestigationsNotSupported => RecursivelyNestedInvestigationsNotSupported;

	    int IClientSDKErrors.InvalidInvestigationAttachmentStructure => InvalidInvestigationAttachmentStructure;

	    int IClientSDKErrors.SaveModifiedChildInvestigationsFirst => SaveModifiedChildInvestigationsFirst;

	    int IClientSDKErrors.ExecutionSkippedException => ExecutionSkippedException;

		/// <summary>
		/// ObjectDoesNotExist forwards -2081946478, which falls inside the late run alongside its
		/// neighbours in this block.
		/// </summary>
		int IClientSDKErrors.ObjectDoesNotExist => ObjectDoesNotExist;

		int IClientSDKErrors.CannotReferenceDirtyObject => CannotReferenceDirtyObject;

		int IClientSDKErrors.CannotDeleteBookmarkCreatedByOtherUserException => CannotDeleteBookmarkCreatedByOtherUserException;

		int IClientSDKErrors.FailedToDeleteBookmarkException => FailedToDeleteBookmarkException;

		int IClientSDKErrors.ScreenLayoutException => ScreenLayoutException;

		int IClientSDKErrors.InvestigationNameAlreadyExists => InvestigationNameAlreadyExists;

		int IClientSDKErrors.MissingMandatoryAdvancedParameters => MissingMandatoryAdvancedParameters;

		int IClientSDKErrors.InvalidAdvancedParameterType => InvalidAdvancedParameterType;

		int IClientSDKErrors.MaximumFileSizeReached => MaximumFileSizeReached;

		int IClientSDKErrors.InvalidCustomEventName => InvalidCustomEventName;

		/// <summary>
		/// Each getter here returns an int, which COM receives as a 32-bit signed value with the
		/// same bit pattern as the field.
		/// </summary>
		int IClientSDKErrors.OnlyOpenAlertsCanBeClosed => OnlyOpenAlertsCanBeClosed;

		int IClientSDKErrors.VirtualMatrixMonitorIsNotInLayout => VirtualMatrixMonitorIsNotInLayout;

		int IClientSDKErrors.PTZPresetCannotBeDeleted => PTZPresetCannotBeDeleted;

		int IClientSDKErrors.PTZPatternCannotBeDeleted => PTZPatternCannotBeDeleted;

		int IClientSDKErrors.ExportJobDiskFullError => ExportJobDiskFullError;

		int IClientSDKErrors.PlaybackserverCannotBeReached => PlaybackserverCannotBeReached;

		int IClientSDKErrors.CannotCreateBookmarkForNonRecordingCamera => CannotCreateBookmarkForNonRecordingCamera;

        int IClientSDKErrors.VirtualMatrixUnreachableMonitor => VirtualMatrixUnreachableMonitor;

        int IClientSDKErrors.DateTimeIsNotInUniversalTime => DateTimeIsNotInUniversalTime;

        int IClientSDKErrors.SiteAlreadyExists => SiteAlreadyExists;

        int IClientSDKErrors.GeneralMediaLoadError => GeneralMediaLoadError;

		/// <summary>
		/// ExportJobCatalogFileInvalid is the last forwarder and maps to the numerically largest
		/// code, -2081946456.
		/// </summary>
		int IClientSDKErrors.ExportJobCatalogFileInvalid => ExportJobCatalogFileInvalid;
		#endregion

		/// <summary>
		/// The codes are static readonly rather than const, so a caller compiled against this
		/// assembly reads the value at run time instead of embedding it. Changing a value therefore
		/// reaches existing callers without recompiling them, but it also silently changes what
		/// they compare against.
		/// </summary>
		public static readonly int InvalidPlaybackRate = -2081947087;
		/// <summary>
		/// Every code is negative, so its high bit is set. When one is returned as an HRESULT, COM
		/// treats it as a failure. For example, -2081947087 is 0x83E80231 as an unsigned 32-bit
		/// value.
		/// </summary>
		public static readonly int GeneralError = -2081947086;
		/// <summary>
		/// Because the fields are not constants, a C# switch cannot use them as case labels.
		/// Callers compare them with equality tests or through a lookup built at run time.
		/// UnusedPlaybackController is InvalidPlaybackRate plus 2, so its unsigned form is
		/// 0x83E80233.
		/// </summary>
		public static readonly int UnusedPlaybackController = -2081947085;
		public static readonly int MustInitializeNextivaSite = -2081947084;
		public static readonly int UnknownAuthenticationMode = -2081947083;
		public static readonly int AuthenticationProviderCouldNotCollect = -2081947082;
		public static readonly int NextivaServiceCannotBeReached = -2081947081;
		public static readonly int CannotLoadServiceHandler = -2081947080;
		/// <summary>
		/// The first run of codes covers -2081947087 through -2081947076 with no gaps. That is
		/// twelve consecutive values, from InvalidPlaybackRate to FailedToChangeOutputRelayState,
		/// each one higher than the field before it.
		/// </summary>
		public static readonly int InvalidArgument = -2081947079;
		/// <summary>
		/// Obsolete fields are kept rather than removed, so existing callers still compile and COM
		/// clients still get a value through the interface. Their numbers should not be reused for
		/// new codes.
		/// </summary>
		[Obsolete("This error is no longer in use.")]
		public static readonly int FailedToGetServiceProperties = -2081947078;
		/// <summary>
		/// An obsolete field keeps its number inside the first run. Removing it would leave a hole
		/// that a later code might fill, and the same number would then mean two different things
		/// to older and newer callers.
		/// </summary>
		[Obsolete("This error is no longer in use.")]
		public static readonly int NoOutputRelayAvailable = -2081947077;
		/// <summary>
		/// This code ends the first run at -2081947076. The next assigned value is -2081947048, so
		/// the 27 numbers from -2081947075 through -2081947049 belong to no field shown here.
		/// </summary>
		public static readonly int FailedToChangeOutputRelayState = -2081947076;
		/// <summary>
		/// The numbering has gaps, and the codes are not assigned in strict ascending order further
		/// down. Check a new value against every existing field before adding it, rather than
		/// taking the next number in sequence.
		/// </summary>
		public static readonly int NextivaSiteMustBeLogged = -2081947048;
		/// <summary>
		/// The second run is -2081947048 through -2081947042. It holds seven consecutive codes
		/// ending with FailedToUpdateMultipleOutputRelays, and it includes the three obsolete
		/// bookmark codes.
		/// </summary>
		public static readonly int AlreadyLogged = -2081947047;
		/// <summary>
		/// Obsolete with only a message and no error flag means a .NET caller that reads this field
		/// gets a compiler warning, not an error. Existing code that compares against it still
		/// builds.
		/// </summary>
		[Obsolete("This error has been replaced by the generic equivalent:  and .")]
		public static readonly int BookmarkTitleCouldNotBeNull = -2081947046;
		[Obsolete("This error has been replaced by the generic equivalent: .")]
		public static readonly int BookmarkTitleIsTooLong = -2081947045;
		[Obsolete("This error has been replaced by the generic equivalent: .")]
		public static readonly int BookmarkAnnotationIsTooLong = -2081947044;
		public static readonly int FailedToAddBookmark = -2081947043;
		public static readonly int FailedToUpdateMultipleOutputRelays = -2081947042;
		/// <summary>
		/// The codes sharing one name prefix are not contiguous. This group uses -2081947019,
		/// -2081947018, -2081947017, -2081947014, -2081947010 and -2081946999, so a range check
		/// over the prefix would also need to account for the skipped numbers.
		/// </summary>
		public static readonly int IntelliStreamUnknownError = -2081947019;
		public static readonly int IntelliStreamCannotUseMonitor = -2081947018;
		public static readonly int IntelliStreamRecordedClipsNotAvailableForPlayback = -2081947017;
		public static readonly int IntelliStreamInitialPositionOutOfRange = -2081947014;
		public static readonly int IntelliStreamStartGreaterThanEnd = -2081947010;
		public static readonly int IntelliStreamNextivaServerCannotBeReachedOrRebooted = -2081946999;
		public static readonly int NextivaSystemCannotBeReached = -2081946930;
		/// <summary>
		/// StartDateGreaterThanEndDate (-2081946906) is a separate value from
		/// IntelliStreamStartGreaterThanEnd (-2081947010). A test against one never matches the
		/// other.
		/// </summary>
		public static readonly int StartDateGreaterThanEndDate = -2081946906;
		public static readonly int UnusedPTZController = -2081946905;
		public static readonly int ErrorSavingFile = -2081946903;
		public static readonly int IntelliStreamCameraNotConfigured = -2081946902;
		public static readonly int IntelliStreamMonitorNotConfigured = -2081946901;
		public static readonly int IntelliStreamConfigMismatch = -2081946900;
		public static readonly int IntelliStreamMaximumPlaybackIntervalExceeded = -2081946899;
		public static readonly int AlarmAlreadyAcknowledged = -2081946898;
		public static readonly int CameraNotPTZ = -2081946897;
		public static readonly int NoCameraRights = -2081946895;
		public static readonly int NoClipsFound = -2081946894;
		public static readonly int UnknownConnectionError = -2081946893;
		public static readonly int ServerConnectionFailedForVideoQuery = -2081946892;
		/// <summary>
		/// The validation codes are split. The three here run from -2081946879 to -2081946877,
		/// while ValidationAlreadyExists (-2081946844) and ValidationPropertyMinimumValue
		/// (-2081946839) come after the PTZ codes. A single numeric range would miss them.
		/// </summary>
		public static readonly int ValidationPropertyMaximumLength = -2081946879;
		public static readonly int ValidationPropertyMinimumLength = -2081946878;
		public static readonly int ValidationPropertyMaximumValue = -2081946877;
		public static readonly int PtzCommandNotSupported = -2081946851;
		public static readonly int InvalidPatternForPtzController = -2081946849;
		public static readonly int InvalidPresetForPtzController = -2081946848;
		public static readonly int InvalidPtzSpeed = -2081946847;
		public static readonly int ValidationAlreadyExists = -2081946844;
		public static readonly int ValidationPropertyMinimumValue = -2081946839;
		public static readonly int CameraNotAssignedToRecordingProfile = -2081946838;
		public static readonly int RecordingProfileMustSupportSystemEvents = -2081946837;
		[Obsolete("This error is no longer in use.")]
		public static readonly int StartManualRecordingRequestRejected = -2081946836;
		[Obsolete("This error is no longer in use.")]
		public static readonly int StopManualRecordingRequestRejected = -2081946835;
		/// <summary>
		/// -2081946834 lies between StopManualRecordingRequestRejected and this field and is
		/// assigned to no field shown. The ordering alone does not show whether such a hole is free
		/// to use.
		/// </summary>
		public static readonly int AsynchronousCallMissingTaskId = -2081946833;
		public static readonly int NotImplementedOnSynchronousObject = -2081946832;
		public static readonly int SiteMismatch = -2081946829;
		public static readonly int ImageNotFound = -2081946807;
		public static readonly int CodecInstallFilesAreNotInRequiredPath = -2081946801;
		public static readonly int IncompatibleClientSDKVersion = -2081946798;
		public static readonly int BookmarkPostTimeCannotBeInFuture = -2081946786;
		public static readonly int AccessDenied = -2081946780;
		public static readonly int FailedToArchiveBookmark = -2081946778;
		/// <summary>
		/// The export codes from ExportJobCreationFailed to CopyingCodecFilesLocallyFailed form one
		/// consecutive run of ten values, -2081946777 through -2081946768. Later export codes sit
		/// far away, at -2081946491, -2081946463 and -2081946456.
		/// </summary>
		public static readonly int ExportJobCreationFailed = -2081946777;
		public static readonly int ExportJobCannotBeDeleted = -2081946776;
		public static readonly int ExportJobNotFound = -2081946775;
		public static readonly int ExportOperationFailed = -2081946774;
		public static readonly int ExportJobAccessDenied = -2081946773;
		public static readonly int EndDateGreaterThenNow = -2081946772;
		public static readonly int FileDownloadDeniedBeforeCreation = -2081946771;
		public static readonly int ExportJobStatusUnavailable = -2081946770;
		public static readonly int DirectoryCreationError = -2081946769;
		public static readonly int CopyingCodecFilesLocallyFailed = -2081946768;
		public static readonly int StringCannotBeEmpty = -2081946765;
		public static readonly int InvalidPTZPanPosition = -2081946763;
		public static readonly int InvalidPTZTiltPosition = -2081946762;
		public static readonly int InvalidPTZZoomPosition = -2081946761;
		public static readonly int InvalidExternalGroupName = -2081946745;
		public static readonly int PTZAccessDeniedLock = -2081946741;
		public static readonly int PTZAccessDeniedPriority = -2081946740;
		[Obsolete("This error is no longer in use.")]
		public static readonly int PTZAccessDenied = -2081946732;
		/// <summary>
		/// Only the plain PTZAccessDenied is obsolete. The more specific PTZAccessDeniedLock
		/// (-2081946741) and PTZAccessDeniedPriority (-2081946740) remain live and have their own
		/// values.
		/// </summary>
		public static readonly int ClientApplicationMessageWithoutVersionInformation = -2081946731;
		public static readonly int TooManyRemoteUsers = -2081946729;
		public static readonly int CameraNameAlreadyExists = -2081946721;
		/// <summary>
		/// This value lies outside the neighbouring run, so reading codes in file order does not
		/// give numeric order.
		/// </summary>
		public static readonly int CannotLoadStreamForCamInTour = -2081946480;
		/// <summary>
		/// After the out-of-sequence CannotLoadStreamForCamInTour, the file resumes the -27xx run
		/// at -2081946710, then goes on to -2081946702 and -2081946697.
		/// </summary>
		public static readonly int OnlyFullBandwidthSupportedForNonRemoteComputer = -2081946710;
		public static readonly int MaximumAllowedPortNumberReached = -2081946702;
		public static readonly int CannotModifyDefaultCameraGroups = -2081946697;
		/// <summary>
		/// TaskDoesNotExist jumps into the late run at -2081946492. The next two fields return to
		/// -2081946694 and -2081946693, so the two runs are interleaved in file order.
		/// </summary>
		public static readonly int TaskDoesNotExist = -2081946492;
		public static readonly int CannotModifyBookmarkCreatedByOtherUserException = -2081946694;
		public static readonly int FailedToModifyBookmarkException = -2081946693;
		/// <summary>
		/// ExportDownloadError (-2081946491) follows TaskDoesNotExist (-2081946492) numerically,
		/// even though a bookmark code sits between them in the file.
		/// </summary>
		public static readonly int ExportDownloadError = -2081946491;
		public static readonly int StreamDisconnected_MediaGatewayLostConnectionWithCameraException = -2081946490;
		/// <summary>
		/// The next three fields run downward, -2081946486, -2081946487 and -2081946488, which is
		/// the reverse of numeric order. Their values are still distinct.
		/// </summary>
		public static readonly int FailedToArchiveMedia = -2081946486;
		public static readonly int CannotModifyReadOnlyObjectException = -2081946487;
		public static readonly int CannotViewPrivateObjectException = -2081946488;
		public static readonly int AuthenticationFailedException = -2081946485;
		public static readonly int ValueOutOfRangeException = -2081946484;
		public static readonly int ExecutionProxyAlreadyInUseException = -2081946483;
		public static readonly int OperationDeniedException = -2081946482;
		/// <summary>
		/// The late run from -2081946492 to -2081946456 has every one of its 37 numbers assigned
		/// exactly once. CannotLoadStreamForCamInTour supplies -2081946480 and
		/// SaveModifiedChildInvestigationsFirst supplies -2081946489, which fill what would
		/// otherwise look like holes.
		/// </summary>
		public static readonly int RecursivelyNestedInvestigationsNotSupported = -2081946481;
		/// <summary>
		/// SaveModifiedChildInvestigationsFirst is placed after -2081946481 but holds -2081946489,
		/// which belongs between -2081946490 and -2081946488.
		/// </summary>
		public static readonly int SaveModifiedChildInvestigationsFirst = -2081946489;
		public static readonly int ExecutionSkippedException = -2081946479;
		public static readonly int ObjectDoesNotExist = -2081946478;
		public static readonly int CannotReferenceDirtyObject = -2081946477;
		/// <summary>
		/// InvalidInvestigationAttachmentStructure holds -2081946476, in the middle of this block.
		/// Its forwarder is listed next to the other investigation codes instead, so the two lists
		/// differ in order here as well.
		/// </summary>
		public static readonly int InvalidInvestigationAttachmentStructure = -2081946476;
		public static readonly int CannotDeleteBookmarkCreatedByOtherUserException = -2081946475;
		public static readonly int FailedToDeleteBookmarkException = -2081946474;
		public static readonly int ScreenLayoutException = -2081946473;
		public static readonly int InvestigationNameAlreadyExists = -2081946472;
		public static readonly int MissingMandatoryAdvancedParameters = -2081946471;
		public static readonly int InvalidAdvancedParameterType = -2081946470;
		public static readonly int MaximumFileSizeReached = -2081946469;
		public static readonly int InvalidCustomEventName = -2081946468;
		public static readonly int OnlyOpenAlertsCanBeClosed = -2081946467;
		public static readonly int VirtualMatrixMonitorIsNotInLayout = -2081946466;
		public static readonly int PTZPresetCannotBeDeleted = -2081946465;
		public static readonly int PTZPatternCannotBeDeleted = -2081946464;
		public static readonly int ExportJobDiskFullError = -2081946463;
		public static readonly int PlaybackserverCannotBeReached = -2081946462;
		public static readonly int CannotCreateBookmarkForNonRecordingCamera = -2081946461;
		public static readonly int VirtualMatrixUnreachableMonitor = -2081946460;
		public static readonly int DateTimeIsNotInUniversalTime = -2081946459;
		public static readonly int SiteAlreadyExists = -2081946458;
		public static readonly int GeneralMediaLoadError = -2081946457;
		/// <summary>
		/// This is the largest value, -2081946456, or 0x83E804A8 unsigned: 631 above
		/// InvalidPlaybackRate, so 0x231 plus 631 gives 0x4A8. Every code lies between these two
		/// ends, so all share the upper 16 bits 0x83E8 and differ only in the low 16 bits. No field
		/// uses -2081946455.
		/// </summary>
		public static readonly int ExportJobCatalogFileInvalid = -2081946456;
	}
}
