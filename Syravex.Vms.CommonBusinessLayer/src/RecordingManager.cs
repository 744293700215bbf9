/*
 * Coordinates recording work between the recording data layer and per-recorder services that
 * ServiceFactory looks up by name. RetrieveRecorders lists recorders from the data layer and asks
 * each one's "RecorderServiceInfo_<id>" service for its disks. Event and manual recording requests
 * go to "LvmRecorderAdapter_<id>" adapters, one for each recorder that the
 * RecorderStatusManagerService reports for the camera. Manual recordings are stored through the
 * shared m_recordingTasksDM as one task with one item per recorder-side task GUID. StopRecording
 * depends on those items, which StartManualRecording creates and the dual-recording methods
 * extend, to know which recorders to stop.
 */
using schemas.syravex.com._2010._04._12.NextivaWS;
using System;
using System.Collections.Generic;
using System.Text;
using Syravex.Logging;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.Vms.CommonBusinessLayer.Exceptions;
using Syravex.Vms.CommonBusinessLayer.Helpers;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Adapters.Services.RecorderManager.Common;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Recorder.Common;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Vms.CommonBusinessLayer
{
    public class RecordingManager
    {
        /// <summary>
        /// Joined with a recorder's numeric ID to name its storage-info service, e.g. ID 7 gives
        /// "RecorderServiceInfo_7".
        /// </summary>
        private const string m_servicePrefix = "RecorderServiceInfo_";

        /// <summary>
        /// Builds one RecorderInfo per recorder that matches the filter. A recorder whose storage
        /// query throws is still returned, marked unreachable, so one bad recorder does not fail
        /// the whole list.
        /// </summary>
        public List<RecorderInfo> RetrieveRecorders(RecorderSearchFilter _searchFilter)
        {
            BusinessLayer.SystemLogger.Debug("RecordingManager->RetrieveRecorders");

            // Every returned recorder and disk is tagged with this local site ID; no other site is
            // consulted.
            string localSite = Syravex.VideoSolutions.ConfigurationSettings.GetConfigurationSettings().SiteInfo.SiteID;
            List<RecorderInfo> details = new List<RecorderInfo>();

            Recording recordingDM = new Recording(Security.GetAuthenticationToken());

            // The data layer takes a DTO filter, so the caller's search filter is converted first.
            DTOFilter<RecorderDTO> dtoFilter = SearchFilterUtils.ToDtoFilter(_searchFilter);

            List<RecorderDTO> recorderDTOList = recordingDM.GetRecorders(dtoFilter);
            foreach (RecorderDTO dto in recorderDTOList)
            {
                // IsReachable starts false and becomes true only after the storage query below
                // completes without an exception.
                RecorderInfo recorder = new RecorderInfo()
                {
                    ResourceID = dto.ID.ToString(),
                    Name = dto.RecorderName,
                    Description = dto.RecorderDescription,
                    IPAddress = dto.IPAddress,
                    SiteResourceID = localSite,
                    IsReachable = false
                };

                string recorderName = m_servicePrefix + dto.ID.ToString();
                IRecorderInfo recInfo = (IRecorderInfo)ServiceFactory.GetService(typeof(IRecorderInfo), recorderName);
                // HardDisks is created before the try, so an unreachable recorder still carries an
                // empty list rather than null.
                recorder.HardDisks = new List<HardDiskInfo>();

                try
                {
                    // The storage call runs through ExecutionProtection, and any exception that
                    // comes out of it lands in the catch below.
                    RecorderDiskInfo[] disks = Syravex.Vms.CommonBusinessLayer.Helpers.ExecutionProtection.Execute(() => recInfo.GetStorageDiskInfo());
                    foreach (RecorderDiskInfo info in disks)
                    {
                        recorder.HardDisks.Add(new HardDiskInfo()
                                                {
                                                    ResourceID = Guid.NewGuid().ToString(),
                                                    AvailableBytes = info.AvailableBytes,
                                                    Failed = info.Failed,
                                                    Offline = info.Offline,
                                                    RootPath = info.RootPath,
                                                    WriteErrors = info.WriteErrors,
                                                    SiteResourceID = localSite
                                                });
                    }
                    // Set after the loop, so a failure partway through leaves the flag false even
                    // though some disks may already be in HardDisks.
                    recorder.IsReachable = true;
                }
                catch (Exception) { recorder.IsReachable = false; }

                details.Add(recorder);
            }
            return details;
        }

        // NC-2232
        public void StartStopEventRecording(List<int> cameraIds, int userId, bool startStop, int? timeoutPeriod, DateTime utcStart, DateTime utcEnd)
        {
            // Groups the cameras by recorder so each adapter receives one start or stop call
            // covering all of its cameras. startStop true starts recording and false stops it.
            // Failures are logged as warnings and never thrown to the caller.
            BusinessLayer.SystemLogger.Debug("begin StartEventRecording");
            try
            {
                IRecordStatusManager rm = (IRecordStatusManager)ServiceFactory.GetService(typeof(IRecordStatusManager), "RecorderStatusManagerService");
                if (rm != null)
                {
                    // Maps recorder ID to its cameras; e.g. camera 10 on recorders 1 and 2 and
                    // camera 11 on recorder 2 gives {1: [10], 2: [10, 11]}.
                    Dictionary<int, List<int>> recorderDictionary = new Dictionary<int, List<int>>();
                    foreach (int cameraId in cameraIds)
                    {
                        // A camera can be recorded by more than one recorder, so it can land in
                        // several lists.
                        int[] recorderIds = rm.GetRecordersForSource(cameraId);
                        foreach (int recorderId in recorderIds)
                        {
                            List<int> recorderCameraList;
                            if (recorderDictionary.TryGetValue(recorderId, out recorderCameraList))
                            {
                                recorderCameraList.Add(cameraId);
                            }
                            else
                            {
                                // The first camera seen for a recorder creates that recorder's
                                // list.
                                recorderDictionary[recorderId] = new List<int> { cameraId };
                            }
                        }
                    }
                    foreach (int recId in recorderDictionary.Keys)
                    {
                        if (BusinessLayer.SystemLogger.IsDebugEnabled == true)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (int cameraId in recorderDictionary[recId])
                            {
                                sb.Append(string.Format(" {0},", cameraId));
                            }
                        }

                        // A recorder with no registered adapter, where the lookup returns null, is
                        // skipped without a log entry.
                        string serviceName = string.Format("LvmRecorderAdapter_{0}", recId);
                        IRecorderAdapter record = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), serviceName);
                        if (record != null)
                        {
                            try
                            {
                                if (startStop == true)
                                {
                                    //10.3
                                    if (timeoutPeriod.HasValue)
                                    {
                                        // timeoutPeriod is read as seconds, e.g. 30 gives a
                                        // 30-second TimeSpan; when it is null, the else branch
                                        // passes a zero TimeSpan.
                                        record.StartRecording(recorderDictionary[recId], EventPriority.Normal, userId, "Control Recording Response", TimeSpan.FromSeconds(timeoutPeriod.Value));
                                    }
                                    else
                                        record.StartRecording(recorderDictionary[recId], EventPriority.Normal, userId, "Control Recording Response", TimeSpan.FromSeconds(0));
                                }
                                else
                                {
                                    record.StopRecording(recorderDictionary[recId], EventPriority.Normal);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one recorder is logged, and the loop goes on to the
                                // remaining recorders.
                                BusinessLayer.SystemLogger.Warn(string.Format("Unable to start event recording on recorder {0}: {1}", recId, ex.Message));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-recorder block, such as one from the status
                // manager, ends the whole operation with only this warning.
                BusinessLayer.SystemLogger.Warn(string.Format("Unexpected error starting event recording: {0}", ex.Message));
            }
            BusinessLayer.SystemLogger.Debug("end StartEventRecording");
        }

        #region New Update
        /// <summary>
        /// Created with an authentication token when the manager is constructed, and shared by
        /// every manual-recording and dual-recording method below.
        /// </summary>
        Syravex.Video.Data.DataAccess.ActiveRecordingTasksDM m_recordingTasksDM = new
                            Syravex.Video.Data.DataAccess.ActiveRecordingTasksDM(
                            Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
        /// <summary>
        /// Start Manual Recording
        /// </summary>
        public Guid StartManualRecording(int cameraId, int userId, string description, TimeSpan timeSpan)
        {
            // Overwritten with each recorder's returned task GUID; it is never the value returned,
            // and otherwise appears only in the multiple-failure message.
            Guid taskGUID = Guid.NewGuid();
            List<Exception> exceptions = new List<Exception>();
            ActiveRecordingTaskDTO task = new ActiveRecordingTaskDTO();
            // This GUID, not the recorder-side ones, is what the method returns and what
            // StopRecording later looks up.
            task.TaskGUID = Guid.NewGuid();
            task.CameraID = cameraId;
            task.UserId = userId;
            task.Description = description;
            task.StartTime = DateTime.UtcNow;
            // End time is now plus the span; e.g. a 5-minute span started at 12:00:00 UTC ends at
            // 12:05:00 UTC.
            task.EndTime = task.StartTime + timeSpan;
            BusinessLayer.SystemLogger.Debug(string.Format("RecordingManager->_StartRecording TaskGUID ({0}), cameraID ({1}), description ({2}), EndTime ({3})",
                                                task.TaskGUID, task.CameraID, task.Description, task.EndTime));

            List<ActiveRecordingTaskItemDTO> taskItems = new List<ActiveRecordingTaskItemDTO>();
            // The status manager reports which recorders record this camera.
            IRecordStatusManager rm = (IRecordStatusManager)ServiceFactory.GetService(typeof(IRecordStatusManager), "RecorderStatusManagerService");

            if (rm != null)
            {
                int[] recorderIds = rm.GetRecordersForSource(cameraId);
                // A camera with no recorders returns Guid.Empty, and nothing is stored.
                if (recorderIds.Length != 0)
                {
                    foreach (int recorderId in recorderIds)
                    {
                        string serviceName = string.Format("LvmRecorderAdapter_{0}", recorderId);
                        IRecorderAdapter recordAdapter = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), serviceName);

                        if (recordAdapter != null)
                        {
                            //10.3 use new StartRecording method supporting TimeSpan
                            try
                            {
                                // Each recorder starts its own task and returns its own GUID,
                                // which is kept as a task item so StopRecording can stop that
                                // recorder later.
                                taskGUID = Syravex.Vms.CommonBusinessLayer.Helpers.ExecutionProtection.Execute(() =>
                                    recordAdapter.StartRecording(cameraId, EventPriority.Manual, userId, description, timeSpan));

                                ActiveRecordingTaskItemDTO taskItem = new ActiveRecordingTaskItemDTO();
                                taskItem.RecorderID = recorderId;
                                taskItem.RecorderTaskGUID = taskGUID;
                                taskItems.Add(taskItem);

                                BusinessLayer.SystemLogger.Debug(string.Format("RecordingManager->_StartRecording TaskGUID ({0}), cameraID ({1}), description ({2}), EndTime ({3})",
                                                    task.TaskGUID, task.CameraID, task.Description, task.EndTime));
                            }
                            catch (ExecutionProtectionException ex)
                            {
                                // Only timeouts are collected here, and the remaining recorders
                                // are still tried; any other exception type leaves the method at
                                // once, before anything is stored.
                                exceptions.Add(new Exception(string.Format("The following RecorderAdapter is not responding in a timely manner: ServiceID={0}, PrivateEndPoint={1}", serviceName, recordAdapter.Profile.Endpoints.GetPrivateEndpoint().destination), ex));
                            }
                        }
                    }
                    //NC-2212: create record only if we've successfully invoke the adapter
                    if (taskItems.Count > 0)
                    {
                        // Stored only when at least one recorder accepted; e.g. if one of two
                        // recorders times out, the task is stored with a single item.
                        m_recordingTasksDM.CreateActiveRecordingTasks(task, taskItems);
                    }

                    // With one recorder, its timeout is rethrown. With two recorders and one
                    // timeout, nothing is thrown and the GUID is returned. Two or more timeouts
                    // throw a general exception, even though the successful items were already
                    // stored above; e.g. three recorders with two timeouts gives a stored task
                    // with one item plus an exception.
                    if (exceptions.Count == 1 && recorderIds.Length == 1)
                    {
                        throw exceptions[0];
                    }
                    else if (exceptions.Count > 1)
                    {
                        throw new Exception("Multiple RecorderAdapters failed to respond deleting recording task: " + taskGUID);
                    }
                }
                else
                    return Guid.Empty;

            }
            BusinessLayer.SystemLogger.Debug(string.Format("RecordingManager->_StartRecording return TaskGUID ({0})",task.TaskGUID));
            // When the status manager lookup returns null, no recorder is contacted and nothing is
            // stored, yet the new task GUID is still returned.
            return task.TaskGUID;
        }
        /// <summary>
        /// Stop Recording
        /// </summary>
        public void StopRecording(Guid guid)
        {
            // Stops every recorder-side task stored for the GUID from StartManualRecording, and
            // deletes the stored task only when every adapter responded in time.
            BusinessLayer.SystemLogger.Debug("RecordingManager->StopRecording guid = " + guid);
            List<Exception> exceptions = new List<Exception>();
            List<ActiveRecordingTaskItemDTO> items = m_recordingTasksDM.GetActiveRecordingTaskItemsByTaskGUID(guid);
            BusinessLayer.SystemLogger.Debug(string.Format("RecordingManager->StopRecording items.count ({0})", items != null ? items.Count.ToString() : "null"));

            foreach (ActiveRecordingTaskItemDTO item in items)
            {
                BusinessLayer.SystemLogger.Debug(string.Format("RecordingManager->StopRecording item: TaskID ({0}), RecordingID ({1}), RecordingTaskID ({2})",
                                                    item.TaskID, item.RecorderID, item.RecorderTaskGUID));

                string serviceName = string.Format("LvmRecorderAdapter_{0}", item.RecorderID);
                IRecorderAdapter recordAdapter = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), serviceName);
                if (recordAdapter != null)
                {
                    try
                    {
                        // The item's recorder-side GUID, not the overall task GUID, identifies
                        // what each recorder should stop.
                        Syravex.Vms.CommonBusinessLayer.Helpers.ExecutionProtection.Execute<object>(() => recordAdapter.StopRecording(item.RecorderTaskGUID));
                    }
                    catch (ExecutionProtectionException ex)
                    {
                        // Timeouts are collected so the other recorders are still asked to stop; a
                        // missing adapter is skipped and does not count as a failure.
                        exceptions.Add(new Exception(string.Format("The following RecorderAdapter is not responding in a timely manner: ServiceID={0}, PrivateEndPoint={1}", serviceName, recordAdapter.Profile.Endpoints.GetPrivateEndpoint().destination), ex));
                    }
                }
            }

            // On any timeout the task and its items stay stored, so a later call with the same
            // GUID addresses every recorder again.
            if (exceptions.Count == 0)
            {
                m_recordingTasksDM.DeleteActiveRecordingTasks(guid);
            }
            else if (exceptions.Count == 1)
            {
                throw exceptions[0];
            }
            else
            {
                throw new Exception("Multiple RecorderAdapters failed to respond deleting recording task: " + guid);
            }
        }
        #endregion

        //NC-3706
        private Guid StartManualRecordingTaskOnRecorder(int recorderId, ActiveRecordingTaskDTO task)
        {
            // Stays Guid.Empty when no adapter is registered for the recorder.
            Guid taskGUID = Guid.Empty;
            string serviceName = string.Format("LvmRecorderAdapter_{0}", recorderId);
            IRecorderAdapter recordAdapter = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), serviceName);

            if (recordAdapter != null)
            {
                //10.3 use new StartRecording method supporting TimeSpan
                try
                {
                    // The recorder gets only the remaining duration, EndTime minus now; e.g. a
                    // task ending in 5 minutes gets 5 minutes. UserId.Value throws
                    // InvalidOperationException when the stored task has no user, and the caller's
                    // catch handles it.
                    taskGUID = Syravex.Vms.CommonBusinessLayer.Helpers.ExecutionProtection.Execute(() =>
                        recordAdapter.StartRecording(task.CameraID, EventPriority.Manual, task.UserId.Value,
                                                    task.Description, task.EndTime - DateTime.UtcNow));
                }
                catch (ExecutionProtectionException ex)
                {
                    // A timeout is rethrown with the adapter's service name and private endpoint;
                    // StartManualRecordingTasks catches it and logs it.
                    throw new Exception(string.Format("The following RecorderAdapter is not responding in a timely manner: ServiceID={0}, PrivateEndPoint={1}", serviceName, recordAdapter.Profile.Endpoints.GetPrivateEndpoint().destination), ex);
                }
            }

            return taskGUID;
        }
        /// <summary>
        /// Copies each existing task onto the recorder whose ID arrives as recordingId, then
        /// appends the new item to the already-stored task, so StopRecording later stops this copy
        /// as well. A failure on one task is logged, and the loop continues.
        /// </summary>
        private void StartManualRecordingTasks(List<ActiveRecordingTaskDTO> tasks, int recordingId)
        {
            foreach (ActiveRecordingTaskDTO task in tasks)
            {
                try
                {
                    Guid recorderTaskGuid = StartManualRecordingTaskOnRecorder(recordingId, task);

                    ActiveRecordingTaskItemDTO taskItem = new ActiveRecordingTaskItemDTO();
                    List<ActiveRecordingTaskItemDTO> taskItems = new List<ActiveRecordingTaskItemDTO>();
                    taskItem.RecorderID = recordingId;
                    taskItem.RecorderTaskGUID = recorderTaskGuid;
                    taskItems.Add(taskItem);
                    // The item is added to the existing task row by that task's ID, not as a new
                    // task.
                    m_recordingTasksDM.AddActiveRecordingTaskItems((int)task.ID, taskItems);

                    BusinessLayer.SystemLogger.Debug(string.Format("RecordingManager->GenerateRecordingTasksOnDualRecordingConfiguration TaskGUID ({0}), cameraID ({1}), add recorder ({2})",
                                                task.TaskGUID, task.CameraID, recordingId));
                }
                catch (Exception ex)
                {
                    BusinessLayer.SystemLogger.Warn(string.Format("Unable to add automated manual recording task (per dual recording configuration change:  TaskID ({0}), Camera ({1}), new Recorder ({2}), exception: ({3})",
                                            task.ID, task.CameraID, recordingId, ex.Message));
                }
            }
        }
        /// <summary>
        /// Mirrors the active tasks of each recorder onto the other. Both task lists are read
        /// before either copy step, so items added by the first step are not part of the second
        /// step's list.
        /// </summary>
        public void GenerateRecordingTasksOnDualRecordingConfiguration(int recorderId1, int recorderId2)
        {
            BusinessLayer.SystemLogger.Debug(string.Format("GenerateRecordingTasksOnDualRecordingConfiguration recorderId1 ({0}), recorderId2 ({1})", recorderId1, recorderId2));
            List<ActiveRecordingTaskDTO> task1 = m_recordingTasksDM.GetActiveRecordingTasks(recorderId1);
            List<ActiveRecordingTaskDTO> task2 = m_recordingTasksDM.GetActiveRecordingTasks(recorderId2);
            StartManualRecordingTasks(task1, recorderId2);
            StartManualRecordingTasks(task2, recorderId1);
            BusinessLayer.SystemLogger.Debug(string.Format("GenerateRecordingTasksOnDualRecordingConfiguration return"));
        }
        /// <summary>
        /// Only the stored task rows for this recorder are deleted; no recorder adapter is called
        /// here.
        /// </summary>
        public void RemoveManualRecordingTasksOnDualRecordingSplit(int recorderId)
        {
            m_recordingTasksDM.DeleteActiveRecordingTasks(recorderId);
        }
    }
}
