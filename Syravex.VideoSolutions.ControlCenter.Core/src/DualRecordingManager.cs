/*
 * Keeps an in-memory cache of recorders and of dual recording groups, where each group pairs two
 * recorder IDs, and answers pairing questions from that cache. Initialize loads recorders, then
 * groups (stamping each recorder's GroupID), then camera-to-recorder assignments. It runs from the
 * lazily created singleton's constructor and must succeed before the partner lookup and the
 * cache-update handler do any work. JoinRecorders and SplitRecorders ask the recorder service to
 * change a pair, then update both dictionaries, refresh camera assignments and related caches, and
 * raise RecorderGroupChangedEvent. Members that lock both dictionaries take the groups lock before
 * the recorders lock. Failover checks combine each recorder's failover flag with failover group
 * IDs read through a second data access manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Security.AccessControl;

using System.Data.SqlClient;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Singleton that owns the recorder and group caches; create it only through Instance, since
    /// the constructor is protected.
    /// </summary>
    public class DualRecordingManager
    {
        /// <summary>
        /// Size every group array must have to be copied out by DualRecordingGroups or matched by
        /// GetDualRecordingGroupID; for example, an array of three IDs is skipped there.
        /// </summary>
        public static readonly int cNumRecordersPerGroup = 2;

        // A local variable for a singleton.
        private static DualRecordingManager m_instance = null;

        // A temporary variable which is used during the locking mechanisme for thread safe operations.
        private static Object m_lock = new Object();

        // Business Logic Recorder service
        private static IRecorder m_recorderService = null;

        /// <summary>
        /// Shared by all members, including the warnings logged when cached IDs do not line up with
        /// each other.
        /// </summary>
        protected static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Becomes true only after all three loads in Initialize finish without throwing; it is
        /// never reset, so a failed Initialize leaves the partner lookup and the cache-update
        /// handler inert until Initialize is called again and succeeds.
        /// </summary>
        private bool m_isInitialized;

        /// <summary>
        /// Parameterless notification; subscribers must re-read whatever they need from the
        /// manager.
        /// </summary>
        public delegate void RecorderGroupChangedEventHandler();
        /// <summary>
        /// Raised synchronously on the caller's thread after a successful join or split and by
        /// SendDualRecordingEvents.
        /// </summary>
        public event RecorderGroupChangedEventHandler RecorderGroupChangedEvent;

        // collection of Recorders, Recorder groups and their cameras as acquired from the DB!!!
        protected Dictionary<int, BusinessObjectRecorder> m_boRecorders = new Dictionary<int, BusinessObjectRecorder>();
        /// <summary>
        /// Maps a group ID to the recorder IDs in that group; it also serves as the lock object,
        /// taken before the m_boRecorders lock wherever both are held.
        /// </summary>
        protected Dictionary<int, int[]> m_dualRecordingGroups = new Dictionary<int, int[]>();

        /// <summary>
        /// Loads the caches before subscribing to recorder cache updates, so the handler never sees
        /// an uninitialized cache on account of ordering alone.
        /// </summary>
        protected DualRecordingManager()
        {
            // Exceptions are logged inside Initialize, so construction still completes when the
            // database load fails.
            Initialize();
            // Attaches the handler that reloads recorders when the services manager reports a
            // recorder this cache does not hold.
            ServicesManager.GetInstance().RecorderCacheUpdatedEvent += new ServicesManager.RecorderCacheUpdatedEventHandler(DualRecordingManager_RecorderCacheUpdatedEvent);
        }

        public static DualRecordingManager Instance
        {
            get
            {
                // The single lock makes creation and the service lookup happen once even with
                // concurrent callers; the first access also runs the whole database load inside
                // this lock.
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new DualRecordingManager();
                    }

                    // Checked on every access, so if the service lookup returned null it is
                    // retried on the next call to Instance rather than staying empty.
                    if (m_recorderService == null)
                    {
                        // The service is requested through the IService type and then cast,
                        // because JoinRecorders and SplitRecorders call it through IRecorder.
                        IService recorderService = (IService)ServiceFactory.GetService(typeof(IService), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
                        if (recorderService != null)
                            m_recorderService = (IRecorder)recorderService;
                    }
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Returns a snapshot, so callers can read or change it without holding any lock and
        /// without affecting the cache.
        /// </summary>
        public Dictionary<int, int[]> DualRecordingGroups
        {
            get
            {
                Dictionary<int, int[]> recordingGroups = new Dictionary<int, int[]>();
                int[] recorders;

                // Holding the groups lock during the copy keeps JoinRecorders or a reload from
                // changing the dictionary while it is being enumerated.
                lock (m_dualRecordingGroups)
                {
                    foreach (int groupID in m_dualRecordingGroups.Keys)
                    {
                        recorders = m_dualRecordingGroups[groupID];
                        // Only well-formed pairs are copied; for example, group 7 holding {3, 4}
                        // comes out as a new array {3, 4}, while a null array or one with three
                        // IDs is logged and left out.
                        if (recorders != null && recorders.Length == cNumRecordersPerGroup)
                        {
                            // A new array is built so later changes to the returned value cannot
                            // reach the cached group.
                            recordingGroups.Add(groupID, new int[] { recorders[0], recorders[1] });
                        }
                        else
                        {
                            m_logger.Warn("DualRecordingGroups property: invalid list of recorders for group ID: " + groupID + " ... skipping.");
                        }
                    }
                }
                return recordingGroups;
            }
        }

        /// <summary>
        /// The data access manager fills the passed dictionary in place, so the same instance stays
        /// the lock object used everywhere else.
        /// </summary>
        private void GetRecordersFromDB()
        {
            lock (m_boRecorders)
            {
                BusinessLogicDalManager.Instance.GetRecorderBusinessObjects(m_boRecorders);
            }
        }

        /// <summary>
        /// Rebuilds each cached recorder's camera list from the camera manager's camera objects;
        /// recorders must already be loaded, which is why Initialize calls this last.
        /// </summary>
        private void GetCameraToRecorderAssignmentsFromDB()
        {
            // Read before taking the recorders lock, so the camera manager is never called while
            // this lock is held.
            List<BusinessObjectCamera> cameras = CameraManager.Instance.BusinessObjectCameras;

            lock (m_boRecorders)
            {
                // Every recorder's assignments are cleared first so that assignments no longer
                // present on any camera do not survive the rebuild.
                foreach (BusinessObjectRecorder recorder in m_boRecorders.Values)
                {
                    recorder.ClearAllCameraAssignments();
                }

                foreach (BusinessObjectCamera camera in cameras)
                {
                    // Cameras without a GUID are skipped entirely and get no assignment on any
                    // recorder.
                    if (camera.GUID != null)
                    {
                        List<int> recorderAssignments = camera.RecorderAssignments;
                        if (recorderAssignments != null)
                        {
                            foreach (int recorderID in recorderAssignments)
                            {
                                if (m_boRecorders.ContainsKey(recorderID))
                                {
                                    BusinessObjectRecorder recorder = m_boRecorders[recorderID];
                                    // A false return from AssignCamera is logged and the remaining
                                    // assignments are still processed.
                                    if (!recorder.AssignCamera(camera))
                                    {
                                        m_logger.Warn("GetCameraToRecorderAssignmentsFromDB: unknown camera: " + camera.Name + " ... skipping");
                                    }
                                }
                                else
                                {
                                    // Assignments to recorder IDs not in the cache are logged and
                                    // dropped, so a camera can end up on fewer recorders than its
                                    // list names.
                                    m_logger.Warn("GetCameraToRecorderAssignmentsFromDB: unknown recorder ID: " + recorderID + " ... skipping");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads groups and then writes each group ID onto the matching cached recorder's GroupID,
        /// which GetRecorderIdOfOtherRecorderInDualRecordingGroup later relies on; recorders must
        /// already be loaded.
        /// </summary>
        private void GetDualRecordingGroupsFromDB()
        {
            int[] recorders;

            lock (m_dualRecordingGroups)
            {
                // Filled in place while the groups lock is held, so no reader sees a half-loaded
                // dictionary.
                BusinessLogicDalManager.Instance.GetAllRecorderGroups(m_dualRecordingGroups);

                // Taken inside the groups lock, which is the nesting order the other members
                // follow.
                lock (m_boRecorders)
                {
                    foreach (int groupID in m_dualRecordingGroups.Keys)
                    {
                        recorders = m_dualRecordingGroups[groupID];
                        if (recorders != null)
                        {
                            foreach (int recorderID in recorders)
                            {
                                if (m_boRecorders.ContainsKey(recorderID))
                                {
                                    BusinessObjectRecorder recorder = m_boRecorders[recorderID];
                                    recorder.GroupID = groupID;
                                }
                                else
                                {
                                    // A group may name a recorder that is not cached; that member
                                    // simply gets no GroupID.
                                    m_logger.Warn("GetDualRecordingGroupsFromDB: unknown recorder ID <" + recorderID + "> detected ... skipping.");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the group in the database first and touches the cache only when that succeeds;
        /// on failure the cache is left as it was and false is returned.
        /// </summary>
        private bool RemoveDualRecordingGroupFromDB(int dualRecordingGroupID)
        {
            bool result = BusinessLogicDalManager.Instance.RemoveRecorderGroup(dualRecordingGroupID);
            if (result)
            {
                lock (m_dualRecordingGroups)
                {
                    // A successful database delete for a group that is not cached still returns
                    // true and changes nothing locally.
                    if (m_dualRecordingGroups.ContainsKey(dualRecordingGroupID))
                    {
                        int[] recorders = m_dualRecordingGroups[dualRecordingGroupID];
                        if (recorders != null)
                        {
                            lock (m_boRecorders)
                            {
                                foreach (int recorderID in recorders)
                                {
                                    if (m_boRecorders.ContainsKey(recorderID))
                                    {
                                        BusinessObjectRecorder recorder = m_boRecorders[recorderID];
                                        // Clearing GroupID marks the recorder as ungrouped for the
                                        // partner lookup.
                                        recorder.GroupID = null;
                                    }
                                    else
                                    {
                                        m_logger.Warn("RemoveDualRecordingGroupFromDB: unknown recorder ID <" + recorderID + "> detected ... skipping.");
                                    }
                                }
                            }
                        }
                        // Removed after the recorders are cleared, while the groups lock is still
                        // held, so no reader sees the group without its members being released.
                        m_dualRecordingGroups.Remove(dualRecordingGroupID);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the ID of an existing cached group for the same two recorders in either order;
        /// otherwise asks the database to create one, and returns null when neither yields an ID.
        /// </summary>
        private int? CreateDualRecordingGroupInDB(int recorder1ID, int recorder2ID)
        {
            int? groupID = GetDualRecordingGroupID(recorder1ID, recorder2ID);
            if (!groupID.HasValue)
            {
                // Reached only when no cached group matches, so the same pair is never created
                // twice from this cache.
                groupID = BusinessLogicDalManager.Instance.CreateRecorderGroup(recorder1ID, recorder2ID);
            }

            if (groupID.HasValue)
            {
                // Only the recorders' GroupID is set here; the groups dictionary is not updated by
                // this method.
                lock (m_boRecorders)
                {
                    // Recorders missing from the cache are skipped without a warning, unlike the
                    // other cache updates.
                    if (m_boRecorders.ContainsKey(recorder1ID))
                    {
                        BusinessObjectRecorder recorder = m_boRecorders[recorder1ID];
                        recorder.GroupID = (int)groupID;
                    }

                    if (m_boRecorders.ContainsKey(recorder2ID))
                    {
                        BusinessObjectRecorder recorder = m_boRecorders[recorder2ID];
                        recorder.GroupID = (int)groupID;
                    }
                }
            }
            return groupID;
        }

        /// <summary>
        /// check if any of the cameras assigned to a recorder dont' support dual recording
        /// </summary>
        /// <param name="recorderNode"></param>
        /// <returns>if any of the cameras assigned to a recorder dont' support dual recording this will return theamount of camera which are not allowed to dual record. zero is empty</returns>
        public List<DataNode> GetCamerasNotSupportingDualRecording(DataNode recorderNode)
        {
            // Stays null for a null recorder node; otherwise it is a list that is empty when every
            // camera supports dual recording.
            List<DataNode> result = null;
            if (recorderNode != null)
            {
                result = new List<DataNode>();
                foreach (DataNode camNode in recorderNode.Childs)
                {
                    // A camera counts as supporting dual recording unless the database says
                    // otherwise, so missing tags or a missing device parent GUID never add it to
                    // the result.
                    bool bDual = true;
                    // Each child's Tag points to a camera node whose own Tag points to the device
                    // node; the device node's parent carries the GUID used in the query.
                    DataNode camDataNode = camNode.Tag as DataNode;
                    DataNode deviceDataNode = camDataNode != null ? camDataNode.Tag as DataNode : null;
                    if (deviceDataNode != null)
                    {
                        string deviceGuid = deviceDataNode.Parent != null ? deviceDataNode.Parent.NodeGUID : null;
                        if (!string.IsNullOrEmpty(deviceGuid))
                        {
                            // Each camera is checked with its own database call, so cost grows
                            // with the number of child nodes.
                            bDual = BusinessLogicDalManager.Instance.IsCameraSupportingDualRecording(deviceGuid, deviceDataNode.NodeGUID);
                        }
                    }
                    if (!bDual)
                        result.Add(camNode);
                }
            }
            return result;
        }

        /// <summary>
        /// Split two recording servers from a Dual Recording Group Pair.
        /// </summary>
        /// <param name="recorderThatKeepsCameras">The recorder keeping the cameras</param>
        /// <param name="recorderThatLosesCameras">The recorder that gets the cameras removed</param>
        /// <param name="deviceName">The device name of the recorderThatLosesCameras</param>
        /// <param name="recorderName">The name of the recorderThatLosesCameras recording server in the NDR</param>
        /// <returns>True when success</returns>
        public bool SplitRecorders(int recorderThatKeepsCameras, int recorderThatLosesCameras, out string deviceName, out string recorderName)
        {
            // Stays false unless the service reports success; the catch below returns false
            // directly.
            bool succeeded = false;
            // The out parameters are set before anything can fail, so callers always get non-null
            // strings even when false is returned.
            deviceName = recorderName = "";

            try
            {
                // The group is looked up only in the local cache; a pair that is missing there
                // returns true without contacting the service.
                int? dualGroupID = Instance.GetDualRecordingGroupID(recorderThatKeepsCameras, recorderThatLosesCameras);
                if (!dualGroupID.HasValue)
                    return true;   // Group already removed or does not exist, nothing to do...

                // The service fills the device and recorder names by reference; they are only
                // meaningful when it succeeds.
                succeeded = m_recorderService.SplitRecorders(dualGroupID.Value, recorderThatKeepsCameras, recorderThatLosesCameras, ref deviceName, ref recorderName);

                if (succeeded)
                {
                    int[] recorders;
                    bool removed;
                    // The cache is read and changed under the m_dualRecordingGroups and
                    // m_boRecorders locks, in the same order as the other members.
                    lock (m_dualRecordingGroups)
                    {
                        // The cache may already have dropped the group, for example after a
                        // reload; in that case no refresh or event follows, although the service
                        // call is still reported as a success.
                        removed = m_dualRecordingGroups.TryGetValue(dualGroupID.Value, out recorders);
                        if (removed)
                        {
                            // Remove from the cache
                            m_dualRecordingGroups.Remove(dualGroupID.Value);
                            if (recorders != null)
                            {
                                lock (m_boRecorders)
                                {
                                    // Recorders missing from the cache are skipped.
                                    foreach (int recorderID in recorders)
                                    {
                                        if (m_boRecorders.ContainsKey(recorderID))
                                            m_boRecorders[recorderID].GroupID = null;
                                    }
                                }
                            }
                        }
                    }
                    // Follow-up work runs outside both locks so that event handlers and other
                    // managers cannot run while this manager's locks are held.
                    if (removed)
                    {
                        
                        // Redo the camera assignments
                        CameraManager.Instance.RefreshCameraToRecorderAssignments();

                        // Raised after the camera assignments are refreshed, so subscribers see
                        // the post-split assignments.
                        if (RecorderGroupChangedEvent != null) RecorderGroupChangedEvent();

                        // Runs after the event so cameras and the services manager's group links
                        // and recorder names are rebuilt from the new assignments.
                        CameraController.Instance.FetchCameras();
                        DeviceManager.Instance.ServicesManager.UpdateCacheGroupsLinks();
                        DeviceManager.Instance.ServicesManager.RefreshRecorderNamesFromCameraAssignment();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including from the follow-up refreshes after a successful service
                // call, is reported to the UI and turns into false.
                UIExceptionManager.PublishNow(this, ex);
                return false;
            }

            return succeeded;
        }

        /// <summary>
        /// Broadcast that the Dual Recorders have been changed.
        /// Warning: This will call all subscribed classes that the Dual Recorders have changed... 
        /// this is ammo for a full cache refresh on the categorybuilder which is a timeintensive task and is asynchrone to this event!!!
        /// </summary>
        public void SendDualRecordingEvents()
        {
            // Raises the event on demand without changing any cache; with no subscribers nothing
            // happens.
            if (RecorderGroupChangedEvent != null) RecorderGroupChangedEvent();
        }

        /// <summary>
        /// Join two recording servers into a Dual Recording Group Pair.
        /// </summary>
        /// <param name="recorderId1">The recorderID of the first recorder of the pair</param>
        /// <param name="recorderId2">The recorderID of the second recorder of the pair</param>
        /// <param name="deviceName">The device name of the second recorder of the pair</param>
        /// <param name="recorderName">The name of the second recorderID in the NDR</param>
        /// <returns>True when a group was created</returns>
        public bool JoinRecorders(int recorderId1, int recorderId2, out string deviceName, out string recorderName)
        {
            // The out parameters always leave as non-null strings, even when an exception is
            // caught.
            deviceName = recorderName = "";
            int? dualGroupID;

            try
            {
                // The service returns the new group's ID, or null when no group was created; in
                // that case the cache and the events are left untouched.
                dualGroupID = m_recorderService.JoinRecorders(recorderId1, recorderId2, ref deviceName, ref recorderName);

                if (dualGroupID.HasValue)
                {
                    // Update the cache
                    lock (m_dualRecordingGroups)
                    {
                        // The indexer either adds the group or overwrites a cached group with the
                        // same ID, storing the recorders in the order given.
                        m_dualRecordingGroups[(int)dualGroupID] = new int[] { recorderId1, recorderId2 };
                        lock (m_boRecorders)
                        {
                            // These lookups use the indexer directly, so a recorder ID missing
                            // from the cache throws here and the catch below returns false.
                            m_boRecorders[recorderId1].GroupID = dualGroupID;
                            m_boRecorders[recorderId2].GroupID = dualGroupID;
                        }
                    }

                    // Redo the camera assignments
                    CameraManager.Instance.RefreshCameraToRecorderAssignments();

                    if (RecorderGroupChangedEvent != null) RecorderGroupChangedEvent();

                    CameraController.Instance.FetchCameras();
                    DeviceManager.Instance.ServicesManager.UpdateCacheGroupsLinks();
                    DeviceManager.Instance.ServicesManager.RefreshRecorderNamesFromCameraAssignment();
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
                return false;
            }

            // Reached only when no exception was thrown, so true means the service created a group
            // and every refresh above ran.
            return dualGroupID.HasValue;
        }

        /// <summary>
        /// Matches the pair in either order; for example, asking for (4, 3) finds group 7 holding
        /// {3, 4}. The scan is linear over all cached groups and returns the first match.
        /// </summary>
        public int? GetDualRecordingGroupID(int recorder1ID, int recorder2ID)
        {
            int? result = null;

            lock (m_dualRecordingGroups)
            {
                foreach (int groupID in m_dualRecordingGroups.Keys)
                {
                    int[] recorders = m_dualRecordingGroups[groupID];
                    // Entries that are null or not exactly two recorders long can never match.
                    if (recorders != null && recorders.Length == cNumRecordersPerGroup)
                    {
                        if (((recorder1ID == recorders[0]) && (recorder2ID == recorders[1]))
                            || ((recorder1ID == recorders[1]) && (recorder2ID == recorders[0])))
                        {
                            result = groupID;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the partner of a recorder by scanning the group arrays; for example, with group
        /// 7 holding {3, 4}, asking for 4 returns 3, and an ungrouped recorder gives null.
        /// </summary>
        public int? GetDualRecorderID(int recorderID)
        {
            int? result = null;

            lock (m_dualRecordingGroups)
            {
                foreach (int groupID in m_dualRecordingGroups.Keys)
                {
                    int[] recorders = m_dualRecordingGroups[groupID];
                    // Arrays with more than two entries are accepted here, but only their first
                    // two positions are compared, so for {3, 4, 5} asking for 5 yields null.
                    if (recorders != null && recorders.Length >= cNumRecordersPerGroup)
                    {
                        if (recorderID == recorders[0])
                        {
                            result = recorders[1];
                            break;
                        }
                        else if (recorderID == recorders[1])
                        {
                            result = recorders[0];
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike GetDualRecorderID, this starts from the recorder's cached GroupID and then reads
        /// that group, so it depends on the GroupID stamping done by the loads, JoinRecorders and
        /// SplitRecorders.
        /// </summary>
        public int? GetRecorderIdOfOtherRecorderInDualRecordingGroup(int recorderID)
        {
            int? result = null;
            // Before a successful Initialize it returns null and logs an error instead of reading
            // caches that may be partly filled.
            if (m_isInitialized)
            {
                // The groups lock is taken before the recorders lock here, in the same order as
                // GetDualRecordingGroupsFromDB.
                lock (m_dualRecordingGroups)
                lock (m_boRecorders)
                {
                    if (m_boRecorders.ContainsKey(recorderID))
                    {
                        BusinessObjectRecorder recorder = m_boRecorders[recorderID];
                        if (recorder != null)
                        {
                            int? dualRecordingGroupID = recorder.GroupID;
                            if (dualRecordingGroupID != null)
                            {
                                // The groups lock is already held by this thread, and C# locks are
                                // re-entrant, so taking it again here does not block.
                                lock (m_dualRecordingGroups)
                                {
                                    if (m_dualRecordingGroups.ContainsKey((int)dualRecordingGroupID))
                                    {
                                        int[] recorderGroup = m_dualRecordingGroups[(int)dualRecordingGroupID];
                                        if (recorderGroup != null)
                                        {
                                            // Returns the first ID that differs from the one asked
                                            // for; for a group {5, 9} queried with 5 this is 9.
                                            foreach (int rID in recorderGroup)
                                            {
                                                if (rID != recorderID)
                                                {
                                                    result = rID;
                                                    break;

                                                }
                                            }
                                            // Reached when every entry equals the queried ID, for
                                            // example {5, 5}; the result stays null and a warning
                                            // is logged.
                                            if (result == null)
                                            {
                                                m_logger.Warn("GetRecorderIdOfOtherRecorderInGroup (<" + recorderID + ">): m_dualRecordingGroups[(int)<" + dualRecordingGroupID + ">] did not contain any valid recorder ID! !!!");
                                            }
                                        }
                                        else
                                        {
                                            m_logger.Warn("GetRecorderIdOfOtherRecorderInGroup (<" + recorderID + ">): m_dualRecordingGroups[(int)<" + dualRecordingGroupID + ">] returned null !!!");
                                        }
                                    }
                                    else
                                    {
                                        m_logger.Warn("GetRecorderIdOfOtherRecorderInGroup: unknown dual recording group ID <" + dualRecordingGroupID + "> detected ... skipping.");
                                    }
                                }
                            }
                            else
                            {
                                // A recorder with no GroupID is an ordinary ungrouped recorder, so
                                // it is logged only at debug level and null is returned.
                                m_logger.Debug("GetRecorderIdOfOtherRecorderInGroup (<" + recorderID + ">): dualRecordingGroupID has no value !! for Business Object Recorder ID  <" + recorderID + "> ");  // this is allowed !!
                            }
                        }
                        else
                        {
                            m_logger.Warn("GetRecorderIdOfOtherRecorderInGroup: unknown Business Object Recorder ID <" + recorderID + "> detected ... skipping.");
                        }
                    }
                    else
                    {
                        m_logger.Warn("GetRecorderIdOfOtherRecorderInGroup: unknown recorder ID <" + recorderID + "> detected ... skipping.");
                    }
                }
            }
            else
            {
                m_logger.Error("GetRecorderIdOfOtherRecorderInGroup (<" + recorderID + ">): m_isInitialized is not initialized.");
            }
            
            return result;
        }

        /// <summary>
        /// Order matters: groups stamp GroupID on recorders that must already be loaded, and camera
        /// assignments are rebuilt last. The method is public, so it can be rerun to reload all
        /// three caches.
        /// </summary>
        public void Initialize()
        {
            try
            {
                GetRecordersFromDB();
                GetDualRecordingGroupsFromDB();
                GetCameraToRecorderAssignmentsFromDB();
                m_isInitialized = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, leaving m_isInitialized unchanged, so
                // callers of Instance never see this exception.
                m_logger.Error("DualRecordingManager: failed to Initialize", ex);
            }
        }

        /// <summary>
        /// Check if recorders are part of same group in RDB (failover group)
        /// </summary>
        /// <param name="firstRecorderID"></param>
        /// <param name="secondRecorderID"></param>
        /// <returns></returns>
        public bool AreRecordersPartOfSameFailoverGroup(int firstRecorderID, int secondRecorderID)
        {
            // Any exception is logged and treated as "not in the same group".
            bool partOfSameFailOverGroup = false;
            try
            {
                VulcanSdkDalManager dalManager = VulcanSdkDalManager.Instance;
                int firstRecorderIDgroup = dalManager.GetRecorderFailOverGroupID(firstRecorderID);
                int secondRecorderIDgroup = dalManager.GetRecorderFailOverGroupID(secondRecorderID);

                // Two recorders count as being in the same failover group whenever the data access
                // manager returns equal group IDs for them; no other check is made.
                if (firstRecorderIDgroup == secondRecorderIDgroup)
                {
                    partOfSameFailOverGroup = true;
                }
            }
            catch (Exception exception)
            {
                m_logger.Error("AreRecordersPartOfSameFailoverGroup: failed.", exception);
                partOfSameFailOverGroup = false;
            }
            return partOfSameFailOverGroup;
        }
        
        /// <summary>
        /// Returns false if one of the recorders allows failover and the other recorder is part of the same failover group
        /// </summary>
        /// <param name="firstRecorderID"></param>
        /// <param name="secondRecorderID"></param>
        /// <returns></returns>
        public bool CanCombineRecorderIDs(int firstRecorderID, int secondRecorderID)
        {
            // Combining is allowed by default; only recorders where at least one allows failover
            // go on to the group comparison.
            bool allowCombine = true;
            try
            {
                VulcanSdkDalManager dalManager = VulcanSdkDalManager.Instance;
                if (dalManager.RecorderAllowsFailOver(firstRecorderID) || dalManager.RecorderAllowsFailOver(secondRecorderID))
                {
                    // With failover involved, the pair may combine only when the two recorders are
                    // in different failover groups.
                    allowCombine = !(AreRecordersPartOfSameFailoverGroup(firstRecorderID, secondRecorderID));
                }
            }
            catch (Exception exception)
            {
                m_logger.Error("CanCombineRecorderIDs: failed.", exception);
                // A failure while reading the failover flags blocks the combination.
                allowCombine = false;
            }
            return (allowCombine);
        }

        /// <summary>
        /// Converts both nodes' NodeID values to ints and defers to CanCombineRecorderIDs; a null
        /// node or an ID that cannot be converted ends in the catch and gives false.
        /// </summary>
        public bool CanCombineRecorderDataNodes(DataNode firstRecorder, DataNode secondRecorder)
        {
            bool allowCombine = true;
            try
            {
                int firstRecorderID = Convert.ToInt32(firstRecorder.NodeID);
                int secondRecorderID = Convert.ToInt32(secondRecorder.NodeID);
            
                allowCombine = CanCombineRecorderIDs(firstRecorderID, secondRecorderID);
            }
            catch (Exception exception)
            {
                m_logger.Error("CanCombineRecorderDataNodes: failed.", exception);
                allowCombine = false;
            }
            return (allowCombine);
        }

        /// <summary>
        /// Gives true when the recorder has no partner, which also covers the not-initialized and
        /// unknown-recorder cases where the lookup returns null.
        /// </summary>
        public bool IsFailoverRecorderCombinedAndPartOfSameFailOverGroup(int recorderID)
        {
            // - If this Failover IS NOT combined with another recorder this statement is true.
            // - If this Failover IS combined with another recorder, we need to check if that recorder 
            //   is part of the same FailOverGroup. If this is true, this statement is TRUE.
            //   So this statement is FALSE (avoid FailOver data to another FailOver device).
            // If this Failover is combined with another recorder and these recorders ARE NOT part of the same
            // FailOverGroup this is also FALSE (allow FailOver data to a FailOver device).
            bool combinedAndPartOfSameFailOverGroup = true;

            // Check if recorders are combined
            int? otherRecorderID = GetRecorderIdOfOtherRecorderInDualRecordingGroup(recorderID);
            // With a partner, the result is true only when the two recorders are in different
            // failover groups, including when the failover-group check fails and reports false.
            if (otherRecorderID != null)
            {
                // These Failover Recorders ARE combined. Check if they are part of the same
                // FailOverGroup. 
                combinedAndPartOfSameFailOverGroup = !(AreRecordersPartOfSameFailoverGroup(recorderID, (int)otherRecorderID));
            }
            return combinedAndPartOfSameFailOverGroup;
        }

        /// <summary>
        /// Get recorder assignment IDs and Names for particular camera.
        /// </summary>
        /// <param name="cameraID"></param>
        /// <returns></returns>
        public SortedDictionary<string, int?> GetAllRecorderAssignmentsForCamera(int cameraID)
        {
            // Keyed by recorder name, so entries come out sorted by name and two recorders with
            // the same name keep only the last one read.
            SortedDictionary<string, int?> result = new SortedDictionary<string, int?>();
            // The assignment list is fetched before taking the recorders lock, so the camera
            // manager is never called while the lock is held.
            List<int> recorders = CameraManager.Instance.GetRecorderAssignmentsForCamera(cameraID);

            if (recorders != null)
            {
                lock (m_boRecorders)
                {
                    foreach (int rID in recorders)
                    {
                        // Recorders not in the cache, or with an empty or null name, are logged
                        // and left out rather than added under an empty key.
                        BusinessObjectRecorder recorder = m_boRecorders.ContainsKey(rID) ? m_boRecorders[rID] : null;
                        if (recorder != null && !string.IsNullOrEmpty(recorder.Name))
                        {
                            string recorderName = recorder.Name;
                            result[recorderName] = recorder.ID;
                        }
                        else
                        {
                            m_logger.Warn("GetAllRecorderAssignmentsForCamera: invalid recorder info detected for cameraID : " + cameraID + " ... skipping.");
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get recorder IDs for all other recorder assignments for particular camera.
        /// </summary>
        /// <param name="cameraID"></param>
        /// <param name="recorderID"></param>
        /// <returns></returns>
        public SortedDictionary<string, int?> GetAllOtherRecorderAssignmentsForCamera(int cameraID, int recorderID)
        {
            // Same as GetAllRecorderAssignmentsForCamera except that the recorder passed in is
            // left out; for assignments {3, 4, 5} and recorderID 4, only the names of 3 and 5 are
            // returned.
            SortedDictionary<string, int?> result = new SortedDictionary<string, int?>();
            List<int> recorders = CameraManager.Instance.GetRecorderAssignmentsForCamera(cameraID);

            if (recorders != null)
            {
                lock (m_boRecorders)
                {
                    foreach (int rID in recorders)
                    {
                        if (rID != recorderID)
                        {
                            BusinessObjectRecorder recorder = m_boRecorders.ContainsKey(rID) ? m_boRecorders[rID] : null;
                            if (recorder != null && !string.IsNullOrEmpty(recorder.Name))
                            {
                                string recorderName = recorder.Name;
                                result[recorderName] = recorder.ID;
                            }
                            else
                            {
                                m_logger.Warn("GetAllOtherRecorderAssignmentsForCamera: invalid recorder info detected for cameraID : " + cameraID + " ... skipping.");
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string for a recorder not in the cache; a cached recorder's Name is
        /// returned as stored.
        /// </summary>
        public string GetRecorderName(int recorderID)
        {
            string result = string.Empty;
            lock (m_boRecorders)
            {
                if (m_boRecorders.ContainsKey(recorderID))
                {
                    result = m_boRecorders[recorderID].Name;
                }
            }
            return result;
        }

        /// <summary>
        /// Reacts to the services manager's recorder cache update by reloading recorders from the
        /// database when that cache lists any recorder ID this cache lacks; groups and camera
        /// assignments are not reloaded.
        /// </summary>
        private void DualRecordingManager_RecorderCacheUpdatedEvent()
        {
            // Updates arriving before a successful Initialize are ignored.
            if (m_isInitialized)
            {
                RecordersDS newRecorders = ServicesManager.GetInstance().RecorderCacheList;
                if (newRecorders != null)
                {
                    foreach (RecordersDS.RecordersRow newRecorder in newRecorders.Recorders)
                    {
                        try
                        {
                            bool bInitializeNeeded = false;
                            int recorderId = newRecorder.ComputerId;
                            // The lock is held only for the lookup and released before the reload,
                            // which takes it again inside GetRecordersFromDB.
                            lock (m_boRecorders)
                            {
                                bInitializeNeeded = !m_boRecorders.ContainsKey(recorderId);
                            }
                            if (bInitializeNeeded)
                            {
                                GetRecordersFromDB();
                                // One reload covers every missing recorder, so the scan stops at
                                // the first unknown ID.
                                break;
                            }
                        }
                        catch (Exception exc)
                        {
                            // An error on one row is logged and the scan moves on to the next row.
                            m_logger.Warn("DualRecordingManager_RecorderCacheUpdatedEvent exception.", exc);
                        }
                    }
                }
            }
        }
    }
}
