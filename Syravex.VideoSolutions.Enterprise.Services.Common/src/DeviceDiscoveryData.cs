using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>How a device is reached and discovered: its address and the adaptor that discovers it.</summary>
    [Serializable]
    public class DiscoveryInfoSlim
    {
        /// <summary>The unique ID the discovery gave the device.</summary>
        public string DiscoveryUniqueID { get; set; }

        /// <summary>The device's IP address.</summary>
        public string IPAddress { get; set; }

        /// <summary>The unique ID of the adaptor's service generator.</summary>
        public string AdaptorGeneratorId { get; set; }

        /// <summary>The user name the device is reached with.</summary>
        public string UserName { get; set; }

        /// <summary>The password the device is reached with.</summary>
        public string Password { get; set; }
    }

    /// <summary>A discovered device.</summary>
    [Serializable]
    public class DeviceInfoSlim
    {
        /// <summary>The device's unique ID (its service profile's).</summary>
        public string UniqueId { get; set; }

        /// <summary>The device's name.</summary>
        public string FriendlyName { get; set; }

        /// <summary>The device's maker.</summary>
        public string Manufacturer { get; set; }

        /// <summary>The device's model.</summary>
        public string Model { get; set; }

        /// <summary>The firmware the device runs.</summary>
        public string FirmwareVersion { get; set; }

        /// <summary>How the device is reached.</summary>
        private DiscoveryInfoSlim m_deviceDiscoveryInfo = new DiscoveryInfoSlim();

        /// <summary>How the device is reached.</summary>
        public DiscoveryInfoSlim DeviceDiscoveryInfo { get { return m_deviceDiscoveryInfo; } set { m_deviceDiscoveryInfo = value; } }
    }

    /// <summary>A view (a decoder) of a device's video output.</summary>
    [Serializable]
    public class VideoDecoderData
    {
        /// <summary>The view's unique ID.</summary>
        public string UniqueId { get; set; }

        /// <summary>The view's name.</summary>
        public string FriendlyName { get; set; }
    }

    /// <summary>A video output (a monitor) of a device, and its views.</summary>
    [Serializable]
    public class VideoOutputData
    {
        /// <summary>The output's views.</summary>
        private List<VideoDecoderData> m_videoDecoders = new List<VideoDecoderData>();

        /// <summary>The output's views.</summary>
        public List<VideoDecoderData> VideoDecoders { get { return m_videoDecoders; } set { m_videoDecoders = value; } }

        /// <summary>The output's unique ID.</summary>
        public string UniqueId { get; set; }

        /// <summary>The output's name.</summary>
        public string FriendlyName { get; set; }

        /// <summary>The output's views.</summary>
        public List<VideoDecoderData> GetVideoDecoders() { return VideoDecoders; }
    }

    /// <summary>What the discovery knows of a device: the device, the state and error of its discovery, and its video inputs and outputs.</summary>
    [Serializable]
    public class DeviceMetaDataSlim
    {
        /// <summary>The device.</summary>
        private DeviceInfoSlim m_device = new DeviceInfoSlim();

        /// <summary>The device.</summary>
        public DeviceInfoSlim Device { get { return m_device; } set { m_device = value; } }

        /// <summary>The device's video inputs.</summary>
        private List<VideoInputData> m_videoInputs = new List<VideoInputData>();

        /// <summary>The device's video inputs.</summary>
        public List<VideoInputData> VideoInputs { get { return m_videoInputs; } set { m_videoInputs = value; } }

        /// <summary>The device's video outputs.</summary>
        private List<VideoOutputData> m_videoOutputs = new List<VideoOutputData>();

        /// <summary>The device's video outputs.</summary>
        public List<VideoOutputData> VideoOutputs { get { return m_videoOutputs; } set { m_videoOutputs = value; } }

        /// <summary>Meta data of a device not discovered yet.</summary>
        public DeviceMetaDataSlim() { }

        /// <summary>Meta data of the device reached as &lt;paramref name="discoveryInfo"/&gt; says, not discovered yet.</summary>
        public DeviceMetaDataSlim(DiscoveryInfoSlim discoveryInfo) { Device.DeviceDiscoveryInfo = discoveryInfo ?? new DiscoveryInfoSlim(); DiscoveryState = DiscoveryStatusEnum.Unknown; DiscoveryError = DiscoveryErrorEnum.Unknown; }

        /// <summary>How far the discovery went.</summary>
        public DiscoveryStatusEnum DiscoveryState { get; set; }

        /// <summary>The discovery's error.</summary>
        public DiscoveryErrorEnum DiscoveryError { get; set; }

        /// <summary>The device's video inputs.</summary>
        public List<VideoInputData> GetVideoInputs() { return VideoInputs; }

        /// <summary>The device's video outputs.</summary>
        public List<VideoOutputData> GetVideoOutputs() { return VideoOutputs; }
    }

    /// <summary>The firmware a device runs and the one recommended for it.</summary>
    [Serializable]
    public class FirmwareInfo
    {
        /// <summary>Firmware not known yet.</summary>
        public FirmwareInfo()
        {
        }

        /// <summary>The firmware a device runs, whether it can be updated (online, offline) and the firmware recommended.</summary>
        public FirmwareInfo(string firmwareVersion, bool isUpdatable, bool isUpdatableOffline, string recommendedFirmwareVersion)
        {
            FirmwareVersion = firmwareVersion;
            IsUpdatable = isUpdatable;
            IsUpdatableOffline = isUpdatableOffline;
            RecommendedFirmwareVersion = recommendedFirmwareVersion;
        }

        /// <summary>The firmware the device runs.</summary>
        public string FirmwareVersion { get; set; }

        /// <summary>The firmware recommended for the device.</summary>
        public string RecommendedFirmwareVersion { get; set; }

        /// <summary>True when the firmware can be updated.</summary>
        public bool IsUpdatable { get; set; }

        /// <summary>True when the firmware can be updated while the device is offline.</summary>
        public bool IsUpdatableOffline { get; set; }
    }

    /// <summary>The values an enumerated device parameter takes.</summary>
    [Serializable]
    public class NextivaEnumDefinition
    {
        /// <summary>The values, by name, with their display texts.</summary>
        private Dictionary<string, string> m_entries = new Dictionary<string, string>();

        /// <summary>The values, by name, with their display texts.</summary>
        public Dictionary<string, string> Entries { get { return m_entries; } set { m_entries = value; } }

        /// <summary>The enumeration's name.</summary>
        public string EnumName { get; set; }

        /// <summary>The values, by name, with their display texts.</summary>
        public Dictionary<string, string> GetEnumEntries() { return Entries; }
    }

    /// <summary>How a device parameter is shown and edited.</summary>
    [Serializable]
    public class NextivaPropertyDefinition
    {
        /// <summary>The values of an enumerated parameter.</summary>
        private List<NextivaEnumDefinition> m_enumDefinitions = new List<NextivaEnumDefinition>();

        /// <summary>The values of an enumerated parameter.</summary>
        public List<NextivaEnumDefinition> EnumDefinitions { get { return m_enumDefinitions; } set { m_enumDefinitions = value; } }

        /// <summary>The parameter's name.</summary>
        public string PropertyName { get; set; }

        /// <summary>The parameter's type.</summary>
        public NextivaPropertyTypeEnum PropertyType { get; set; }

        /// <summary>The name shown.</summary>
        public string DisplayName { get; set; }

        /// <summary>The category it is shown in.</summary>
        public string DisplayCategory { get; set; }

        /// <summary>The description shown.</summary>
        public string Description { get; set; }

        /// <summary>True when the parameter is shown.</summary>
        public bool DisplayInUI { get; set; }

        /// <summary>True when the parameter cannot be changed.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>The values of an enumerated parameter.</summary>
        public List<NextivaEnumDefinition> GetEnumDefinitions() { return EnumDefinitions; }
    }
}
