using System;
using System.Collections.Generic;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.DataAccesslayer
{
    /// <summary>
    /// The control center's access to the data the site's business logic service keeps: the
    /// devices discovered, the profile objects, the recorders, their groups and locations, the
    /// cameras' recorders; the schedules come from the database.
    /// </summary>
    public class BusinessLogicDalManager
    {
        /// <summary>The location of the recorders that have none.</summary>
        public const int UNDEFINED_LOCATION_ID = -1;

        private const string ServiceId = "BusinessLogicService";
        private static readonly object s_lock = new object();
        private static BusinessLogicDalManager s_instance;

        /// <summary>The manager, made on first use.</summary>
        public static BusinessLogicDalManager Instance
        {
            get
            {
                lock (s_lock)
                {
                    return s_instance ?? (s_instance = new BusinessLogicDalManager());
                }
            }
        }

        /// <summary>The business logic service's interface <typeparamref name="T"/>; throws when the service cannot be reached.</summary>
        private static T Service<T>() where T : class
        {
            T service = ServiceFactory.GetService(typeof(T), ServiceId, NextivaSDKConnector.NextivaSite) as T;
            if (service == null)
            {
                throw new InvalidOperationException("The business logic service cannot be reached.");
            }
            return service;
        }

        private static IBusinessLogicDal Dal
        {
            get { return Service<IBusinessLogicDal>(); }
        }

        #region Devices discovered

        /// <summary>The devices discovered and not yet added.</summary>
        public List<BusinessObjectMetaData> GetNewDevicesMetaData()
        {
            return Dal.GetNewDevicesMetaData().ConvertAll(m => new BusinessObjectMetaData(m));
        }

        /// <summary>The device discovered under that ID, or null.</summary>
        public BusinessObjectMetaData GetNewDeviceMetaData(string discoveryUniqueId)
        {
            return Wrap(Dal.GetNewDeviceMetaData(discoveryUniqueId));
        }

        /// <summary>The discovery data of the configured device, or null.</summary>
        public BusinessObjectMetaData GetDeviceMetaDataFromDeviceGuid(string deviceGuid)
        {
            return Wrap(Dal.GetDeviceMetaDataFromDeviceGuid(deviceGuid));
        }

        /// <summary>Adds or changes a discovered device; returns it as kept.</summary>
        public BusinessObjectMetaData AddOrUpdateNewDeviceMetaData(DeviceMetaDataSlim metaData)
        {
            return Wrap(Dal.AddOrUpdateNewDeviceMetaData(metaData));
        }

        /// <summary>Forgets every discovered device.</summary>
        public void ClearAllMetaData()
        {
            Dal.ClearAllMetaData();
        }

        /// <summary>Saves the discovery data of the device.</summary>
        public bool UpdateDeviceDiscoveryInfo(DeviceMetaDataSlim metaData)
        {
            return Dal.UpdateDeviceDiscoveryInfo(new List<DeviceMetaDataSlim> { metaData });
        }

        /// <summary>Saves the discovery data of the devices.</summary>
        public bool UpdateDeviceDiscoveryInfo(List<DeviceMetaDataSlim> metaData)
        {
            return Dal.UpdateDeviceDiscoveryInfo(metaData);
        }

        /// <summary>Changes the devices' network settings; the errors by device.</summary>
        public bool ChangeNetworkParameters(List<DeviceInfoSlim> devices, out Dictionary<string, DiscoveryErrorEnum> errors)
        {
            return Dal.ChangeNetworkParameters(devices, out errors);
        }

        /// <summary>Changes the devices' configuration; the errors by device.</summary>
        public bool ChangeConfigurationParameters(List<DeviceMetaDataSlim> devices, out Dictionary<string, DiscoveryErrorEnum> errors)
        {
            return Dal.ChangeConfigurationParameters(devices, out errors);
        }

        /// <summary>Changes the devices' screen layouts; the errors by device.</summary>
        public bool ChangeScreenLayoutParameters(List<DeviceMetaDataSlim> devices, out Dictionary<string, DiscoveryErrorEnum> errors)
        {
            return Dal.ChangeScreenLayoutParameters(devices, out errors);
        }

        /// <summary>Resets the devices to their factory settings.</summary>
        public bool ResetDevicesToFactorySettings(List<Guid> deviceIds)
        {
            return Dal.ResetDevicesToFactorySettings(deviceIds);
        }

        /// <summary>True while devices are discovered automatically.</summary>
        public bool GetAutoDiscoveryState()
        {
            return Dal.GetAutoDiscoveryState();
        }

        /// <summary>Starts a round of discovery.</summary>
        public void StartAutoDiscoveryRound()
        {
            Dal.StartAutoDiscoveryRound();
        }

        /// <summary>Stops the round of discovery.</summary>
        public void StopAutoDiscoveryRound()
        {
            Dal.StopAutoDiscoveryRound();
        }

        /// <summary>The addresses of the range free to give to devices; those in use, with their user.</summary>
        public List<string> ValidateIpAddresses(string ipAddressStart, string ipAddressEnd, int numIpAddresses, out Dictionary<string, string> inUseTable)
        {
            return Dal.ValidateIpAddresses(ipAddressStart, ipAddressEnd, numIpAddresses, out inUseTable);
        }

        /// <summary>The name of the adaptor of that service generator.</summary>
        public string AdaptorName(string adaptorGeneratorId)
        {
            return Dal.GetAdaptorName(adaptorGeneratorId);
        }

        /// <summary>The provider of the adaptor of that service generator.</summary>
        public string ProviderName(string adaptorGeneratorId)
        {
            return Dal.GetProviderName(adaptorGeneratorId);
        }

        private static BusinessObjectMetaData Wrap(DeviceMetaDataSlim metaData)
        {
            return metaData == null ? null : new BusinessObjectMetaData(metaData);
        }

        #endregion

        #region Profile objects

        /// <summary>The profile objects of the site's devices, by unique ID.</summary>
        public Dictionary<Guid, ProfileObject> GetProfileObjectCache(bool forceRefresh)
        {
            return Service<IBusinessLogicProfileObjectCache>().GetProfileObjectCache(forceRefresh);
        }

        /// <summary>The profile object of the device, or null.</summary>
        public ProfileObject GetProfileObject(string deviceGuid)
        {
            return Service<IBusinessLogicProfileObjectCache>().GetProfileObject(deviceGuid);
        }

        #endregion

        #region Cameras, recorders, groups, locations

        /// <summary>The most recorders the cameras of one device record on.</summary>
        public int MaxRecordersPerDevice
        {
            get { return Dal.GetMaxRecordersPerDevice(); }
        }

        /// <summary>The number of licensed cameras installed.</summary>
        public int GetTotalNumberOfLicensedCamerasInstalled()
        {
            return Dal.GetTotalNumberOfLicensedCamerasInstalled();
        }

        /// <summary>True when the camera can record on two recorders.</summary>
        public bool IsCameraSupportingDualRecording(string deviceGuid, string cameraGuid)
        {
            return Dal.IsCameraSupportingDualRecording(deviceGuid, cameraGuid);
        }

        /// <summary>Fills the tables with the site's cameras, by ID and by unique ID.</summary>
        public void GetCameraBusinessObjects(Dictionary<int, BusinessObjectCamera> byId, Dictionary<Guid, BusinessObjectCamera> byGuid)
        {
            byId.Clear();
            byGuid.Clear();
            foreach (CameraRecorderInfo info in Dal.GetCameras())
            {
                BusinessObjectCamera camera = new BusinessObjectCamera { ID = info.CameraId, GUID = info.CameraGuid, Name = info.Name, RecorderAssignments = info.RecorderIds };
                byId[info.CameraId] = camera;
                byGuid[info.CameraGuid] = camera;
            }
        }

        /// <summary>Fills the table with the site's recorders, by ID.</summary>
        public void GetRecorderBusinessObjects(Dictionary<int, BusinessObjectRecorder> recorders)
        {
            recorders.Clear();
            foreach (RecorderInfo info in Dal.GetRecorders())
            {
                recorders[info.RecorderId] = new BusinessObjectRecorder { ID = info.RecorderId, Name = info.Name, GroupID = info.GroupId, MaxCameras = info.MaxCameras };
            }
        }

        /// <summary>Fills the table with the dual recording groups: the recorders of each.</summary>
        public void GetAllRecorderGroups(Dictionary<int, int[]> groups)
        {
            groups.Clear();
            foreach (KeyValuePair<int, int[]> group in Dal.GetAllRecorderGroups())
            {
                groups[group.Key] = group.Value;
            }
        }

        /// <summary>Makes the two recorders a dual recording group; its ID, or null when refused.</summary>
        public int? CreateRecorderGroup(int recorderId1, int recorderId2)
        {
            return Dal.CreateRecorderGroup(recorderId1, recorderId2);
        }

        /// <summary>Splits the dual recording group.</summary>
        public bool RemoveRecorderGroup(int groupId)
        {
            return Dal.RemoveRecorderGroup(groupId);
        }

        /// <summary>The locations of the recorders, by ID.</summary>
        public Dictionary<int, BusinessObjectRecorderLocation> GetAllLocations()
        {
            Dictionary<int, BusinessObjectRecorderLocation> locations = new Dictionary<int, BusinessObjectRecorderLocation>();
            foreach (RecorderLocationInfo info in Service<IRecorderLocation>().GetAllLocations())
            {
                BusinessObjectRecorderLocation location = new BusinessObjectRecorderLocation { ID = info.Id, Name = info.LocationName };
                if (info.Recorders != null)
                {
                    foreach (RecorderLocationRecorderInfo recorder in info.Recorders)
                    {
                        location.Recorders[recorder.Id] = recorder.RecorderName;
                    }
                }
                locations[info.Id] = location;
            }
            return locations;
        }

        /// <summary>The location of each recorder, by recorder ID.</summary>
        public Dictionary<int, int> GetRecorderToLocationAssociations()
        {
            return Service<IRecorderLocation>().GetRecorderToLocationAssociations();
        }

        #endregion

        /// <summary>The schedules the filter keeps, with their time ranges (from the database).</summary>
        public ScheduleListDS GetScheduleList(ScheduleDetailsFilter filter)
        {
            return VulcanSdkDalManager.Instance.GetScheduleList(filter);
        }

        /// <summary>How long a user keeps the control of a PTZ camera, in seconds (from the database).</summary>
        public int GetPTZLeaseTime()
        {
            return int.Parse(VulcanSdkDalManager.Instance.GetGlobalSetting("PTZLeaseTime"), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Sets how long a user keeps the control of a PTZ camera, in seconds.</summary>
        public void SetPTZLeaseTime(int seconds)
        {
            VulcanSdkDalManager.Instance.SetGlobalSetting("PTZLeaseTime", seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>The PTZ priority of the system's own commands (from the database).</summary>
        public int GetSystemPTZPriority()
        {
            return int.Parse(VulcanSdkDalManager.Instance.GetGlobalSetting("SystemPTZPriority"), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Sets the PTZ priority of the system's own commands.</summary>
        public void SetSystemPTZPriority(int priority)
        {
            VulcanSdkDalManager.Instance.SetGlobalSetting("SystemPTZPriority", priority.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>The text encrypted with the site's key.</summary>
        public string EncryptString(string text)
        {
            return Dal.EncryptString(text);
        }
    }
}
