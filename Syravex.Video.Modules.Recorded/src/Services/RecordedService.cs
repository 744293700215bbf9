using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using WorkSpaceRelativeMediaContent = Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants.ExtensionNames;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Services;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Recorded.Services
{
    #region RecordedService
    /// <summary>
    /// Opens recorded footage in workspace tiles and keeps a task per request until playback
    /// starts, fails or is overridden. Each of these outcomes is raised as RecordedTaskChanged.
    /// </summary>
    public class RecordedService : IRecordedServiceContract
    {
        #region Members
        /// <summary>
        /// A reference to the workItem containing the service.
        /// </summary>
        WorkItem m_WorkItem;
        /// <summary>
        /// A list of tasks processed currently by the module
        /// </summary>
        SynchronizedDictionary<string, DisplayRecordedTaskInfo> m_Tasks;
        /// <summary>
        /// Fetched once in the constructor. It is used both on the UI thread for panel lookup and
        /// on callers' threads for tile lookup.
        /// </summary>
        private IWorkSpaceService m_WorkspaceService = null;

        private delegate List<ILayoutPanel> GetAvailablePanelsHandler(DisplayRecordedInfo[] info, ReviewWorkspaceID tabName);
        #endregion Members

        #region Constructors
        /// <summary>
        /// Creates a new instance of the service.
        /// </summary>
        /// <param name="wi">The work item containing this service and from which dependencies are retrieved.</param>
        [InjectionConstructor()]
        public RecordedService([ServiceDependency] WorkItem wi)
        {
            m_WorkItem = wi;
            m_Tasks = new SynchronizedDictionary<string, DisplayRecordedTaskInfo>();
            m_WorkspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
        }
        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Builds a task for one request and asks the camera to display itself. Returns null and
        /// records no task when the camera cannot be resolved. The task is added before Display, so
        /// a playback event raised during Display can already find it.
        /// </summary>
        private DisplayRecordedTaskInfo DisplayRecorded(DisplayRecordedInfo info)
        {
            DisplayRecordedTaskInfo taskInfo = null;

            ICamerasManagerService camerasManagerService = m_WorkItem.Services.Get<ICamerasManagerService>();
            CameraID camera = info.Camera;
            IReviewCamera recordedCamera = camerasManagerService.GetCameraByResourceID(camera.SiteResourceID, camera.ResourceID);
            if (recordedCamera != null)
            {
                string taskID = Guid.NewGuid().ToString();
                taskInfo = new DisplayRecordedTaskInfo(taskID, TaskStatus.Started, info);
                // Tasks are keyed by the task's ResourceID, but the playback handlers look them up
                // by the content's ContentTaskID, which comes from the id placed under
                // TaskExtension below. Both must be the same string or no completion will ever be
                // announced.
                m_Tasks.Add(taskInfo.ResourceID, taskInfo);

                recordedCamera.DisplayEventName = "DisplayRecordedCamera";
                ((IRecorded)recordedCamera).Start = info.StartTime;
                ((IRecorded)recordedCamera).End = info.EndTime;
                ((IRecorded)recordedCamera).ContinuousPlayback = info.ContinuousPlayback;
                // Any other mode leaves the camera's current time zone mode unchanged.
                if (info.TimeZoneMode == TimeZoneMode.Local)
                    ((IRecorded)recordedCamera).TimeZoneMode = ReviewTimeZoneMode.Local;
                else if (info.TimeZoneMode == TimeZoneMode.Server)
                    ((IRecorded)recordedCamera).TimeZoneMode = ReviewTimeZoneMode.Server;

                DisplaybleExtendedData extendedInfo = new DisplaybleExtendedData();

                if (info.Cell != null)
                {
                    if (string.IsNullOrEmpty(info.Cell.Name))
                    {
                        // An unnamed cell is given the name "Default" before the lookup. The
                        // caller's CellInfo is changed as well.
                        info.Cell.Name = "Default";
                    }
                    Cell cell = new Cell(info.Cell.X, info.Cell.Y, info.Cell.Name);

                    IWorkspaceTile tile = m_WorkspaceService.GetTileByCell(cell);

                    extendedInfo[WorkSpaceRelativeMediaContent.WorkSpaceModeNameExtenstion] = cell.WorkSpaceName;
                    // The tile is passed on only when it already shows content. The cell is always
                    // passed, so an empty tile is found again from the cell.
                    if (tile != null && tile.Content != null)
                    {
                        extendedInfo[WorkSpaceRelativeMediaContent.TileExtenstion] = tile;
                    }
                    extendedInfo[WorkSpaceRelativeMediaContent.CellExtension] = cell;
                }

                // The content later reports this id as ContentTaskID, which is how the playback
                // events are matched back to the task.
                extendedInfo[WorkSpaceRelativeMediaContent.TaskExtension] = taskID;
                // Display runs on the calling thread, which may not be the UI thread. The
                // application principal is set on that thread first so the request carries it.
                SetPrincipal();
                recordedCamera.Display(extendedInfo);
                return taskInfo;
            }
            return null;
        }

        private void SetPrincipal()
        {
            System.Threading.Thread.CurrentPrincipal = ReviewHelper.Instance.ApplicationPrincipal;
        }

		#endregion Private Methods
        
        #region IRecordedServiceContract Members
        
        public DisplayRecordedTaskInfo DisplayRecorded(CameraID camera, DateTime startTime, DateTime endTime)
        {
            DisplayRecordedInfo info = new DisplayRecordedInfo(camera, startTime, endTime, false);

            DisplayRecordedTaskInfo[] res = DisplayRecordedMultiple(new DisplayRecordedInfo[] { info });
            // Assumes at least one result. The element itself is null when the camera is not
            // known.
            return res[0];
        }

        public DisplayRecordedTaskInfo DisplayRecordedByInfo(DisplayRecordedInfo info)
        {
            DisplayRecordedTaskInfo[] res = DisplayRecordedMultiple(new DisplayRecordedInfo[] { info });
            return res[0];
        }

        public DisplayRecordedTaskInfo[] DisplayRecordedMultiple(DisplayRecordedInfo[] info)
        {
            return DisplayRecordedMultipleByWorkspace(info, null);
        }

        public DisplayRecordedTaskInfo DisplayRecordedByWorkspace(CameraID camera, DateTime startTime, DateTime endTime, ReviewWorkspaceID workspaceID)
        {
            DisplayRecordedInfo info = new DisplayRecordedInfo(camera, startTime, endTime, false);

            DisplayRecordedTaskInfo[] res = DisplayRecordedMultipleByWorkspace(new DisplayRecordedInfo[] { info }, workspaceID);
            return res[0];
        }

        public DisplayRecordedTaskInfo DisplayRecordedByWorkspaceInfo(DisplayRecordedInfo info, ReviewWorkspaceID workspaceID)
        {
            DisplayRecordedTaskInfo[] res = DisplayRecordedMultipleByWorkspace(new DisplayRecordedInfo[] { info }, workspaceID);
            return res[0];
        }

        /// <summary>
        /// Fills cells for requests that lack one, then displays each request in order. Results are
        /// in input order, and null marks a camera that could not be found or a request that found
        /// no free panel.
        /// </summary>
        public DisplayRecordedTaskInfo[] DisplayRecordedMultipleByWorkspace(DisplayRecordedInfo[] info, ReviewWorkspaceID workspaceID)
        {
            //Code executed by other modules's threads should always be invoked on the thread of
            //the function we call so the changes of the Context will maintain the needes synchronization.
            List<ILayoutPanel> panels = ReviewHelper.Instance.UISyncContextControl.Invoke(new GetAvailablePanelsHandler(GetAvailablePanels), new object[] { info, workspaceID }) as List<ILayoutPanel>;

            List<DisplayRecordedTaskInfo> tasks = new List<DisplayRecordedTaskInfo>();
            int index = 0;
            foreach (DisplayRecordedInfo displayInfo in info)
            {
                // Once the free panels run out, entries without a cell get a null result, while
                // entries that name their own cell are still displayed. The index only moves for
                // entries without a cell. For example, 3 requests with 1 free panel where the
                // first has a cell: the first uses its own cell, the second takes the panel and
                // the third gets null.
                if (index == panels.Count && displayInfo.Cell == null)
                {
                    tasks.Add(null);
                    continue;
                }

                if (displayInfo.Cell == null)
                {
                    Cell cell = panels[index++].ControlLocation;
                    displayInfo.Cell = new CellInfo(cell.X, cell.Y, cell.WorkSpaceName);
                }
                else if (string.IsNullOrEmpty(displayInfo.Cell.Name) && workspaceID != null)
                {
                    // A cell given without a workspace name falls into the requested workspace.
                    // With no workspace it stays unnamed and later becomes "Default".
                    displayInfo.Cell.Name = workspaceID.ResourceID;
                }

                var task = DisplayRecorded(displayInfo);
                tasks.Add(task);
            }
            return tasks.ToArray();
        }
        
        /// <summary>
        /// Geting screen panel on the main thread
        /// </summary>
        /// <param name="info"></param>
        /// <param name="workspaceID"></param>
        private List<ILayoutPanel> GetAvailablePanels(DisplayRecordedInfo[] info, ReviewWorkspaceID workspaceID)
        {
            List<ILayoutPanel> panels = null;
            // A null workspace or an empty ResourceID means panels are taken from any workspace.
            if (workspaceID != null && !string.IsNullOrEmpty(workspaceID.ResourceID))
            {
                panels = m_WorkspaceService.GetAvailablePanels(workspaceID.ResourceID, info.Length, Cell.Empty);
            }
            else
            {
                panels = m_WorkspaceService.GetAvailablePanels(info.Length, Cell.Empty);
            }

            return panels;
        }

        #endregion

        #region IVideoPlayerTileModel Members
        /// <summary>
        /// Called when the video playing is started for a tile
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event data containing the player tile which started the playing</param>
        [EventSubscription("VideoPlayingStarted", ThreadOption = ThreadOption.Background)]
        public void OnVideoPlayingStarted(object sender, EventArgs<IPlayerTile> e)
        {
            try
            {
                IPlayerTile tile = e.Data;
                if (tile != null && tile.PlayingItem is IReviewRecordedMediaContent)
                {
                    IReviewRecordedMediaContent playingItem = tile.PlayingItem as IReviewRecordedMediaContent;

                    if (playingItem != null && m_Tasks.ContainsKey(playingItem.ContentTaskID))
                    {
                        TaskResultEventInfo taskResult = new TaskResultEventInfo();

                        // Finished and overridden tasks both report 100 percent. Failed tasks
                        // report 0.
                        taskResult.PercentDone = 100;
                        taskResult.ResourceID = playingItem.ContentTaskID;
                        taskResult.Task = m_Tasks[playingItem.ContentTaskID];
                        taskResult.TaskStatus = TaskStatus.Finished;

                        DisplayTaskResultInfo info = new DisplayTaskResultInfo();
                        info.Tile = tile.WorkspaceTileInformation as PlayerTileInfo;
                        taskResult.TaskResult = info;

                        // The task is removed before the event is raised. A second started,
                        // overridden or failed event for the same task then finds no entry and
                        // raises nothing, so each task is announced at most once.
                        RemoveTask(playingItem.ContentTaskID);
                        RaiseRecordedTaskChangedEvent(taskResult);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                // The exception is logged and then rethrown so the event broker still sees the
                // failure.
                throw;
            }
        }

        /// <summary>
        /// Called when the player content is overriden
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event data containing the player tile</param>
        [EventSubscription("PlayerContentOverriden", ThreadOption = ThreadOption.Background)]
        public void OnVideoPlayerContentOverriden(object sender, EventArgs<IPlayerTile> e)
        {
            IPlayerTile tile = e.Data;
            if (tile != null && tile.PlayingItem is IReviewRecordedMediaContent)
            {
                IReviewRecordedMediaContent playingItem = tile.PlayingItem as IReviewRecordedMediaContent;

                if (playingItem != null && m_Tasks.ContainsKey(playingItem.ContentTaskID))
                {
                    TaskResultEventInfo taskResult = new TaskResultEventInfo();

                    taskResult.PercentDone = 100;
                    taskResult.ResourceID = playingItem.ContentTaskID;
                    taskResult.Task = m_Tasks[playingItem.ContentTaskID];
                    taskResult.TaskStatus = TaskStatus.OverridenBeforeFinished;

                    DisplayTaskResultInfo info = new DisplayTaskResultInfo();
                    info.Tile = tile.WorkspaceTileInformation as PlayerTileInfo;
                    taskResult.TaskResult = info;

                    RemoveTask(playingItem.ContentTaskID);
                    RaiseRecordedTaskChangedEvent(taskResult);
                }
            }
        }

        /// <summary>
        /// Called when the video playing is failed for a tile
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event data containing the player tile which started the playing</param>
        [EventSubscription("VideoPlayingFailed", ThreadOption = ThreadOption.Background)]
        public void OnVideoPlayingFailed(object sender, EventArgs<IPlayerTile> e)
        {
            try
            {
                IPlayerTile tile = e.Data;
                if (tile != null && tile.PlayingItem is IReviewRecordedMediaContent)
                {
                    IReviewRecordedMediaContent playingItem = tile.PlayingItem as IReviewRecordedMediaContent;

                    // The type test above ensures the item is not null here.
                    if (m_Tasks.ContainsKey(playingItem.ContentTaskID))
                    {
                        TaskFailedEventInfo taskResult = new TaskFailedEventInfo();

                        taskResult.PercentDone = 0;
                        taskResult.ResourceID = playingItem.ContentTaskID;
                        taskResult.Task = m_Tasks[playingItem.ContentTaskID];
                        taskResult.TaskStatus = TaskStatus.Failed;

                        RemoveTask(playingItem.ContentTaskID);
                        RaiseRecordedTaskChangedEvent(taskResult);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        #endregion

        #region Private Helpers
        private void RaiseRecordedTaskChangedEvent(TaskChangedEventInfo info)
        {
            // Published with global scope so subscribers outside this work item are notified of
            // task changes.
            WorkItem.EventTopics["RecordedTaskChanged"].Fire(this, new EventArgs<TaskChangedEventInfo>(info), WorkItem, PublicationScope.Global);
        }

        private void RemoveTask(string taskID)
        {
            m_Tasks.Remove(taskID);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The work item containing this component.
        /// </summary>
        private WorkItem WorkItem
        {
            get { return m_WorkItem; }
        }

        #endregion Properties
    }
	#endregion

}   //end namespace Syravex.Video.Modules.Recorded.Services
