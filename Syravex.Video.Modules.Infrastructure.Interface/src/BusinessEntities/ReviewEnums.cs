/*
 * Declares the enums shared by review entities: login, record, recording, connection, CD burn,
 * export, image format, permissions, playback, PTZ capabilities and modes, site, sorting, task,
 * time zone and USB states. Many enums give one value several names. In C# such aliases are equal,
 * so a switch can list only one of them, and ToString returns just one of the names for that
 * value. This matters wherever code converts by member name. The enums marked [Flags] are bit sets
 * and are combined with |.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System;

    /// <summary>
    /// HorizontalAndVerticalFlip is 3, which equals HorizontalFlip | VerticalFlip numerically,
    /// although the enum is not marked [Flags].
    /// </summary>
    public enum ImageFlipState
    {
        NoFlip,
        HorizontalFlip,
        VerticalFlip,
        HorizontalAndVerticalFlip,
    }

    /// <summary>
    /// InvalidSite is 0, so a LoginError that has never been assigned reads as InvalidSite.
    /// </summary>
    public enum LoginError
    {
        InvalidSite,
        InvalidUserNamePassword,
        TimeOut,
        GeneralError,
        SiteCannotBeReached,
        AccessDenied,
        TooManyRemoteUsers,
        IncompatibleServerVersion,
        PasswordChangeRequired,
        SiteAlreadyExists,
        MaxSiteConnectionsReached,
        IncompatibleVersion,
    }

    /// <summary>
    /// Anonymous is 0 and so is the default status.
    /// </summary>
    public enum LoginStatus
    {
        Anonymous,
        LoggedIn,
        Cancelled,
        LoggedOut,
    }

    /// <summary>
    /// Each state is one bit from 0x01 to 0x10, and no member is 0. A default RecordState therefore
    /// matches no named state, and combinations such as Added | Modified (0x14) are possible.
    /// </summary>
    [Flags]
    public enum RecordState
    {
        Detached = 0x01,
        Unchanged = 0x02,
        Added = 0x04,
        Deleted = 0x08,
        Modified = 0x10,
        // The investigation entities' names: a new object before it is added, and one whose
        // changes are accepted.
        Pending = Detached,
        Accepted = Unchanged,
    }

    public enum RecordingStatus
    {
        Recording,
        NotRecording,
    }

    public enum ReviewBandwithModes
    {
        Limited,
        Unlimited,
    }

    /// <summary>
    /// Plain sequential values from Busy (0) to NotEnoughFreeSpace (11), not flags.
    /// </summary>
    public enum ReviewCDBurnState
    {
        Busy,
        IncorrectCD,
        CDFound,
        AddProgressing,
        BlockProgressing,
        TrackProgressing,
        BurnCompleted,
        BurnCanceled,
        CancelFailed,
        BurnCompleting,
        Exception,
        NotEnoughFreeSpace,
    }

    /// <summary>
    /// Unknown is 0, so a mode that has never been set reads as Unknown.
    /// </summary>
    public enum ReviewConnectionModes
    {
        Unknown,
        Local,
        Remote,
    }

    /// <summary>
    /// Values run from Starting 0 to GenerateHtml 6, so a range test such as state &gt;= Finished
    /// also catches Canceled, Failed, FinishedAllItems and GenerateHtml.
    /// </summary>
    public enum ReviewExportState
    {
        Starting,
        Processing,
        Finished,
        Canceled,
        Failed,
        FinishedAllItems,
        GenerateHtml,
    }

    public enum ReviewExportTaskState
    {
        /// <summary>
        /// There are five base stages, 0 to 4. Every later name aliases one of them except
        /// Processing_Export_Package.
        /// </summary>
        Querying,
        Merging,
        ReadyToTransfer,
        Transfering,
        DeletingGeneratedFile,
        /// <summary>
        /// Search, RequestingData and TaskInitializing are 0; Merge and Rendering are 1; Transfer,
        /// Processing_Export_Files and TaskIsExecuting are 3.
        /// </summary>
        Search = Querying,
        RequestingData = Querying,
        TaskInitializing = Querying,
        Merge = Merging,
        Rendering = Merging,
        Transfer = Transfering,
        Processing_Export_Files = Transfering,
        TaskIsExecuting = Transfering,
        /// <summary>
        /// DeletingGeneratedFile + 1 is 5, a value no base stage has. Burn and ExportCompleted
        /// alias it, so ExportCompleted == Burn.
        /// </summary>
        Processing_Export_Package = DeletingGeneratedFile + 1,
        Burn = Processing_Export_Package,
        ExportCompleted = Processing_Export_Package,
    }

    /// <summary>
    /// Four JPEG quality levels (0 to 3), then Png24 (4).
    /// </summary>
    public enum ReviewImageFormat
    {
        JpegLow,
        JpegMedium,
        JpegHigh,
        JpegMaximum,
        Png24,
    }

    /// <summary>
    /// None is 0 and each right is a single bit, so rights combine with | and are tested with
    /// &amp;. For example, Allow | View is 0x41. HasFlag(None) is true for any value.
    /// </summary>
    [Flags]
    public enum ReviewPermissions
    {
        None = 0,
        Allow = 0x01,
        Modify = 0x02,
        Delete = 0x04,
        Create = 0x08,
        Execute = 0x10,
        Select = 0x20,
        View = 0x40,
        GrantByLocation = 0x80,
        /// <summary>
        /// Run, Read and Add are the same bits as Execute, View and Create, not new rights.
        /// </summary>
        Run = Execute,
        Read = View,
        Add = Create,
    }

    /// <summary>
    /// Stopped, Play and Pause have the values of the SDK's EPlaybackState (a state is cast from
    /// it); None is a player with nothing opened.
    /// </summary>
    public enum ReviewPlaybackStates
    {
        /// <summary>
        /// At -1, None stays apart from the cast values that start at Stopped (0).
        /// </summary>
        None = -1,
        Stopped,
        Play,
        Pause,
        /// <summary>
        /// Buffering is 3, the value after Pause (2).
        /// </summary>
        Buffering,
    }

    /// <summary>
    /// FIXED through AUXOFF take bits 0x04 to 0x20, after GetNbOfSupportedAuxiliaries, so they
    /// never overlap the first two bits.
    /// </summary>
    [Flags]
    public enum ReviewPtzAuxiliaryCapabilities
    {
        None = 0,
        Auxiliaries = 0x01,
        GetNbOfSupportedAuxiliaries = 0x02,
        // The SDK's auxiliary capability names (PtzAuxService converts by member name).
        FIXED = 0x04,
        VARIABLE = 0x08,
        AUXON = 0x10,
        AUXOFF = 0x20,
    }

    /// <summary>
    /// Bit set. For example, PanWithSpeed | ZoomWithSpeed is 0x21.
    /// </summary>
    [Flags]
    public enum ReviewPtzCommandsCapabilities
    {
        None = 0,
        PanWithSpeed = 0x01,
        PanWithoutSpeed = 0x02,
        AutoPan = 0x04,
        TiltWithSpeed = 0x08,
        TiltWithoutSpeed = 0x10,
        ZoomWithSpeed = 0x20,
        ZoomWithoutSpeed = 0x40,
        FocusWithSpeed = 0x80,
        FocusWithoutSpeed = 0x100,
        SetFocusMode = 0x200,
        IrisWithSpeed = 0x400,
        IrisWithoutSpeed = 0x800,
        SetIrisMode = 0x1000,
        // The SDK's command capability names (PtzCommandsService converts by member name).
        NONE = 0,
        /// <summary>
        /// The upper-case bits start at 0x2000, one above SetIrisMode (0x1000). Both naming sets
        /// therefore share 18 distinct bits without collision, and NONE is only a second name for
        /// 0.
        /// </summary>
        FOCUSNEAR = 0x2000,
        FOCUSFAR = 0x4000,
        AUTOFOCUS = 0x8000,
        IRISOPEN = 0x10000,
        IRISCLOSE = 0x20000,
    }

    [Flags]
    public enum ReviewPtzExtendedCommandsCapabilities
    {
        None = 0,
        FlipCamera180Degrees = 0x01,
        SetCameraToHomePosition = 0x02,
        GetCameraPosition = 0x04,
        SetCameraPosition = 0x08,
        RebootPtzCamera = 0x10,
        /// <summary>
        /// The SDK-named GetCurrent takes 0x40, the next bit after Passthrough.
        /// </summary>
        Passthrough = 0x20,
        // The SDK's extended command capability name (converted by member name).
        GetCurrent = 0x40,
    }

    [Flags]
    public enum ReviewPtzMenuCapabilities
    {
        None = 0,
        Show = 0x01,
        Hide = 0x02,
        MoveLeft = 0x04,
        MoveRight = 0x08,
        MoveUp = 0x10,
        MoveDown = 0x20,
        Enter = 0x40,
        Previous = 0x80,
        Next = 0x100,
        // The SDK's menu capability names (PtzMenuService converts by member name).
        NONE = 0,
        /// <summary>
        /// 0x200 is the bit after Next (0x100), so it stays apart from the navigation bits.
        /// </summary>
        MENUASYNCREVIEW = 0x200,
    }

    /// <summary>
    /// Not a bit set: Off 0, ON 1, Auto 2 and SMART 3 are separate values.
    /// </summary>
    public enum ReviewPtzModes
    {
        Off,
        ON,
        Auto,
        // The SDK's smart mode (PtzCommandsService converts by member name).
        SMART,
    }

    [Flags]
    public enum ReviewPtzPatternsCapabilities
    {
        None = 0,
        Patterns = 0x01,
        GetNbOfSupportedPatterns = 0x02,
        // The SDK's pattern capability names (PtzPatternsService converts by member name).
        NONE = 0,
        /// <summary>
        /// RUN and RECORD take 0x04 and 0x08, after the two lower bits.
        /// </summary>
        RUN = 0x04,
        RECORD = 0x08,
    }

    [Flags]
    public enum ReviewPtzPresetsCapabilities
    {
        None = 0,
        Presets = 0x01,
        GetNbOfSupportedPresets = 0x02,
        // The SDK's preset capability names (PtzPresetsService converts by member name).
        NONE = 0,
        /// <summary>
        /// GOTOHOME is 0x04, the bit after GetNbOfSupportedPresets.
        /// </summary>
        GOTOHOME = 0x04,
    }

    /// <summary>
    /// NotInitialized is 0, the default for a new value.
    /// </summary>
    public enum ReviewSiteStatus
    {
        NotInitialized,
        Initialized,
        LoggedIn,
    }

    /// <summary>
    /// Unknown is 0, so a reason that has never been set reads as Unknown.
    /// </summary>
    public enum ReviewSiteStatusReason
    {
        Unknown,
        Expired,
        ClosedByAdministrator,
        ClosedByHigherPrioritySession,
        NormalLogout,
        NormalLogin,
        NormalInitialization,
        AutoLogOff,
        NoPermissions,
    }

    public enum ReviewSortingDirections
    {
        Ascendant,
        Descendant,
        /// <summary>
        /// Ascending aliases Ascendant (0), so Descendant is the only non-zero value and a default
        /// direction is ascending.
        /// </summary>
        Ascending = Ascendant,
    }

    public enum ReviewTaskStatus
    {
        Idle,
        Working,
        Completed,
        Cancelled,
        Failed,
        PartiallyCompleted,
        FailedRetry,
        /// <summary>
        /// Idle is 0 through FailedRetry 6, so Canceling is 7.
        /// </summary>
        Canceling = FailedRetry + 1,
    }

    public enum ReviewTimeZoneMode
    {
        NA,
        Workstation,
        Site,
        Camera = Site,
        Device = Site,
        Master = Site,
        /// <summary>
        /// An implicit value after an alias counts on from the alias, so UTC is Master + 1 = 3 and
        /// ServerLocalTime ends up as 6.
        /// </summary>
        UTC,
        Local,
        DestinationLocalTime,
        ServerLocalTime,
        // The investigation module's names for the same modes.
        LocalTimeOfCamera = Camera,
        /// <summary>
        /// Site (2) carries many names, so ToString on that value may return any one of them.
        /// </summary>
        ConfiguredSites = Site,
        Dynamic = Site,
        CrossZone = Site,
        ClientSite = Workstation,
        SystemDefault = Workstation,
        /// <summary>
        /// Server aliases ServerLocalTime (6); ClientSite and SystemDefault equal Workstation (1).
        /// </summary>
        Server = ServerLocalTime,
    }

    /// <summary>
    /// NotConnected is 0, while None is the last value (4), so None is not the default.
    /// </summary>
    public enum ReviewUsbDeviceConnectionModes
    {
        NotConnected,
        Connected,
        ConnectedToAnotherConsumer,
        Disconnected,
        None,
    }
}
