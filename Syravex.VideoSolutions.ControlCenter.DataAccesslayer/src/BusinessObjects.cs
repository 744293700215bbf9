using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.DataAccesslayer
{
    /// <summary>Which schedules a schedule list holds.</summary>
    public enum ScheduleDetailsFilter
    {
        /// <summary>Every schedule.</summary>
        ShowAll = 0,
        /// <summary>The schedules something uses.</summary>
        ShowUsed = 1,
        /// <summary>The schedules nothing uses.</summary>
        ShowNotUsed = 2,
    }

    /// <summary>A camera of the site and the recorders it records on.</summary>
    public class BusinessObjectCamera
    {
        private List<int> m_recorderAssignments = new List<int>();

        /// <summary>The camera's ID.</summary>
        public int? ID { get; set; }

        /// <summary>The camera's unique ID.</summary>
        public Guid? GUID { get; set; }

        /// <summary>The camera's name.</summary>
        public string Name { get; set; }

        /// <summary>The recorders (IDs) the camera records on.</summary>
        public List<int> RecorderAssignments
        {
            get { return m_recorderAssignments; }
            set { m_recorderAssignments = value ?? new List<int>(); }
        }
    }

    /// <summary>A recorder of the site, the cameras assigned to it and its dual recording group.</summary>
    public class BusinessObjectRecorder
    {
        private readonly List<BusinessObjectCamera> m_cameras = new List<BusinessObjectCamera>();

        /// <summary>The recorder's ID.</summary>
        public int ID { get; set; }

        /// <summary>The recorder's name.</summary>
        public string Name { get; set; }

        /// <summary>The dual recording group the recorder is in, if any.</summary>
        public int? GroupID { get; set; }

        /// <summary>The most cameras the recorder takes.</summary>
        public int MaxCameras { get; set; }

        /// <summary>The cameras assigned to the recorder.</summary>
        public IList<BusinessObjectCamera> Cameras
        {
            get { return m_cameras.AsReadOnly(); }
        }

        /// <summary>Assigns the camera; false when the recorder is full or holds it already.</summary>
        public bool AssignCamera(BusinessObjectCamera camera)
        {
            if (camera == null || m_cameras.Contains(camera) || (MaxCameras > 0 && m_cameras.Count >= MaxCameras))
            {
                return false;
            }
            m_cameras.Add(camera);
            return true;
        }

        /// <summary>Takes every camera off the recorder.</summary>
        public void ClearAllCameraAssignments()
        {
            m_cameras.Clear();
        }
    }

    /// <summary>A location of recorders.</summary>
    public class BusinessObjectRecorderLocation
    {
        private readonly Dictionary<int, string> m_recorders = new Dictionary<int, string>();

        /// <summary>The location's ID.</summary>
        public int ID { get; set; }

        /// <summary>The location's name.</summary>
        public string Name { get; set; }

        /// <summary>The recorders of the location: their names by ID.</summary>
        public Dictionary<int, string> Recorders
        {
            get { return m_recorders; }
        }
    }

    /// <summary>What the discovery knows of a device, as the control center keeps it.</summary>
    public class BusinessObjectMetaData
    {
        /// <summary>Holds <paramref name="metaData"/>.</summary>
        public BusinessObjectMetaData(DeviceMetaDataSlim metaData)
        {
            MetaData = metaData;
        }

        /// <summary>The device's meta data.</summary>
        public DeviceMetaDataSlim MetaData { get; set; }
    }

    /// <summary>A device of the site as the database keeps it.</summary>
    public class DeviceBusinessObject
    {
        /// <summary>The device's GUID (its service profile's).</summary>
        public string DeviceGUID { get; set; }

        /// <summary>The unique ID the discovery gave the device.</summary>
        public string DiscoveryUniqueId { get; set; }

        /// <summary>The device's name.</summary>
        public string Name { get; set; }

        /// <summary>The device's IP address.</summary>
        public string IPAddress { get; set; }
    }
}
