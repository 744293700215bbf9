using System;

using Syravex.VideoSolutions.Business.Services.Common;

using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.ControlCenter.Core {

    /// <summary>
    /// The numeric values are explicit and may be stored or exchanged, so existing numbers should
    /// not be changed.
    /// </summary>
    public enum DeviceStatus {
        UNDEFINED = 0,
        ACTIVE = 1,
        INACTIVE = 2,
    }

    /// <summary>
    /// Every member has an explicit number. New members must use unused numbers so that existing
    /// values keep their meaning.
    /// </summary>
    public enum DeviceType {
        UNDEFINED = 0,
        CAMERA = 1,
        MONITOR = 2,
        UNIT = 3,
        EQUIPMENT = 4,

        VIDEOINPUT = 5,
        VIDEOOUTPUT = 6,
        VIDEOENCODER = 7,
        VIDEODECODER = 8,

        InputDryContact = 9,
        OutputRelay = 10,

        SERIALPORT = 11,
        ETHERNET = 12,

        AUDIODECODER = 13,
        AUDIOENCODER = 14,

        VIDEOSENSOR = 15,

        ESM = 16,
        RECORDER = 17,

        OSD = 18,

        LOCATION = 19,

        /// <summary>A channel of a video decoder.</summary>
        VideoDecoderChannel = 20,
        /// <summary>The root of the recorders (or ESM) tree.</summary>
        RecorderRoot = 21,
        /// <summary>An endpoint (a display output) of a decoder.</summary>
        ENDPOINT = 22,
        /// <summary>A screen of an endpoint.</summary>
        SCREEN = 23,
        /// <summary>A video source of a screen.</summary>
        SOURCE = 24,

        /// <summary>The name the trees use for <see cref="CAMERA"/>.</summary>
        Camera = CAMERA,
        /// <summary>The name the trees use for <see cref="MONITOR"/>.</summary>
        Monitor = MONITOR,
        /// <summary>The name the trees use for <see cref="EQUIPMENT"/>.</summary>
        Equipment = EQUIPMENT,
        /// <summary>The name the trees use for <see cref="ESM"/>.</summary>
        Esm = ESM,
        /// <summary>The name the trees use for <see cref="RECORDER"/>.</summary>
        Recorder = RECORDER,
        /// <summary>The name the trees use for <see cref="LOCATION"/>.</summary>
        NodeLocation = LOCATION,
        /// <summary>The name the trees use for <see cref="VIDEOOUTPUT"/>.</summary>
        VideoOutput = VIDEOOUTPUT,
        /// <summary>The name the trees use for <see cref="VIDEODECODER"/>.</summary>
        VideoDecoder = VIDEODECODER,
        /// <summary>The name the trees use for <see cref="VIDEOINPUT"/>.</summary>
        VideoChannel = VIDEOINPUT,
    }

    public enum TreeNodeType {
        UNDEFINED = 0,
        RECORDER_GROUP = 1,
        VIDEO_RECORDING_QUALITY_PROFILES = 2,
        ESM = 3,
        INTELLIFLOW = 4,
        INTELLIRULES = 5,
        SITUATIONS = 6,
        RESPONSES = 7,
        RULES = 8,
        COVERAGES = 9,
        CAMERA_ASSIGNMENT = 10,
        RECORDER_FAILOVER = 11,
        ESM_ASSIGNMENT = 12,
        MEDIA_RECORDERS = 13,
        ESM_SERVERS = 14,
        ESM_VIDEO_DISKS = 15,
        ARCHIVE_VIDEO_DISKS = 16,
        GENERAL = 17,
        RECORDER_LOCATION = 18,
    }

    public delegate void DeviceTreeChangeEventHandler();

    /// <summary>
    /// Lookups used to resolve stored ids and Guids. RecipientGroupFilter treats a null result as
    /// an entry to drop.
    /// </summary>
    public interface IAlarmDataProvider
    {
        GroupSecurityEntity FindSecurityGroup(int id);
        UserSecurityEntity FindUser(int id);
        WorkstationEntity FindWorkstation(int id);
        VMAlarmMonitorGroup FindAlarmMonitorGroup(int id);
        NextivaAlarmResponse FindAlarmScenario(int id);
        NextivaSite FindSite(Guid guid);
    }

    /// <summary>
    /// Common surface for entities shown in the security hierarchy. The Is flags let a caller test
    /// the entity kind without casting.
    /// </summary>
    public interface IHierarchicalEntity {
        string Id { get; }
        string Name { get; }
        bool Persisted { get; }
        bool IsEditable { get; }
        bool IsDeletable { get; }
        bool IsRenamable { get; }
        bool CanRenameTo(string newName);

        #region add'l
        bool CanAddMember { get; }
        bool CanAddTo(IHierarchicalEntity containerEntity);
        bool CanRemoveMember { get; }
        bool CanRemoveFrom(IHierarchicalEntity containerEntity);

        bool IsUser { get; }
        bool IsGlobalUser { get; }
        bool IsSecurityGroup { get; }
        bool IsGlobalSecurityGroup { get; }
        bool IsSpecialGroup { get; }
        bool IsKeyboard { get; }
        bool IsRecipientGroup { get; }
        bool IsWorkstation { get; }

        bool IsAllUsersGroup { get; }
        bool IsAllKeyboardsGroup { get; }
        bool IsAdministratorsGroup { get; }
        bool IsUserAdministrator { get; }
        bool IsMssAdministratorsGroup { get; }
        bool IsMssUserAdministrator { get; }
        #endregion
    }

    public enum IntelliviewType {
        UNDEFINED = 0,
        OVREADY = 1
    }

    /// <summary>
    /// Values are implicit and follow CompressionMode at 0. Inserting or reordering members shifts
    /// every value after that point.
    /// </summary>
    public enum VideoSettingTypes
    {
        CompressionMode = 0,
        CompressionQuantizerMin,
        CompressionQuantizerMax,
        CompressionQuality,
        Resolution,
        FrameRate,
        KeyFrameInterval,
        BitRateControlMode,
        Brightness,
        Contrast,
        Hue,
        Saturation,
        CaptureMode,
        LiveSameAs,
        BitRate,
        Coverage,
        VideoProfile,
        All,
        CameraProfile,
        InputSettings
    }

    /// <summary>
    /// Builds the tree of security components, with each tree node wrapping one component.
    /// </summary>
    public interface ISecurityComponentsGenerator
    {
        Node<ISecurityComponent> GetComponents();
    }

    public interface ISecurityComponent
    {
        string Id { get; }
        string Name { get; }
        object Component { get; }
    }
}
