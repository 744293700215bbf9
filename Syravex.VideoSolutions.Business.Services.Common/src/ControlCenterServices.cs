using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>A site of the system: its unique ID and name.</summary>
    [Serializable]
    public class SiteInfo
    {
        /// <summary>The site's unique ID.</summary>
        public Guid Guid { get; set; }

        /// <summary>The site's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>The business logic service's view of the system's sites.</summary>
    public interface IBusinessLogic
    {
        /// <summary>Every site the system knows.</summary>
        List<SiteInfo> GetAllSites();

        /// <summary>The connection state of every service the business logic follows, by the service's unique ID.</summary>
        Dictionary<string, Syravex.VideoSolutions.General.EConnectionState> GetServiceStatusList();
    }

    /// <summary>The business logic service's access to the adaptors' settings.</summary>
    public interface IAdaptorService
    {
        /// <summary>The settings of the adaptor (its service generator's unique ID).</summary>
        PropertyBag GetAdaptorProperties(string adaptorId);

        /// <summary>Saves the settings of the adaptor; false when refused.</summary>
        bool SetAdaptorProperties(string adaptorId, PropertyBag properties);
    }

    /// <summary>The business logic service's recorders: their groups and agents.</summary>
    public interface IRecorder
    {
        /// <summary>The recorder group of each recorder (recorder ID to group ID).</summary>
        Dictionary<int, int> GetAllRecorderGroupAssociations();

        /// <summary>True when the recorder is its group's master.</summary>
        bool IsMasterRecorder(int recorderId);

        /// <summary>The profile of the recorder's agent.</summary>
        Profile GetAgentProfile(int recorderId);

        /// <summary>Deletes the recorder agent's profile and those of its services.</summary>
        void DeleteAllAgentAndChildsProfiles(int recorderId);

        /// <summary>The unique ID of the media gateway of the recorder, or null.</summary>
        string GetMediaGatewayUniqueId(int recorderId);

        /// <summary>Makes the two recorders a dual recording group; its ID, or null when refused.</summary>
        int? JoinRecorders(int recorderId1, int recorderId2, ref string deviceName, ref string recorderName);

        /// <summary>Splits a dual recording group.</summary>
        bool SplitRecorders(int groupId, int recorderThatKeepsCameras, int recorderThatLosesCameras, ref string deviceName, ref string recorderName);

        /// <summary>
        /// Makes the recorder record the camera; false, with the names of the device and recorder
        /// that cannot reach each other, when refused.
        /// </summary>
        bool MoveCameraToRecorder(int cameraId, int recorderId, bool validateDeviceToRecorderCommunication, bool resetDeviceToRecorderCommunicationCache, out string deviceNameInError, out string recorderNameInError);

        /// <summary>The recording load of the recorders: one row per camera and schedule range, its values in the order of <see cref="RecorderLoadEnum"/>.</summary>
        System.Collections.ArrayList GetRecordersLoadData();
    }

    /// <summary>The mail server the system sends its e-mails through.</summary>
    [Serializable]
    public class SMTPSettingsBO
    {
        /// <summary>The server's name or address.</summary>
        public string ServerName { get; set; }

        /// <summary>The server's port.</summary>
        public int? ServerPort { get; set; }

        /// <summary>The sender's address.</summary>
        public string EmailAddressFrom { get; set; }
    }

    /// <summary>The time server the system synchronizes its clocks with, and its time zone.</summary>
    [Serializable]
    public class NTPSettingsBO
    {
        /// <summary>True when the clocks are synchronized.</summary>
        public bool? ServerEnabled { get; set; }

        /// <summary>The server's name or address.</summary>
        public string ServerName { get; set; }

        /// <summary>The server's port.</summary>
        public int? ServerPort { get; set; }

        /// <summary>The system's time zone.</summary>
        public string TimeZone { get; set; }

        /// <summary>The time zones to choose from.</summary>
        public Dictionary<string, string> TimeZoneList { get; set; }
    }

    /// <summary>The multicast addresses and ports the system streams video on.</summary>
    [Serializable]
    public class MulticastSettingsBO
    {
        /// <summary>True when video is multicast.</summary>
        public bool? Enabled { get; set; }

        /// <summary>The first multicast address.</summary>
        public string StartAddress { get; set; }

        /// <summary>The first port.</summary>
        public int? StartPort { get; set; }

        /// <summary>The highest first port allowed.</summary>
        public int? MaxStartPort { get; set; }
    }

    /// <summary>The business logic service's system-wide settings.</summary>
    public interface ISystemGlobalSettings
    {
        /// <summary>The video standard (PAL, NTSC).</summary>
        string GetSystemVideoStandard();

        /// <summary>Sets the video standard.</summary>
        SetSystemVideoStandardResults SetSystemVideoStandard(string videoStandard);

        /// <summary>The striding threshold and frame rate.</summary>
        void GetStridingParameters(out int strideThreshold, out int strideModeMaxFPS);

        /// <summary>Sets the striding threshold and frame rate.</summary>
        void SetStridingParameters(int strideThreshold, int strideModeMaxFPS);

        /// <summary>The striding parameters of high resolutions.</summary>
        void GetStridingParametersHighRes(out int resolutionThreshold, out int strideThresholdHighRes, out int strideModeMaxFPSHighRes);

        /// <summary>Sets the striding parameters of high resolutions.</summary>
        void SetStridingParametersHighRes(int resolutionThreshold, int strideThresholdHighRes, int strideModeMaxFPSHighRes);

        /// <summary>The mail server.</summary>
        SMTPSettingsBO GetSMTPSettings();

        /// <summary>Saves the mail server.</summary>
        void SetSMTPSettings(SMTPSettingsBO settings);

        /// <summary>The time server.</summary>
        NTPSettingsBO GetNTPSettings();

        /// <summary>Saves the time server.</summary>
        void SetNTPSettings(NTPSettingsBO settings);

        /// <summary>The multicast settings.</summary>
        MulticastSettingsBO GetMulticastSettings();

        /// <summary>Saves the multicast settings.</summary>
        void SetMulticastSettings(MulticastSettingsBO settings);

        /// <summary>The QoS tag of the media packets.</summary>
        int GetMediaPacketQoSTag();

        /// <summary>Sets the QoS tag of the media packets.</summary>
        void SetMediaPacketQoSTag(int tag);

        /// <summary>The general settings (system limits...) named.</summary>
        PropertyBag GetGeneralSettings(StringList settings);

        /// <summary>The camera tampering settings of new cameras.</summary>
        Syravex.Video.Data.TypedDataSet.CameraTamperingSettingsDS GetCameraTamperingSettings();

        /// <summary>Saves the camera tampering settings of new cameras.</summary>
        void SetCameraTamperingSettings(Syravex.Video.Data.TypedDataSet.CameraTamperingSettingsDS settings);

        /// <summary>Starts the job that turns tampering detection on for every camera (over their coverage when <paramref name="overrideCoverage"/>); false when it cannot start.</summary>
        bool EnableTamperingOnAllCameras(bool overrideCoverage);

        /// <summary>Starts the job that turns tampering detection off for every camera; false when it cannot start.</summary>
        bool DisableTamperingOnAllCameras();

        /// <summary>Starts the job that resets the tampering state of every camera; false when it cannot start.</summary>
        bool ResetTamperingStateOnAllCameras();

        /// <summary>True while a camera tampering job runs.</summary>
        bool ApplyingCameraTamperingGlobalSettings();

        /// <summary>Asks the running camera tampering job to stop.</summary>
        void CancelCameraTamperingGlobalSettings();

        /// <summary>How far the camera tampering job went: the cameras done out of all of them.</summary>
        void GetCameraTamperingGlobalSettingsJobStatus(ref int progress, ref int maximum);

        /// <summary>The services (cameras) the last camera tampering job failed on.</summary>
        StringList GetCameraTamperingErrorServicesId();

        /// <summary>The motion detection settings.</summary>
        Syravex.Video.Data.TypedDataSet.GlobalMotionDetectionSettingsDS GetMotionDetectionSettings();

        /// <summary>Saves the motion detection settings.</summary>
        void SetMotionDetectionSettings(Syravex.Video.Data.TypedDataSet.GlobalMotionDetectionSettingsDS settings);

        /// <summary>Makes every camera detect motion where <paramref name="motionProvider"/> says (0 on the recorders, otherwise on the devices).</summary>
        void OverrideMotionDetection(int motionProvider);
    }

    /// <summary>The business logic service's equipment (devices).</summary>
    public interface IEquipment
    {
        /// <summary>The equipment of a group (all when the ID is empty).</summary>
        DataObject[] GetEquipmentGroup(string groupId);

        /// <summary>Puts the equipment in the group.</summary>
        bool AddEquipmentToGroup(long groupId, long deviceId);

        /// <summary>Takes the equipment out of the group.</summary>
        bool RemoveEquipmentFromGroup(long groupId, long deviceId);

        /// <summary>Renames the equipment.</summary>
        bool RenameEquipment(long deviceId, string deviceName);

        /// <summary>Removes the equipment from the system.</summary>
        bool DeleteEquipment(string guid);

        /// <summary>Tells the views that use the equipment (a decoder...) that it was added or removed.</summary>
        void OnEquipmentModified(string guid, bool added);
    }

    /// <summary>What became of one change of the setup wizard.</summary>
    [Serializable]
    public class SystemSetupResult
    {
        /// <summary>The wizard's action the change came from.</summary>
        public long ActionID { get; set; }

        /// <summary>True when the change was made.</summary>
        public bool Success { get; set; }

        /// <summary>The database ID of what the change made or touched.</summary>
        public long DBKey { get; set; }

        /// <summary>The unique ID of the service the change made or touched.</summary>
        public string ServiceID { get; set; }

        /// <summary>Why the change failed, or what it did.</summary>
        public string Message { get; set; }
    }

    /// <summary>The business logic service's processing of the setup wizard's changes.</summary>
    public interface ISystemSetup
    {
        /// <summary>Makes the changes; what became of each, in order, and the ESM assignments as made.</summary>
        List<SystemSetupResult> ProcessSystemSetup(SystemSetupInfoSlim changes, out SystemSetupInfoSlim esmResults);
    }

    /// <summary>The names of the general settings that bound the system.</summary>
    public static class SystemLimitsConstants
    {
        /// <summary>The most security groups.</summary>
        public const string MaxGroups = "MaxGroups";

        /// <summary>The most users.</summary>
        public const string MaxUsers = "MaxUsers";

        /// <summary>The most workstations.</summary>
        public const string MaxWorkstations = "MaxWorkstations";

        /// <summary>The most recipient groups.</summary>
        public const string MaxRecipientGroups = "MaxRecipientGroups";

        /// <summary>The most filters of a recipient group.</summary>
        public const string MaxFiltersPerRecipientGroup = "MaxFiltersPerRecipientGroup";

        /// <summary>The most tours.</summary>
        public const string MaxTours = "MaxTours";

        /// <summary>The most video sources of a tour.</summary>
        public const string MaxVideoSourcesPerTour = "MaxVideoSourcesPerTour";

        /// <summary>The most cameras one recorder records.</summary>
        public const string MaxCamerasPerRecorder = "MaxCamerasPerRecorder";

        /// <summary>The most cameras of the system.</summary>
        public const string MaxCamerasPerSystem = "MaxCamerasPerSystem";

        /// <summary>True when the system carries audio.</summary>
        public const string AudioEnabled = "AudioEnabled";
    }

    /// <summary>A monitor of the virtual matrix.</summary>
    [Serializable]
    public class VMMonitorInfo
    {
        /// <summary>The monitor's database ID.</summary>
        public int DbId { get; set; }

        /// <summary>The monitor's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>One monitor of a salvo and the tour it shows.</summary>
    [Serializable]
    public class VMSalvoItemInfo
    {
        /// <summary>The monitor.</summary>
        public int MonitorId { get; set; }

        /// <summary>The tour.</summary>
        public int TourId { get; set; }
    }

    /// <summary>One step of a camera sequence.</summary>
    [Serializable]
    public class VMSequenceItemInfo
    {
        /// <summary>The camera, or the linked tour for a sequence.</summary>
        public int VideoSourceId { get; set; }

        /// <summary>True when the step runs another sequence.</summary>
        public bool IsSequence { get; set; }

        /// <summary>How long the step lasts (seconds).</summary>
        public int Delay { get; set; }

        /// <summary>The PTZ preset number.</summary>
        public int PresetNum { get; set; }

        /// <summary>The PTZ preset name.</summary>
        public string PresetName { get; set; }

        /// <summary>The digital preset ID.</summary>
        public string DigitalPresetId { get; set; }

        /// <summary>The digital preset name.</summary>
        public string DigitalPresetName { get; set; }
    }
}
