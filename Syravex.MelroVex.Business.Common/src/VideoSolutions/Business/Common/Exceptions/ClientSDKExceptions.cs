using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Common.Exceptions
{
    /// <summary>
    /// A general error occurred. Its HResult is <see cref="ClientSDKErrors.GeneralError"/>.
    /// </summary>
    [Serializable]
    public class GeneralErrorException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public GeneralErrorException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public GeneralErrorException(Exception innerException)
            : base(ClientSDKErrors.GeneralError, "A general error occurred.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected GeneralErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// <paramref name="innerException"/> itself when it is already a client SDK error,
        /// otherwise a general error caused by it.
        /// </summary>
        public static ClientSDKException Wrap(Exception innerException)
        {
            return innerException as ClientSDKException ?? new GeneralErrorException(innerException);
        }
    }

    /// <summary>
    /// The object &quot;{0}&quot; does not exist. Its HResult is <see cref="ClientSDKErrors.ObjectDoesNotExist"/>.
    /// </summary>
    [Serializable]
    public class ObjectDoesNotExistException : ClientSDKException
    {
        /// <summary>The error about the named object, caused by <paramref name="innerException"/> (may be null).</summary>
        public ObjectDoesNotExistException(Exception innerException, string objectName)
            : base(ClientSDKErrors.ObjectDoesNotExist, string.Format("The object \"{0}\" does not exist.", objectName), innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected ObjectDoesNotExistException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The default camera groups cannot be modified. Its HResult is <see cref="ClientSDKErrors.CannotModifyDefaultCameraGroups"/>.
    /// </summary>
    [Serializable]
    public class CannotModifyDefaultCameraGroupsException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public CannotModifyDefaultCameraGroupsException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public CannotModifyDefaultCameraGroupsException(Exception innerException)
            : base(ClientSDKErrors.CannotModifyDefaultCameraGroups, "The default camera groups cannot be modified.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected CannotModifyDefaultCameraGroupsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The bookmark could not be added. Its HResult is <see cref="ClientSDKErrors.FailedToAddBookmark"/>.
    /// </summary>
    [Serializable]
    public class FailedToAddBookmarkException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public FailedToAddBookmarkException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public FailedToAddBookmarkException(Exception innerException)
            : base(ClientSDKErrors.FailedToAddBookmark, "The bookmark could not be added.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected FailedToAddBookmarkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The bookmark could not be archived. Its HResult is <see cref="ClientSDKErrors.FailedToArchiveBookmark"/>.
    /// </summary>
    [Serializable]
    public class FailedToArchiveBookmarkException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public FailedToArchiveBookmarkException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public FailedToArchiveBookmarkException(Exception innerException)
            : base(ClientSDKErrors.FailedToArchiveBookmark, "The bookmark could not be archived.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected FailedToArchiveBookmarkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The bookmark could not be modified. Its HResult is <see cref="ClientSDKErrors.FailedToModifyBookmarkException"/>.
    /// </summary>
    [Serializable]
    public class FailedToModifyBookmarkException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public FailedToModifyBookmarkException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public FailedToModifyBookmarkException(Exception innerException)
            : base(ClientSDKErrors.FailedToModifyBookmarkException, "The bookmark could not be modified.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected FailedToModifyBookmarkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The bookmark could not be deleted. Its HResult is <see cref="ClientSDKErrors.FailedToDeleteBookmarkException"/>.
    /// </summary>
    [Serializable]
    public class FailedToDeleteBookmarkException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public FailedToDeleteBookmarkException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public FailedToDeleteBookmarkException(Exception innerException)
            : base(ClientSDKErrors.FailedToDeleteBookmarkException, "The bookmark could not be deleted.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected FailedToDeleteBookmarkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// A bookmark created by another user cannot be modified. Its HResult is <see cref="ClientSDKErrors.CannotModifyBookmarkCreatedByOtherUserException"/>.
    /// </summary>
    [Serializable]
    public class CannotModifyBookmarkCreatedByOtherUserException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public CannotModifyBookmarkCreatedByOtherUserException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public CannotModifyBookmarkCreatedByOtherUserException(Exception innerException)
            : base(ClientSDKErrors.CannotModifyBookmarkCreatedByOtherUserException, "A bookmark created by another user cannot be modified.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected CannotModifyBookmarkCreatedByOtherUserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// A bookmark created by another user cannot be deleted. Its HResult is <see cref="ClientSDKErrors.CannotDeleteBookmarkCreatedByOtherUserException"/>.
    /// </summary>
    [Serializable]
    public class CannotDeleteBookmarkCreatedByOtherUserException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public CannotDeleteBookmarkCreatedByOtherUserException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public CannotDeleteBookmarkCreatedByOtherUserException(Exception innerException)
            : base(ClientSDKErrors.CannotDeleteBookmarkCreatedByOtherUserException, "A bookmark created by another user cannot be deleted.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected CannotDeleteBookmarkCreatedByOtherUserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// A bookmark cannot be created for a camera that is not recording. Its HResult is <see cref="ClientSDKErrors.CannotCreateBookmarkForNonRecordingCamera"/>.
    /// </summary>
    [Serializable]
    public class CannotCreateBookmarkForNonRecordingCameraException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public CannotCreateBookmarkForNonRecordingCameraException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public CannotCreateBookmarkForNonRecordingCameraException(Exception innerException)
            : base(ClientSDKErrors.CannotCreateBookmarkForNonRecordingCamera, "A bookmark cannot be created for a camera that is not recording.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected CannotCreateBookmarkForNonRecordingCameraException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The playback controller is not in use. Its HResult is <see cref="ClientSDKErrors.UnusedPlaybackController"/>.
    /// </summary>
    [Serializable]
    public class UnusedPlaybackControllerException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public UnusedPlaybackControllerException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public UnusedPlaybackControllerException(Exception innerException)
            : base(ClientSDKErrors.UnusedPlaybackController, "The playback controller is not in use.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected UnusedPlaybackControllerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The server cannot be reached or was restarted. Its HResult is <see cref="ClientSDKErrors.IntelliStreamNextivaServerCannotBeReachedOrRebooted"/>.
    /// </summary>
    [Serializable]
    public class IntelliStreamNextivaServerCannotBeReachedOrRebootedException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public IntelliStreamNextivaServerCannotBeReachedOrRebootedException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public IntelliStreamNextivaServerCannotBeReachedOrRebootedException(Exception innerException)
            : base(ClientSDKErrors.IntelliStreamNextivaServerCannotBeReachedOrRebooted, "The server cannot be reached or was restarted.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected IntelliStreamNextivaServerCannotBeReachedOrRebootedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The camera is not configured for IntelliStream. Its HResult is <see cref="ClientSDKErrors.IntelliStreamCameraNotConfigured"/>.
    /// </summary>
    [Serializable]
    public class IntelliStreamCameraNotConfiguredException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public IntelliStreamCameraNotConfiguredException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public IntelliStreamCameraNotConfiguredException(Exception innerException)
            : base(ClientSDKErrors.IntelliStreamCameraNotConfigured, "The camera is not configured for IntelliStream.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected IntelliStreamCameraNotConfiguredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The site must be logged in. Its HResult is <see cref="ClientSDKErrors.NextivaSiteMustBeLogged"/>.
    /// </summary>
    [Serializable]
    public class NextivaSiteMustBeLoggedException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public NextivaSiteMustBeLoggedException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public NextivaSiteMustBeLoggedException(Exception innerException)
            : base(ClientSDKErrors.NextivaSiteMustBeLogged, "The site must be logged in.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected NextivaSiteMustBeLoggedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Access denied. Its HResult is <see cref="ClientSDKErrors.AccessDenied"/>.
    /// </summary>
    [Serializable]
    public class AccessDeniedException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public AccessDeniedException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public AccessDeniedException(Exception innerException)
            : base(ClientSDKErrors.AccessDenied, "Access denied.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected AccessDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// An investigation with this name already exists. Its HResult is <see cref="ClientSDKErrors.InvestigationNameAlreadyExists"/>.
    /// </summary>
    [Serializable]
    public class InvestigationNameAlreadyExistsException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public InvestigationNameAlreadyExistsException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public InvestigationNameAlreadyExistsException(Exception innerException)
            : base(ClientSDKErrors.InvestigationNameAlreadyExists, "An investigation with this name already exists.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected InvestigationNameAlreadyExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The streaming server cannot be reached. Its HResult is <see cref="ClientSDKErrors.NextivaServiceCannotBeReached"/>.
    /// </summary>
    [Serializable]
    public class StreamerCommunicationError_ServerNotReachableException : ClientSDKException
    {
        /// <summary>The error, with no cause.</summary>
        public StreamerCommunicationError_ServerNotReachableException()
            : this(null)
        {
        }

        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public StreamerCommunicationError_ServerNotReachableException(Exception innerException)
            : base(ClientSDKErrors.NextivaServiceCannotBeReached, "The streaming server cannot be reached.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected StreamerCommunicationError_ServerNotReachableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
