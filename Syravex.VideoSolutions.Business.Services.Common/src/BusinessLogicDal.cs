using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>A camera of the site and the recorders it records on.</summary>
    [Serializable]
    public class CameraRecorderInfo
    {
        /// <summary>The camera's ID.</summary>
        public int CameraId { get; set; }

        /// <summary>The camera's unique ID.</summary>
        public Guid CameraGuid { get; set; }

        /// <summary>The camera's name.</summary>
        public string Name { get; set; }

        /// <summary>The recorders it records on.</summary>
        private List<int> m_recorderIds = new List<int>();

        /// <summary>The recorders it records on.</summary>
        public List<int> RecorderIds { get { return m_recorderIds; } set { m_recorderIds = value; } }
    }

    /// <summary>A recorder of the site and its dual recording group.</summary>
    [Serializable]
    public class RecorderInfo
    {
        /// <summary>The recorder's ID.</summary>
        public int RecorderId { get; set; }

        /// <summary>The recorder's name.</summary>
        public string Name { get; set; }

        /// <summary>Its dual recording group, if any.</summary>
        public int? GroupId { get; set; }

        /// <summary>The most cameras it takes.</summary>
        public int MaxCameras { get; set; }
    }

    /// <summary>The business logic service's data the control center reads and changes: the devices discovered, the recorders and their groups, the cameras' recorders.</summary>
    public interface IBusinessLogicDal
    {
        /// <summary>The devices discovered and not yet added.</summary>
        List<DeviceMetaDataSlim> GetNewDevicesMetaData();

        /// <summary>The device discovered under that ID, or null.</summary>
        DeviceMetaDataSlim GetNewDeviceMetaData(string discoveryUniqueId);

        /// <summary>The discovery data of the configured device, or null.</summary>
        DeviceMetaDataSlim GetDeviceMetaDataFromDeviceGuid(string deviceGuid);

        /// <summary>Adds or changes a discovered device; returns it as kept.</summary>
        DeviceMetaDataSlim AddOrUpdateNewDeviceMetaData(DeviceMetaDataSlim metaData);

        /// <summary>Forgets every discovered device.</summary>
        void ClearAllMetaData();

        /// <summary>Saves the discovery data of the devices.</summary>
        bool UpdateDeviceDiscoveryInfo(List<DeviceMetaDataSlim> metaData);

        /// <summary>Changes the devices' network settings; the errors by device.</summary>
        bool ChangeNetworkParameters(List<DeviceInfoSlim> devices, out Dictionary<string, DiscoveryErrorEnum> errors);

        /// <summary>Changes the devices' configuration; the errors by device.</summary>
        bool ChangeConfigurationParameters(List<DeviceMetaDataSlim> devices, out Dictionary<string, DiscoveryErrorEnum> errors);

        /// <summary>Changes the devices' screen layouts; the errors by device.</summary>
        bool ChangeScreenLayoutParameters(List<DeviceMetaDataSlim> devices, out Dictionary<string, DiscoveryErrorEnum> errors);

        /// <summary>Resets the devices to their factory settings.</summary>
        bool ResetDevicesToFactorySettings(List<Guid> deviceIds);

        /// <summary>True while devices are discovered automatically.</summary>
        bool GetAutoDiscoveryState();

        /// <summary>Starts a round of discovery.</summary>
        void StartAutoDiscoveryRound();

        /// <summary>Stops the round of discovery.</summary>
        void StopAutoDiscoveryRound();

        /// <summary>The addresses of the range free to give to devices; those in use, with what uses them.</summary>
        List<string> ValidateIpAddresses(string ipAddressStart, string ipAddressEnd, int numIpAddresses, out Dictionary<string, string> inUseTable);

        /// <summary>True when the camera can record on two recorders.</summary>
        bool IsCameraSupportingDualRecording(string deviceGuid, string cameraGuid);

        /// <summary>The number of licensed cameras installed.</summary>
        int GetTotalNumberOfLicensedCamerasInstalled();

        /// <summary>The most recorders the cameras of one device record on.</summary>
        int GetMaxRecordersPerDevice();

        /// <summary>The name of the adaptor of that service generator, or null.</summary>
        string GetAdaptorName(string adaptorGeneratorId);

        /// <summary>The provider (maker) of the adaptor of that service generator, or null.</summary>
        string GetProviderName(string adaptorGeneratorId);

        /// <summary>The cameras and their recorders.</summary>
        List<CameraRecorderInfo> GetCameras();

        /// <summary>The recorders and their groups.</summary>
        List<RecorderInfo> GetRecorders();

        /// <summary>The dual recording groups: the recorders of each.</summary>
        Dictionary<int, int[]> GetAllRecorderGroups();

        /// <summary>Makes the two recorders a dual recording group; its ID, or null when refused.</summary>
        int? CreateRecorderGroup(int recorderId1, int recorderId2);

        /// <summary>Splits the dual recording group.</summary>
        bool RemoveRecorderGroup(int groupId);

        /// <summary>The text encrypted with the site's key.</summary>
        string EncryptString(string text);

        /// <summary>Discovers again the device behind the service (to replace the device); its discovery data, or null.</summary>
        DeviceMetaDataSlim ManualDiscoverDevice(Guid deviceServiceId, bool replaceDevice);

        /// <summary>Discovers the device at the address; its discovery data, or null.</summary>
        DeviceMetaDataSlim ManualDiscoverDevice(string ipAddress, DiscoveryInfoSlim discoveryInfo);

        /// <summary>The firmware of the configured devices (<see cref="FirmwareInfo"/>), by the device's unique ID.</summary>
        System.Collections.Hashtable GetDevicesFirmwareVersions();
    }
}
