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
    }

    /// <summary>The mail server the system sends its e-mails through.</summary>
    [Serializable]
    public class SMTPSettingsBO
    {
        /// <summary>The server's name or address.</summary>
        public string ServerName { get; set; }

        /// <summary>The server's port.</summary>
        public int ServerPort { get; set; }

        /// <summary>The sender's address.</summary>
        public string EmailAddressFrom { get; set; }
    }

    /// <summary>The time server the system synchronizes its clocks with, and its time zone.</summary>
    [Serializable]
    public class NTPSettingsBO
    {
        /// <summary>True when the clocks are synchronized.</summary>
        public bool ServerEnabled { get; set; }

        /// <summary>The server's name or address.</summary>
        public string ServerName { get; set; }

        /// <summary>The server's port.</summary>
        public int ServerPort { get; set; }

        /// <summary>The system's time zone.</summary>
        public string TimeZone { get; set; }

        /// <summary>The time zones to choose from.</summary>
        public List<string> TimeZoneList { get; set; }
    }

    /// <summary>The multicast addresses and ports the system streams video on.</summary>
    [Serializable]
    public class MulticastSettingsBO
    {
        /// <summary>True when video is multicast.</summary>
        public bool Enabled { get; set; }

        /// <summary>The first multicast address.</summary>
        public string StartAddress { get; set; }

        /// <summary>The first port.</summary>
        public int StartPort { get; set; }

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
    }

    /// <summary>The business logic service's equipment (devices).</summary>
    public interface IEquipment
    {
        /// <summary>The equipment of a group (all when the ID is empty).</summary>
        DataObject[] GetEquipmentGroup(string groupId);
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
