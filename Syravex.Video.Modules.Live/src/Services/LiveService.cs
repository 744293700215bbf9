/*
 * Puts Live camera video into workspace panels and tracks each request as a task until a player
 * reports its outcome. Every public display call funnels into the private DisplayLiveMultiple,
 * which asks the workspace service for free panels on the UI thread, gives a cell to each request
 * that lacks one, and passes each request to DisplayLive. DisplayLive looks up the camera, records
 * a task under a new GUID and calls the camera's Display with extension data naming the cell, tile
 * and task. Background player-event handlers then match the playing content's task ID, remove the
 * task and fire a global LiveTaskChanged result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Live.Constants;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Live.Services
{
    public class LiveService : ILiveServiceContract
    {
        #region Fields
        WorkItem m_WorkItem = null;
        /// <summary>
        /// Pending display tasks, keyed by task ID. DisplayLive fills it on the caller's thread and
        /// the event handlers empty it on background threads, so access comes from several threads.
        /// </summary>
        SynchronizedDictionary<string, DisplayLiveTaskInfo> m_Tasks = null;
        IWorkSpaceService m_WorkspaceService = null;
        #endregion

        [InjectionConstructor]
        public LiveService([ServiceDependency] WorkItem wi)
        {
            m_WorkItem = wi;
            m_Tasks = new SynchronizedDictionary<string, DisplayLiveTaskInfo>();
            m_WorkspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();//for cell information.
        }


        #region Methods


        /// <summary>
        /// Matches GetAvailablePanels so it can be passed to UISyncContextControl.Invoke.
        /// </summary>
        private delegate List<ILayoutPanel> GetAvailablePanelsHandler(DisplayLiveInfo[] info, string tabName);
        /// <summary>
        /// Returns null, creating no task and displaying nothing, when the camera lookup finds no
        /// camera. Otherwise the task is stored before Display is called, so a player event raised
        /// during display can already find it.
        /// </summary>
        private DisplayLiveTaskInfo DisplayLive(DisplayLiveInfo info)
        {
            DisplayLiveTaskInfo task = null;

            ICamerasManagerService camService = m_WorkItem.Services.Get<ICamerasManagerService>();
            CameraID camId = info.Camera;
            IReviewCamera obj = camService.GetCameraByResourceID(camId.SiteResourceID, camId.ResourceID);
            if (obj != null)
            {
                string taskID = Guid.NewGuid().ToString();
                task = new DisplayLiveTaskInfo(taskID, TaskStatus.Idle,info);
                this.m_Tasks.Add(task.ResourceID, task);
                obj.DisplayEventName = "DisplayLiveCamera";
                DisplaybleExtendedData dED = new DisplaybleExtendedData();
                if (info.Cell != null)
                {
                    if (string.IsNullOrEmpty(info.Cell.Name))//for empty cell information
                    {
                        // Writes the active workspace's name back into the caller's CellInfo, so
                        // the request object itself is changed.
                        info.Cell.Name = m_WorkspaceService.ActiveWorkSpace.Name;
                    }

                    Cell newCell = new Cell(info.Cell.X, info.Cell.Y, info.Cell.Name);

                    dED["WorkSpaceModeNameExtenstion"] = newCell.WorkSpaceName;
                    // The tile goes into the extension data only when one exists at that cell and
                    // it already holds content. The cell and workspace name are added either way.
                    IWorkspaceTile tile = m_WorkspaceService.GetTileByCell(newCell);
                    if (tile != null && tile.Content != null)
                    {
                        dED["TileExtenstion"] = tile;
                    }
                    dED["CellExtension"] = newCell;
                }
                // Added even when the request has no cell, so every display request carries the ID
                // of the task created for it.
                dED["TaskExtension"] = taskID;
                // The thread's principal is set to the application principal immediately before
                // Display, so the display call runs under it.
                SetPrincipal();
                obj.Display(dED);
            }
            return task;
        }

        private void SetPrincipal()
        {
            System.Threading.Thread.CurrentPrincipal = ReviewHelper.Instance.ApplicationPrincipal;
        }

        #endregion

        #region ILiveServiceContract Members

        /// <summary>
        /// Single-request entry points wrap the request in a one-element array and return its only
        /// result. That result is null when no panel is free or the camera is unknown.
        /// </summary>
        public DisplayLiveTaskInfo DisplayLive(CameraID camera)
        {
            DisplayLiveInfo info = new DisplayLiveInfo(camera);
            DisplayLiveTaskInfo[] tasks = DisplayLiveMultiple(new DisplayLiveInfo[] { info });
            return tasks[0];
        }

        /// <summary>
        /// Workspace variants pass the workspace's ResourceID as the tab name. It is used for the
        /// panel lookup and as the name of cells that lack one.
        /// </summary>
        public DisplayLiveTaskInfo DisplayLiveByWorkspace(CameraID camera, ReviewWorkspaceID workspaceID)
        {
            DisplayLiveInfo info = new DisplayLiveInfo(camera);
            DisplayLiveTaskInfo[] tasks = DisplayLiveMultiple(new DisplayLiveInfo[] { info }, workspaceID.ResourceID);
            return tasks[0];
        }

        /// <summary>
        /// Unlike the CameraID overload, the caller's info may already carry a cell, which skips
        /// the free-panel allocation.
        /// </summary>
        public DisplayLiveTaskInfo DisplayLiveByInfo(DisplayLiveInfo info)
        {
            DisplayLiveTaskInfo[] tasks = DisplayLiveMultiple(new DisplayLiveInfo[] { info });
            return tasks[0];
        }

        public DisplayLiveTaskInfo DisplayLiveByWorkspaceInfo(DisplayLiveInfo info, ReviewWorkspaceID workspaceID)
        {
            DisplayLiveTaskInfo[] tasks = DisplayLiveMultiple(new DisplayLiveInfo[] { info },workspaceID.ResourceID);
            return tasks[0];
        }
        
        public DisplayLiveTaskInfo[] DisplayLiveMultiple(DisplayLiveInfo[] info)
        {
            return DisplayLiveMultiple(info, null);
        }

        public DisplayLiveTaskInfo[] DisplayLiveMultipleByWorkspace(DisplayLiveInfo[] info, ReviewWorkspaceID workspaceID)
        {
            return DisplayLiveMultiple(info,workspaceID.ResourceID);
        }

        /// <summary>
        /// Returns one entry per request, in input order, with null for a request that got no panel
        /// or whose camera was not found. All requests share one panel lookup, and free panels go
        /// in order only to requests without a cell. Example: three requests, the second with a
        /// cell, and one free panel. The first takes the panel, the second uses its own cell, and
        /// the third gets null.
        /// </summary>
        private DisplayLiveTaskInfo[] DisplayLiveMultiple(DisplayLiveInfo[] info, string tabName)
        {
            List<DisplayLiveTaskInfo> tasks = new List<DisplayLiveTaskInfo>();
           
            List<ILayoutPanel> availablePanels;
            // The lookup is marshalled to the UI thread with Invoke, which blocks until it
            // returns, and the result is cast back from object.
            availablePanels = ReviewHelper.Instance.UISyncContextControl.Invoke(new GetAvailablePanelsHandler(this.GetAvailablePanels), new object[] { info, tabName }) as List<ILayoutPanel>;

            int k = 0;
            foreach (DisplayLiveInfo item in info)
            {
                // Once no free panel is left, requests without a cell get a null task, while
                // requests that carry a cell are still displayed.
                if (k == availablePanels.Count && item.Cell == null)
                {
                    tasks.Add(null);
                    continue;
                }
                if (item.Cell == null)
                {
                    Cell ilCell = availablePanels[k++].ControlLocation;
                    item.Cell = new CellInfo(ilCell.X, ilCell.Y, ilCell.WorkSpaceName);
                }
                else if (item.Cell.Name == null)
                {
                    // A cell with coordinates but no name takes the tab name, which is null
                    // without a workspace. DisplayLive then fills in the active workspace name.
                    item.Cell.Name = tabName;
                }

                DisplayLiveTaskInfo task = this.DisplayLive(item);
                tasks.Add(task);
            }
            return tasks.ToArray();
        }

        /// <summary>
        /// Asks for as many panels as there are requests, passing Cell.Empty, whether or not some
        /// requests already carry their own cell.
        /// </summary>
        private List<ILayoutPanel> GetAvailablePanels(DisplayLiveInfo[] info, string tabName)
        {
            List<ILayoutPanel> availablePanels;
            if (!string.IsNullOrEmpty(tabName))
            {
                availablePanels = m_WorkspaceService.GetAvailablePanels(tabName, info.Length, Cell.Empty);
            }
            else
            {
                availablePanels = m_WorkspaceService.GetAvailablePanels(info.Length, Cell.Empty);
            }
            return availablePanels;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on a background thread. A live item whose task is still pending completes it: the
        /// task is removed, and a Completed result with 100 percent and the player tile info is
        /// published. Other content, or content whose task is already gone, is ignored.
        /// </summary>
        [EventSubscription("VideoPlayingStarted", ThreadOption.Background)]
        public void OnVideoPlayingStarted(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IPlayerTile> e)
        {
            IPlayerTile tile = e.Data;
            if (tile != null && tile.PlayingItem is IReviewLiveMediaContent)
            {
                IReviewLiveMediaContent playingLiveItem =  tile.PlayingItem as IReviewLiveMediaContent;
                if (playingLiveItem != null && this.m_Tasks.ContainsKey(playingLiveItem.ContentTaskID))
                {
                    TaskResultEventInfo result = new TaskResultEventInfo();
                    result.PercentDone = 100;
                    result.ResourceID = playingLiveItem.ContentTaskID;
                    result.Task = this.m_Tasks[playingLiveItem.ContentTaskID];
                    result.TaskStatus = TaskStatus.Completed;
                    DisplayTaskResultInfo displayResult = new DisplayTaskResultInfo();
                    displayResult.Tile = tile.WorkspaceTileInformation as PlayerTileInfo;
                    result.TaskResult = displayResult;
                    RemoveTask(playingLiveItem.ContentTaskID);
                    RaiseLiveTaskChangedEvent(result);
                }
            }
        }

        /// <summary>
        /// Mirrors OnVideoPlayingStarted but reports Canceled. Because each handler removes the
        /// task, only the first of the three events to match a task reports it.
        /// </summary>
        [EventSubscription("PlayerContentOverriden", ThreadOption.Background)]
        public void OnVideoPlayerContentOverriden(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IPlayerTile> e)
        {
            IPlayerTile tile = e.Data;
            if (tile != null && tile.PlayingItem is IReviewLiveMediaContent)
            {
                IReviewLiveMediaContent playingLiveItem = tile.PlayingItem as IReviewLiveMediaContent;
                if (playingLiveItem != null && this.m_Tasks.ContainsKey(playingLiveItem.ContentTaskID))
                {
                    TaskResultEventInfo result = new TaskResultEventInfo();
                    result.PercentDone = 100;
                    result.ResourceID = playingLiveItem.ContentTaskID;
                    result.Task = this.m_Tasks[playingLiveItem.ContentTaskID];
                    result.TaskStatus = TaskStatus.Canceled;
                    DisplayTaskResultInfo displayResult = new DisplayTaskResultInfo();
                    displayResult.Tile = tile.WorkspaceTileInformation as PlayerTileInfo;
                    result.TaskResult = displayResult;
                    RemoveTask(playingLiveItem.ContentTaskID);
                    RaiseLiveTaskChangedEvent(result);
                }
            }
        }

        /// <summary>
        /// Failures report 0 percent and use TaskFailedEventInfo without any tile result.
        /// </summary>
        [EventSubscription("VideoPlayingFailed", ThreadOption.Background)]
        public void OnVideoPlayingFailed(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IPlayerTile> e)
        {
            IPlayerTile tile = e.Data;
            if (tile != null && tile.PlayingItem is IReviewLiveMediaContent)
            {
                IReviewLiveMediaContent playingLiveItem = tile.PlayingItem as IReviewLiveMediaContent; 
                    if(this.m_Tasks.ContainsKey(playingLiveItem.ContentTaskID))
                    {
                        TaskFailedEventInfo result = new TaskFailedEventInfo();
                        result.PercentDone = 0;
                        result.ResourceID = playingLiveItem.ContentTaskID;
                        result.Task = this.m_Tasks[playingLiveItem.ContentTaskID];
                        result.TaskStatus = TaskStatus.Failed;
                        RemoveTask(playingLiveItem.ContentTaskID);
                        RaiseLiveTaskChangedEvent(result);
                    }
               
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Fires with global scope, so subscribers outside this work item receive task results.
        /// </summary>
        private void RaiseLiveTaskChangedEvent(TaskChangedEventInfo info)
        {
            this.WorkItem.EventTopics["LiveTaskChanged"].Fire(this, new Infrastructure.Interface.EventArgs<TaskChangedEventInfo>(info), WorkItem, PublicationScope.Global);
        }
        private void RemoveTask(string taskID)
        {
            this.m_Tasks.Remove(taskID);
        }
        #endregion
        #region Properties
        private WorkItem WorkItem
        {
            get
            {
                return this.m_WorkItem;
            }
        }
        #endregion
    }
}
