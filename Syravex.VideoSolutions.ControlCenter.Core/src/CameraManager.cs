/*
 * CameraManager is a process-wide singleton that caches camera business objects in two
 * dictionaries, one keyed by integer ID and one by GUID, filled by the business-logic DAL when the
 * instance is built. Lookups lock the table they read, and recorder assignments are pulled from
 * the SDK DAL and stored on each cached camera. ValidateCameraToRecorderAssignments does not use
 * the cache. It builds current camera-to-recorder assignments from the device trees and from
 * recorder data, either live or offline. It then applies an append, replace or remove operation to
 * a copy and reports physical devices whose cameras together would exceed the per-device recorder
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Collections;


using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class CameraManager
    {
        #region singlton implemenattion
        /// <summary>
        /// Created lazily by the Instance getter under m_lock, and never reset afterwards.
        /// </summary>
        private static CameraManager m_instance = null;
        private static Object m_lock = new object();

        /// <summary>
        /// Initialize logs a load failure rather than throwing it. Instance therefore still returns
        /// an object, but its tables may hold no cameras or only some of them.
        /// </summary>
        private CameraManager()
        {                        
            Initialize();
        }

        public static CameraManager Instance
        {
            get
            {
                // The null check sits inside the lock, so callers that reach this getter together
                // on first use share a single instance and a single database load.
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new CameraManager();
                    }
                }
                return m_instance;
            }
        }
        #endregion singlton implemenattion

        #region Members
        /// <summary>
        /// Node type that marks camera children of a physical device node. Only children of this
        /// type are mapped to their device during validation.
        /// </summary>
        private const int CAMERA_NODE_TYPE = 5;

        /// <summary>
        /// Each table doubles as its own lock object. GetCameraBusinessObjectsFromDB takes the ID
        /// table lock and then the GUID table lock; any new code needing both must use the same
        /// order or it risks deadlock.
        /// </summary>
        private Dictionary<int, BusinessObjectCamera> m_cameraIDsTable = new Dictionary<int, BusinessObjectCamera>();
        private Dictionary<Guid, BusinessObjectCamera> m_cameraGUIDsTable = new Dictionary<Guid, BusinessObjectCamera>();

        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();


        #endregion

        #region properties

        [CLSCompliant(false)]
        public List<BusinessObjectCamera> BusinessObjectCameras
        {
            get
            {
                List<BusinessObjectCamera> businessObjectCameras;
                lock (m_cameraIDsTable)
                {
                    // The list is copied under the lock, so later changes to the table do not show
                    // in it. The camera objects themselves are still the shared cached instances.
                    businessObjectCameras = new List<BusinessObjectCamera>(m_cameraIDsTable.Values);
                }
                return businessObjectCameras;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Both locks are held while the DAL fills the two dictionaries, so no reader sees one
        /// table updated and the other not.
        /// </summary>
        public void GetCameraBusinessObjectsFromDB()
        {
            lock (m_cameraIDsTable)
            {
                lock (m_cameraGUIDsTable)
                {
                    BusinessLogicDalManager.Instance.GetCameraBusinessObjects(m_cameraIDsTable, m_cameraGUIDsTable);
                }
            }
        }

        /// <summary>
        /// Called from the constructor and also public, so callers can reload. Any exception from
        /// the load is logged and swallowed.
        /// </summary>
        public void Initialize()
        {


            try
            {
                GetCameraBusinessObjectsFromDB();
            }
            catch (Exception ex)
            {
                m_logger.Error("CameraManager: failed to Initialize", ex);
            }

        }

        public void RefreshCameraToRecorderAssignments()
        {
            // The associations are fetched before the lock is taken, so the external call does not
            // block readers of the table. Cameras missing from the result keep whatever
            // RecorderAssignments they had before.
            Dictionary<int, List<int>> cameraToRecorders = VulcanSdkDalManager.Instance.GetCameraToRecorderAssociations();
            lock (m_cameraIDsTable)
            {
                foreach (BusinessObjectCamera camera in m_cameraIDsTable.Values)
                {
                    if (cameraToRecorders.ContainsKey(camera.ID.Value))
                    {
                        List<int> recorders = new List<int>();
                        // TryGetValue replaces the local list with the one held in the association
                        // map, so the camera ends up sharing that list object.
                        if (cameraToRecorders.TryGetValue(camera.ID.Value, out recorders))
                        {
                            camera.RecorderAssignments = recorders;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns null when the ID is not cached.
        /// </summary>
        [CLSCompliant(false)]
        public BusinessObjectCamera GetCamera(int cameraID)
        {
            BusinessObjectCamera businessObjectCamera = null;
            lock (m_cameraIDsTable)
            {
                if (m_cameraIDsTable.ContainsKey(cameraID))
                {
                    businessObjectCamera = m_cameraIDsTable[cameraID];
                }
            }
            return businessObjectCamera;

        }


        /// <summary>
        /// Returns null when the GUID is not cached. This uses only the GUID table lock.
        /// </summary>
        [CLSCompliant(false)]
        public BusinessObjectCamera GetCamera(Guid cameraGUID)
        {
            BusinessObjectCamera businessObjectCamera = null;
            lock (m_cameraGUIDsTable)
            {
                if (m_cameraGUIDsTable.ContainsKey(cameraGUID))
                {
                    businessObjectCamera = m_cameraGUIDsTable[cameraGUID];
                }
            }
            return businessObjectCamera;

        }

        /// <summary>
        /// Returns null for an unknown camera, or when the camera has no assignments. Otherwise it
        /// returns the camera's own list, not a copy.
        /// </summary>
        public List<int> GetRecorderAssignmentsForCamera(int cameraID)
        {
            List<int> recorders = null;
            BusinessObjectCamera camera = CameraManager.Instance.GetCamera(cameraID);
            if (camera != null)
            {
                recorders = camera.RecorderAssignments;
            }
            return recorders;
        }

        /// <summary>
        /// A camera counts only when it has more than one recorder. For example, {3,7} counts,
        /// while {3}, an empty list or null do not.
        /// </summary>
        public int GetNumberOfCamerasInDualRecording()
        {
            int numOfCamInDualRecording = 0;
            List<int> assignments = null;
            lock (m_cameraIDsTable)
            {
                foreach (BusinessObjectCamera camera in m_cameraIDsTable.Values)
                {
                    assignments = camera.RecorderAssignments;
                    if (assignments != null && assignments.Count > 1)
                    {
                        numOfCamInDualRecording++;
                    }
                }
            }
            return numOfCamInDualRecording;
        }

        /// <summary>
        /// Returns the physical devices, keyed by device GUID, whose cameras would use more
        /// recorders than MaxRecordersPerDevice after the operation. The out dictionary holds the
        /// assignments as they stood before the operation, keyed by camera GUID, with a display
        /// name and recorder IDs. Empty or null inputs return both dictionaries empty.
        /// </summary>
        public Dictionary<string, DataNode> ValidateCameraToRecorderAssignments(List<string> sourceCameraGuids, List<int> targetRecorderIds, DataNode.StateType operationType, out Dictionary<string, KeyValuePair<string, List<int>>> currentCameraToRecorderAssignments)
        {
            Dictionary<string, DataNode> illegalDevices = new Dictionary<string, DataNode>();
            currentCameraToRecorderAssignments = new Dictionary<string, KeyValuePair<string, List<int>>>();
            if (sourceCameraGuids == null || sourceCameraGuids.Count == 0 ||
                targetRecorderIds == null || targetRecorderIds.Count < 1)
            {
                return illegalDevices;
            }
            // In offline mode, both trees are taken from their offline variants.
            DataNode physicalDevicesTree = DeviceManager.Instance.GetTree(DeviceManager.Instance.OfflineMode ? DeviceManager.PHYSICAL_OFFLINE : DeviceManager.PHYSICAL);
            DataNode logicalDevicesTree = DeviceManager.Instance.GetTree(DeviceManager.Instance.OfflineMode ? DeviceManager.LOGICAL_OFFLINE : DeviceManager.LOGICAL);

            //camera Guid - device node index
            Dictionary<string, DataNode> sourceCameraPhysicalDevices = new Dictionary<string, DataNode>();
            //Find all cameras for devices
            foreach (string sourceCameraGuid in sourceCameraGuids)
            {
                // Only the first node with this GUID is used, and its parent is treated as the
                // physical device. Every camera child of that device is mapped, not just the
                // requested one, so the device limit below counts all of its cameras.
                DataNode[] sourceNodes = physicalDevicesTree.DataNodeIndex.GetDataNodesByGuid(sourceCameraGuid);
                if (sourceNodes != null && sourceNodes.Length > 0 && sourceNodes[0].Parent != null &&
                    !String.IsNullOrEmpty(sourceNodes[0].Parent.NodeGUID))
                {
                    DataNode sourceDevice = sourceNodes[0].Parent;
                    DataNode[] cameraNodes = sourceDevice.Childs;
                    foreach (DataNode cameraNode in cameraNodes)
                    {
                        if (cameraNode.Type == CAMERA_NODE_TYPE)
                        {
                            sourceCameraPhysicalDevices[cameraNode.NodeGUID] = sourceDevice;
                        }
                    }
                }
                else
                {
                    m_logger.Warn("Could not find device corresponding to camera Guid : " + sourceCameraGuid);
                }

                // Every source GUID gets an entry, even one whose device was not found, and a
                // repeated GUID is added only once. The name falls back to the GUID when the
                // logical tree lacks the camera.
                if (!currentCameraToRecorderAssignments.ContainsKey(sourceCameraGuid))
                {
                    DataNode[] logicalNodes = logicalDevicesTree.DataNodeIndex.GetDataNodesByGuid(sourceCameraGuid);
                    string deviceName = (logicalNodes != null && logicalNodes.Length > 0) ? logicalNodes[0].NodeName : sourceCameraGuid;
                    KeyValuePair<string, List<int>> deviceNamAndAssignments = new KeyValuePair<string, List<int>>(deviceName, new List<int>());
                    currentCameraToRecorderAssignments.Add(sourceCameraGuid, deviceNamAndAssignments);
                }
            }

            Hashtable recorderToCamerasTable = null;
            // Recorder IDs come from the RECORDER tree in both modes, and NodeIDs that do not
            // parse as integers are skipped. In offline mode, only offline-table keys that also
            // appear here are looked up.
            DataNode[] recorderNodes = DeviceManager.Instance.GetTree(DeviceManager.RECORDER).Childs;
            ArrayList recorderIds = new ArrayList(recorderNodes.Length);
            foreach (DataNode recorderNode in recorderNodes)
            {
                int recID;
                if (int.TryParse(recorderNode.NodeID, out recID))
                {
                    recorderIds.Add(recID);
                }
            }


            recorderToCamerasTable = (DeviceManager.Instance.OfflineMode) ? GetCamerasFromOfflineRecorderTree() : ServicesManager.GetInstance().GetCamerasFromRecorders(recorderIds);
            foreach (int recorderId in recorderIds)
            {
                // The Hashtable indexer yields null for a recorder with no entry, and such
                // recorders are skipped.
                StringList camerasAssignedForCurrentRecorder = (StringList)recorderToCamerasTable[recorderId];
                if (camerasAssignedForCurrentRecorder != null)
                {
                    foreach (string cameraGuid in camerasAssignedForCurrentRecorder)
                    {
                        // Sibling cameras on the same devices as the requested ones are also
                        // recorded. These siblings are added to the out dictionary with their own
                        // names.
                        if (sourceCameraPhysicalDevices.ContainsKey(cameraGuid))
                        {
                            List<int> recordersForCurrentCamera;

                            if (currentCameraToRecorderAssignments.ContainsKey(cameraGuid))
                            {
                                KeyValuePair<string, List<int>> deviceNameAndAssignments = currentCameraToRecorderAssignments[cameraGuid];
                                recordersForCurrentCamera = deviceNameAndAssignments.Value;
                            }
                            else
                            {
                                recordersForCurrentCamera = new List<int>();

                                DataNode[] logicalNodes = logicalDevicesTree.DataNodeIndex.GetDataNodesByGuid(cameraGuid);
                                string deviceName = (logicalNodes != null && logicalNodes.Length > 0) ? logicalNodes[0].NodeName : cameraGuid;
                                KeyValuePair<string, List<int>> deviceNameAndAssignments = new KeyValuePair<string, List<int>>(deviceName, recordersForCurrentCamera);
                                currentCameraToRecorderAssignments.Add(cameraGuid, deviceNameAndAssignments);
                            }
                            // A recorder that lists the same camera twice is still stored once for
                            // that camera.
                            if (!recordersForCurrentCamera.Contains(recorderId))
                            {
                                recordersForCurrentCamera.Add(recorderId);
                            }
                        }
                    }
                }
            }

            Dictionary<string, List<int>> cameraToRecordersAssignments =
                    new Dictionary<string, List<int>>(currentCameraToRecorderAssignments.Count);
            //copying of camera to recorders assigned table to easy add/remove from each recorder list
            foreach (string cameraGuid in currentCameraToRecorderAssignments.Keys)
            {
                // Copying the lists keeps the operation below from changing the pre-operation
                // lists returned through the out parameter.
                cameraToRecordersAssignments[cameraGuid] =
                    new List<int>(currentCameraToRecorderAssignments[cameraGuid].Value);
            }

            foreach (string sourceCameraGuid in sourceCameraGuids) 
            {
                if (cameraToRecordersAssignments.ContainsKey(sourceCameraGuid))
                {
                    List<int> recordersForCamera = cameraToRecordersAssignments[sourceCameraGuid];
                    // Example with a camera on {1} and targets {2,3}: Append gives {1,2,3},
                    // Replace gives {2,3}, and Remove gives {}, because it clears every recorder
                    // and not only the targets. Undefined and any other value leave the list
                    // unchanged.
                    switch (operationType)
                    {
                        case DataNode.StateType.AppendToList:
                            {
                                AssignCameraToRecorders(recordersForCamera, targetRecorderIds);
                                break;
                            }
                        case DataNode.StateType.ReplaceInList:
                            {
                                recordersForCamera.Clear(); //remove all recorders and append target ones
                                AssignCameraToRecorders(recordersForCamera, targetRecorderIds);
                                break;
                            }
                        case DataNode.StateType.RemoveFromList:
                            {
                                recordersForCamera.Clear(); //remove all recorders
                                break;
                            }
                        case DataNode.StateType.Undefined:
                            {
                                m_logger.Debug("Skipping undefined operation for camera Guid : " + sourceCameraGuid);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                else
                {
                    m_logger.Warn("Could not find recorder assignments for camera Guid : " + sourceCameraGuid);
                }
            }

            // For each device, the recorders of all its camera children are merged without
            // duplicates. For example, cameras on {1,2} and {2,3} give {1,2,3}, a count of 3,
            // which is flagged when the limit is 2. A device already flagged is not checked again.
            foreach (string sourceCameraGuid in sourceCameraGuids)
            {
                if (sourceCameraPhysicalDevices.ContainsKey(sourceCameraGuid))
                {
                    DataNode sourceCameraDevice = sourceCameraPhysicalDevices[sourceCameraGuid];
                    string deviceGuid = sourceCameraDevice.NodeGUID;
                    if (!illegalDevices.ContainsKey(deviceGuid))
                    {
                        DataNode[] camerasForDevice = sourceCameraDevice.Childs;
                        List<int> recordersForDevice = new List<int>();
                        foreach (DataNode cameraNode in camerasForDevice)
                        {
                            if (cameraToRecordersAssignments.ContainsKey(cameraNode.NodeGUID))
                            {
                                List<int> recordersForCameras = cameraToRecordersAssignments[cameraNode.NodeGUID];
                                foreach (int recorderId in recordersForCameras)
                                {
                                    if (!recordersForDevice.Contains(recorderId))
                                    {
                                        recordersForDevice.Add(recorderId);
                                    }
                                }
                            }
                        }
                        //Check number of recorders for device
                        if (recordersForDevice.Count > BusinessLogicDalManager.Instance.MaxRecordersPerDevice)
                        {
                            illegalDevices.Add(deviceGuid, sourceCameraDevice);
                        }
                    }
                }
            }


            return illegalDevices;
        }
        //helper method
        private void AssignCameraToRecorders(List<int> recorderList, List<int> targetRecorderIds)
        {
            foreach (int newRecorder in targetRecorderIds)
            {
                if (!recorderList.Contains(newRecorder))
                {
                    recorderList.Add(newRecorder);
                }
            }
        }

        /// <summary>
        /// Builds the same recorder-ID-to-camera-GUIDs table that the live service path returns,
        /// using the offline recorder tree instead. A missing offline tree yields an empty table.
        /// Convert.ToInt32 throws on a NodeID that is not numeric.
        /// </summary>
        private Hashtable GetCamerasFromOfflineRecorderTree()
        {
            Hashtable recorderToCamerasTable = new Hashtable();
            DataNode recordersRootOffline = DeviceManager.Instance.GetTree(DeviceManager.RECORDER_OFFLINE);
            if (recordersRootOffline != null)
            {
                foreach (DataNode recorderNode in recordersRootOffline.Childs)
                {
                    int recorderId = Convert.ToInt32(recorderNode.NodeID);
                    StringList cameraGuids = recorderToCamerasTable[recorderId] as StringList;
                    if (cameraGuids == null)
                    {
                        cameraGuids = new StringList();
                        recorderToCamerasTable.Add(recorderId, cameraGuids);
                    }

                    // A DataNode in the Tag is treated as this recorder's backup. Each camera
                    // under the recorder is added to both lists, so it appears under the primary
                    // recorder ID and under the backup recorder ID.
                    DataNode backupNode = recorderNode.Tag as DataNode;
                    StringList cameraGuidsBackup = null;
                    if (backupNode != null)
                    {
                        int backupRecorderId = Convert.ToInt32(backupNode.NodeID);
                        // A backup ID that is already a key shares the existing camera list.
                        cameraGuidsBackup = recorderToCamerasTable[backupRecorderId] as StringList;
                        if (cameraGuidsBackup == null)
                        {
                            cameraGuidsBackup = new StringList();
                            recorderToCamerasTable.Add(backupRecorderId, cameraGuidsBackup);
                        }
                    }

                    foreach (DataNode cameraNode in recorderNode.Childs)
                    {
                        cameraGuids.Add(cameraNode.NodeGUID);
                        if (cameraGuidsBackup != null)
                        {
                            cameraGuidsBackup.Add(cameraNode.NodeGUID);
                        }
                    }

                }
            }
            return recorderToCamerasTable;
        }

        #endregion
    }
}
