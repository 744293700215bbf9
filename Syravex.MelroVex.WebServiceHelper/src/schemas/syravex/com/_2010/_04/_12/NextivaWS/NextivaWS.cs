namespace schemas.syravex.com._2010._04._12.NextivaWS {
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="AccessRight", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum AccessRight : int {
        
        [EnumMemberAttribute()]
        Alarm = 1,
        
        [EnumMemberAttribute()]
        Bookmark = 2,
        
        [EnumMemberAttribute()]
        ExportVideo = 3,
        
        [EnumMemberAttribute()]
        LiveVideo = 4,
        
        [EnumMemberAttribute()]
        PtzMenu = 5,
        
        [EnumMemberAttribute()]
        PtzControl = 6,
        
        [EnumMemberAttribute()]
        PtzLock = 7,
        
        [EnumMemberAttribute()]
        RecordedVideo = 8,
        
        [EnumMemberAttribute()]
        StillImage = 9,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="AccessType", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum AccessType : int {
        
        [EnumMemberAttribute()]
        Deny = 0,
        
        [EnumMemberAttribute()]
        Allow = 1,
        
        [EnumMemberAttribute()]
        Modify = 2,
        
        [EnumMemberAttribute()]
        Delete = 3,
        
        [EnumMemberAttribute()]
        Create = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="AuditSearchProperties", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum AuditSearchProperties : int {
        
        [EnumMemberAttribute()]
        Timestamp = 0,
        
        [EnumMemberAttribute()]
        Description = 1,
        
        [EnumMemberAttribute()]
        ApplicationName = 2,
        
        [EnumMemberAttribute()]
        Username = 3,
        
        [EnumMemberAttribute()]
        ComputerName = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CameraRecorderCapturePortStatus", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum CameraRecorderCapturePortStatus : int {
        
        [EnumMemberAttribute()]
        RecordingOff = 0,
        
        [EnumMemberAttribute()]
        Recording = 1,
        
        [EnumMemberAttribute()]
        Receiving = 2,
        
        [EnumMemberAttribute()]
        Limited = 3,
        
        [EnumMemberAttribute()]
        Buffering = 4,
        
        [EnumMemberAttribute()]
        Stalled = 5,
        
        [EnumMemberAttribute()]
        Offline = 6,
        
        [EnumMemberAttribute()]
        Unknown = 7,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CameraStatusVideoSignalStates", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum CameraStatusVideoSignalStates : int {
        
        [EnumMemberAttribute()]
        Unknown = -1,
        
        [EnumMemberAttribute()]
        NoVideoSignal = 0,
        
        [EnumMemberAttribute()]
        ColorVideoSignal = 1,
        
        [EnumMemberAttribute()]
        BlackAndWhiteVideoSignal = 2,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DeviceTypes", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum DeviceTypes : int {
        
        [EnumMemberAttribute()]
        Camera = 0,
        
        [EnumMemberAttribute()]
        DryContact = 1,
        
        [EnumMemberAttribute()]
        OutputRelay = 2,
        
        [EnumMemberAttribute()]
        DigitalPreset = 3,
        
        [EnumMemberAttribute()]
        Monitor = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    [DataContractAttribute(Name="EventTypes", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum EventTypes : int {
        
        [EnumMemberAttribute()]
        CameraConnectionStateChanged = 1,
        
        [EnumMemberAttribute()]
        CameraTamperingDetected = 2,
        
        [EnumMemberAttribute()]
        CustomEventTriggered = 4,
        
        [EnumMemberAttribute()]
        DryContactConnectionStateChanged = 8,
        
        [EnumMemberAttribute()]
        DryContactStateChanged = 16,
        
        [EnumMemberAttribute()]
        MonitorConnectionStateChanged = 32,
        
        [EnumMemberAttribute()]
        MotionStateChanged = 64,
        
        [EnumMemberAttribute()]
        OutputRelayConnectionStateChanged = 128,
        
        [EnumMemberAttribute()]
        VideoSignalStateChanged = 256,
        
        [EnumMemberAttribute()]
        AlarmTriggered = 512,
        
        [EnumMemberAttribute()]
        AudioAnalyticRuleViolation = 1024,
        
        [EnumMemberAttribute()]
        DigitalPresetConnectionStateChanged = 2048,
        
        [EnumMemberAttribute()]
        AlarmAcknowledged = 4096,
        
        [EnumMemberAttribute()]
        All = 8191,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ExportStatus", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum ExportStatus : int {
        
        [EnumMemberAttribute()]
        StoppedFailed = -5,
        
        [EnumMemberAttribute()]
        StoppedCanceled = -4,
        
        [EnumMemberAttribute()]
        StoppedInvalidFiles = -3,
        
        [EnumMemberAttribute()]
        StoppedMultipleFileResolutions = -2,
        
        [EnumMemberAttribute()]
        DoesNotExist = -1,
        
        [EnumMemberAttribute()]
        NotStarted = 0,
        
        [EnumMemberAttribute()]
        InProgress = 1,
        
        [EnumMemberAttribute()]
        StoppedSuccess = 100,
        
        [EnumMemberAttribute()]
        DiskFull = 202,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="HealthCheckAlertSearchProperties", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum HealthCheckAlertSearchProperties : int {
        
        [EnumMemberAttribute()]
        ResourceID = 0,
        
        [EnumMemberAttribute()]
        Description = 1,
        
        [EnumMemberAttribute()]
        SourceID = 2,
        
        [EnumMemberAttribute()]
        Severity = 3,
        
        [EnumMemberAttribute()]
        FirstOccurrenceDate = 4,
        
        [EnumMemberAttribute()]
        LastOccurrenceDate = 5,
        
        [EnumMemberAttribute()]
        IsAcknowledged = 6,
        
        [EnumMemberAttribute()]
        AlertState = 7,
        
        [EnumMemberAttribute()]
        EventID = 8,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="HealthCheckHistoryReasons", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum HealthCheckHistoryReasons : int {
        
        [EnumMemberAttribute()]
        Unknown = 0,
        
        [EnumMemberAttribute()]
        Added = 1,
        
        [EnumMemberAttribute()]
        Acknowledged = 2,
        
        [EnumMemberAttribute()]
        Unacknowleded = 3,
        
        [EnumMemberAttribute()]
        Cleared = 4,
        
        [EnumMemberAttribute()]
        ManuallyCleared = 5,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="HealthCheckSeverities", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum HealthCheckSeverities : int {
        
        [EnumMemberAttribute()]
        Unknown = 0,
        
        [EnumMemberAttribute()]
        Critical = 1,
        
        [EnumMemberAttribute()]
        High = 2,
        
        [EnumMemberAttribute()]
        Medium = 3,
        
        [EnumMemberAttribute()]
        Low = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="MediaStreamQuality", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum MediaStreamQuality : int {
        
        [EnumMemberAttribute()]
        Low = 0,
        
        [EnumMemberAttribute()]
        Full = 1,
        
        [EnumMemberAttribute()]
        Best = 2,
        
        [EnumMemberAttribute()]
        LowEnhanced = 3,
        
        [EnumMemberAttribute()]
        Reduced = 4,
        
        [EnumMemberAttribute()]
        Lowest = 5,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="NextivaWSFaultType", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum NextivaWSFaultType : int {
        
        [EnumMemberAttribute()]
        ApplicationAccessDenied = 0,
        
        [EnumMemberAttribute()]
        AccessDenied = 1,
        
        [EnumMemberAttribute()]
        AuthenticationFailed = 2,
        
        [EnumMemberAttribute()]
        BookmarkPostTimeCannotBeInFuture = 3,
        
        [EnumMemberAttribute()]
        CameraNotPTZ = 4,
        
        [EnumMemberAttribute()]
        CannotDeleteBookmarkCreatedByOtherUser = 5,
        
        [EnumMemberAttribute()]
        MediaLoad_CallerDoesNotHaveAUserSession = 6,
        
        [EnumMemberAttribute()]
        MediaLoad_MaximumSiteBandwidthReached = 7,
        
        [EnumMemberAttribute()]
        MediaLoad_MaximumUserBandwidthReached = 8,
        
        [EnumMemberAttribute()]
        MediaLoad_MaximumPassthroughSessionsReached = 9,
        
        [EnumMemberAttribute()]
        MediaLoad_MaximumTranscodedSessionsReached = 10,
        
        [EnumMemberAttribute()]
        MediaLoad_AudioNotAvailable = 11,
        
        [EnumMemberAttribute()]
        MediaLoad_MediaGatewayServiceNotPresent = 12,
        
        [EnumMemberAttribute()]
        MediaLoad_NoMediaGatewayAvailable = 13,
        
        [EnumMemberAttribute()]
        MediaLoad_VideoLanCapacityThresholdReached = 14,
        
        [EnumMemberAttribute()]
        MediaLoad_VideoNotAvailable = 15,
        
        [EnumMemberAttribute()]
        MediaLoad_Error = 16,
        
        [EnumMemberAttribute()]
        FailedToAddBookmark = 17,
        
        [EnumMemberAttribute()]
        FailedToArchiveBookmark = 18,
        
        [EnumMemberAttribute()]
        FailedToDeleteBookmark = 19,
        
        [EnumMemberAttribute()]
        GeneralError = 20,
        
        [EnumMemberAttribute()]
        ImageNotFound = 21,
        
        [EnumMemberAttribute()]
        InvalidArgument = 22,
        
        [EnumMemberAttribute()]
        InvalidPTZPanPosition = 23,
        
        [EnumMemberAttribute()]
        InvalidPTZSpeed = 24,
        
        [EnumMemberAttribute()]
        InvalidPTZTiltPosition = 25,
        
        [EnumMemberAttribute()]
        InvalidPTZZoomPosition = 26,
        
        [EnumMemberAttribute()]
        NextivaServiceCannotBeReached = 27,
        
        [EnumMemberAttribute()]
        NoCameraRights = 28,
        
        [EnumMemberAttribute()]
        NoClipsFound = 29,
        
        [EnumMemberAttribute()]
        PTZAccessDenied = 30,
        
        [EnumMemberAttribute()]
        PTZIsLocked = 31,
        
        [EnumMemberAttribute()]
        PTZPriorityTooLow = 32,
        
        [EnumMemberAttribute()]
        PTZCommandFailure = 33,
        
        [EnumMemberAttribute()]
        PTZCommandTimeout = 34,
        
        [EnumMemberAttribute()]
        PTZCommandNotSupported = 35,
        
        [EnumMemberAttribute()]
        ServerConnectionFailedForVideoQuery = 36,
        
        [EnumMemberAttribute()]
        SiteMismatch = 37,
        
        [EnumMemberAttribute()]
        TooManyRemoteUsers = 38,
        
        [EnumMemberAttribute()]
        TrustNotEstablished = 39,
        
        [EnumMemberAttribute()]
        UndefinedConnectionMode = 40,
        
        [EnumMemberAttribute()]
        UnknownConnectionError = 41,
        
        [EnumMemberAttribute()]
        ValidationAlreadyExists = 42,
        
        [EnumMemberAttribute()]
        ValidationPropertyMaximumValue = 43,
        
        [EnumMemberAttribute()]
        ValidationPropertyMinimumValue = 44,
        
        [EnumMemberAttribute()]
        WebSessionIsInvalidOrNotFound = 45,
        
        [EnumMemberAttribute()]
        FailedToDeleteWorkspace = 46,
        
        [EnumMemberAttribute()]
        FailedToSaveWorkspace = 47,
        
        [EnumMemberAttribute()]
        FailedToGetWorkspaceBasicInfo = 48,
        
        [EnumMemberAttribute()]
        FailedToGetWorkspaceInfo = 49,
        
        [EnumMemberAttribute()]
        FailedToDeleteGuardtour = 50,
        
        [EnumMemberAttribute()]
        FailedToSaveGuardtour = 51,
        
        [EnumMemberAttribute()]
        FailedToGetGuardtourBasicInfo = 52,
        
        [EnumMemberAttribute()]
        FailedToGetGuardtourInfo = 53,
        
        [EnumMemberAttribute()]
        InvalidCustomEventName = 54,
        
        [EnumMemberAttribute()]
        MissingMandatoryAdvancedParameters = 55,
        
        [EnumMemberAttribute()]
        PTZPresetCannotBeDeleted = 56,
        
        [EnumMemberAttribute()]
        PTZPatternCannotBeDeleted = 57,
        
        [EnumMemberAttribute()]
        PlaybackServerCannotBeReached = 58,
        
        [EnumMemberAttribute()]
        ExportJobDiskFullError = 59,
        
        [EnumMemberAttribute()]
        CannotCreateBookmarkForNonRecordingCamera = 60,
        
        [EnumMemberAttribute()]
        CannotRetainVideoForNonRecordingCamera = 61,
        
        [EnumMemberAttribute()]
        FailedToRetainVideo = 62,
        
        [EnumMemberAttribute()]
        IntelliStreamUnkownError = 63,
        
        [EnumMemberAttribute()]
        IntelliStreamCannotUseMonitor = 64,
        
        [EnumMemberAttribute()]
        CallbackSubscriberAlreadyExists = 65,
        
        [EnumMemberAttribute()]
        OnlyOneCallbackSubscriberAllowed = 66,
        
        [EnumMemberAttribute()]
        InvalidSubscriberName = 67,
        
        [EnumMemberAttribute()]
        LicenseRequired = 68,
    }
}
