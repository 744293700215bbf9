/*
 * Turns requests to show live or recorded camera video into display tasks, places each request in
 * a workspace panel, and reports what happened once a player for it starts, fails or is
 * overridden. DisplayVideo fetches free panels on the UI thread, gives them to requests that have
 * no cell, and passes each request to DisplayMedia. DisplayMedia finds the camera and builds a
 * keyed bag of cell, tile, overlay and task-id values. It also records a task in the shared
 * m_Tasks dictionary and calls the camera's Display. The player event handlers look up the playing
 * item's ContentTaskID in that dictionary, remove the matching task and publish
 * VideoDisplayTaskChanged with its final status, so entries are added by DisplayMedia and removed
 * only by those handlers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Player.Services
{
    public class VideoDisplayService : IVideoDisplayServiceContract
    {

        /// <summary>
        /// Work item this service lives in: DisplayMedia gets the camera manager from its services,
        /// WorkspaceService goes through its RootWorkItem, and RaiseTaskChangedEvent fires topics
        /// from it.
        /// </summary>
        private WorkItem m_WorkItem;
        /// <summary>
        /// Tasks that are waiting for a player event, keyed by task id. DisplayMedia adds entries
        /// on the caller's thread, while the handlers subscribed with ThreadOption.Background look
        /// up and remove them, so access can come from more than one thread.
        /// </summary>
        private SynchronizedDictionary<string, DisplayTaskInfo> m_Tasks;

        /// <summary>
        /// ObjectBuilder builds the service through this constructor and injects the work item as a
        /// service dependency.
        /// </summary>
        [InjectionConstructor]
        public VideoDisplayService([ServiceDependency] WorkItem wi)
        {
            m_WorkItem = wi;
            m_Tasks = new SynchronizedDictionary<string, DisplayTaskInfo>();
        }

        private WorkItem WorkItem
        {
            get { return m_WorkItem; }
        }

        #region video displayer delegates
        /// <summary>
        /// Used for triggering the operations of obtaining currently available panels on UI thread
        /// </summary>
        /// <param name="info"></param>
        /// <param name="tabName"></param>
        /// <returns></returns>
        private delegate List<ILayoutPanel> GetAvailablePanelsHandler(DisplayInfo[] info, string tabName);
        #endregion


        #region IVideoDisplayer members
        /// <summary>
        /// display video, based on the information given
        /// </summary>
        /// <param name="info">the media and the additional/referenced data for displaying</param>
        /// <returns>the info that can be used for further referencing and processing</returns>
        public DisplayTaskInfo[] DisplayVideo(DisplayInfo[] info, ReviewWorkspaceID workspace)
        {
            // Every failure is logged and then rethrown, so callers still see the original
            // exception.
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "VideoDisplayService.DisplayVideo");
                // A null array gives null, not an empty array, so callers must check for null as
                // well as for null entries.
                if (info == null)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Info is null - DisplayVideo");
                    return null;
                }

                List<DisplayTaskInfo> tasks = new List<DisplayTaskInfo>();

                // The panel lookup is limited to the tab named by the target workspace's
                // ResourceID.
                string tabName = workspace.ResourceID;
                // Invoke runs GetAvailablePanels on the UI thread and blocks until it returns; the
                // object result is cast back to the list.
                List<ILayoutPanel> availablePanels = ReviewHelper.Instance.UISyncContextControl.Invoke(new GetAvailablePanelsHandler(GetAvailablePanels), new object[] { info, tabName }) as List<ILayoutPanel>;

                // Counts panels taken so far; it only moves forward when a request without its own
                // cell is given a panel.
                int i = 0;
                foreach (DisplayInfo display in info)
                {
                    // Once every free panel has been used, entries without a Cell get a null task,
                    // while entries that carry their own Cell are still displayed.
                    if (i == availablePanels.Count && display != null && display.Cell == null)
                    {
                        tasks.Add(null);
                        continue;
                    }

                    DisplayTaskInfo task = null;
                    if (display != null)
                    {
                        if (display.Cell == null)
                        {
                            // Takes the next free panel and copies its location into the request,
                            // so DisplayMedia treats it like a caller-chosen cell. Example: with 3
                            // requests and 2 free panels, the first two cell-less requests take
                            // panels 0 and 1 (i becomes 2); a third cell-less request meets i ==
                            // Count and gets a null task.
                            Cell cell = availablePanels[i++].ControlLocation;
                            display.Cell = new CellInfo(cell.X, cell.Y, cell.WorkSpaceName);
                        }
                        else
                        {
                            // A caller-supplied cell with no name is tied to the target workspace
                            // here. Without this, DisplayMedia would fill the name with the active
                            // workspace instead.
                            if (string.IsNullOrEmpty(display.Cell.Name))
                            {
                                display.Cell.Name = workspace.ResourceID;
                            }
                        }
                    }

                    // Null entries still pass through. DisplayMedia returns null for them, which
                    // keeps the result array the same length and order as info.
                    task = DisplayMedia(display, workspace.ResourceID);
                    tasks.Add(task);
                }

                return tasks.ToArray();
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }
        #endregion

        #region local media display
        /// <summary>
        /// Gets the available panels on UI thread
        /// </summary>
        /// <param name="info"></param>
        /// <param name="tabName"></param>
        /// <returns></returns>
        private List<ILayoutPanel> GetAvailablePanels(DisplayInfo[] info, string tabName)
        {
            // Asks for as many panels as there are requests, including requests that bring their
            // own cell, so some returned panels may go unused.
            List<ILayoutPanel> availablePanels = WorkspaceService.GetAvailablePanels(tabName,info.Length, Cell.Empty);

            return availablePanels;
        }

        /// <summary>
        /// Do the media displaying
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private DisplayTaskInfo DisplayMedia(DisplayInfo info, string workspace)
        {
            try
            {
                // Stays null when the request is neither live nor recorded or the camera is not
                // found; the caller adds that null to its results.
                DisplayTaskInfo task = null;

                //obtain the camera
                CameraID camera = null; 

                string eventName = string.Empty;
                // Keyed values handed to the camera's Display. Consumers read them by these string
                // keys, so the key spellings, including the misspelled ones, must stay as they
                // are.
                DisplaybleExtendedData extended = new DisplaybleExtendedData();

                ICamerasManagerService camManagerService = m_WorkItem.Services.Get<ICamerasManagerService>();

                IReviewCamera videoCam = null;
                // For live video the time-zone choice is sent as an extension value. For recorded
                // video it is set on the camera object itself.
                if (info is DisplayLiveInfo)
                {
                    DisplayLiveInfo liveInfo = info as DisplayLiveInfo;

                    camera = liveInfo.Camera;
                    eventName = "DisplayLiveCamera";

                    videoCam = camManagerService.GetCameraByResourceID(camera.SiteResourceID, camera.ResourceID);

                    if (liveInfo.TimeZoneMode == TimeZoneMode.UTC)
                    {
                        extended["TimeZoneModeExtension"] = ReviewTimeZoneMode.UTC;
                    }
                    else if (liveInfo.TimeZoneMode == TimeZoneMode.Local)
                    {
                        extended["TimeZoneModeExtension"] = ReviewTimeZoneMode.Local;
                    }
                }
                else if (info is DisplayRecordedInfo)
                {
                    DisplayRecordedInfo recordedInfo = info as DisplayRecordedInfo;
                    camera = recordedInfo.Camera;
                    eventName = "DisplayRecordedCamera";

                    // An unknown recorded camera returns null right away, before any task is
                    // recorded.
                    videoCam = camManagerService.GetCameraByResourceID(camera.SiteResourceID, camera.ResourceID);
                    if (videoCam == null)
                        return null;
                    // The playback window, seek point and continuous mode are set on the camera
                    // object returned by the manager before Display is called on it.
                    videoCam.Start = recordedInfo.StartTime;
                    videoCam.End = recordedInfo.EndTime;
                    videoCam.Seek = recordedInfo.SeekTime;
                    videoCam.ContinuousPlayback = recordedInfo.ContinuousPlayback;
                    if (recordedInfo.TimeZoneMode == TimeZoneMode.UTC)
                    {
                        videoCam.TimeZoneMode = ReviewTimeZoneMode.UTC;
                    }
                    else if (recordedInfo.TimeZoneMode == TimeZoneMode.Local)
                    {
                        videoCam.TimeZoneMode = ReviewTimeZoneMode.Local;
                    }
                }

                // Non-null only for a live or recorded request whose camera was found, so tasks
                // are never recorded for other requests.
                if (videoCam != null)
                {
                    // The new GUID is used to build the task and is also sent as TaskExtension.
                    // The player handlers later match the item's ContentTaskID against the m_Tasks
                    // keys.
                    string taskID = Guid.NewGuid().ToString();
                    //set the results
                    if (info is DisplayLiveInfo)
                        task = new DisplayLiveTaskInfo(taskID, TaskStatus.NotStarted, info as DisplayLiveInfo);
                    else if (info is DisplayRecordedInfo)
                        task = new DisplayRecordedTaskInfo(taskID, TaskStatus.NotStarted, info as DisplayRecordedInfo);

                    //update the tasks collection
                    m_Tasks.Add(task.ResourceID, task);

                    //prepare for displaying
                    videoCam.DisplayEventName = eventName;
                    // An empty cell name falls back to the active workspace. The assignment writes
                    // into the caller's DisplayInfo, and the name, X and Y are then used to find
                    // the workspace tile.
                    if (info.Cell != null)
                    {
                        if (string.IsNullOrEmpty(info.Cell.Name))
                        {
                            info.Cell.Name = WorkspaceService.ActiveWorkSpace.Name;
                        }
                        Cell displayableCell = new Cell(info.Cell.X, info.Cell.Y, info.Cell.Name);
                        IWorkspaceTile tile = WorkspaceService.GetTileByCell(displayableCell);

                        // Receives the workspace string passed in by DisplayVideo, which is the
                        // target workspace's ResourceID.
                        extended["WorkSpaceModeNameExtenstion"] = workspace;//displaying the camera in the panel
                        // A tile is attached only when it already holds content; an empty or
                        // missing tile adds no TileExtenstion entry.
                        if (tile != null)
                        {
                            if (tile.Content != null)
                            {
                                extended["TileExtenstion"] = tile;
                            }
                        }

                        extended["CellExtension"] = displayableCell;
                    }

                    // An overlay is used only when caption and icon are both present; either one
                    // alone adds nothing.
                    if (info.Overlay != null &&
                        !string.IsNullOrEmpty(info.Overlay.Caption) &&
                        info.Overlay.Icon != null)
                    {
                        string caption = info.Overlay.Caption;
                        extended["OverlayCaptionExtension"] = caption;
                        try
                        {
                            // Decodes the icon bytes into one Image, and the same instance fills
                            // both image arrays. If decoding fails it is logged and the display
                            // goes ahead with the caption only.
                            System.Drawing.Image icon = System.Drawing.Image.FromStream(new System.IO.MemoryStream(info.Overlay.Icon));
                            extended["ImagesExtension"] = new System.Drawing.Image[] { icon };
                            extended["OverlayImagesExtension"] = new System.Drawing.Image[] { icon };
                        }
                        catch (Exception e)
                        {
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                        }
                    }

                    //set id to displaying context
                    extended["TaskExtension"] = taskID;

                    // Sets the application principal on this thread just before Display, so the
                    // display call runs under it.
                    SetPrincipal();

                    videoCam.Display(extended);
                }
                else
                {
                    task = null;
                }


                return task;
            }
            catch (Exception e)
            {
                // Any failure, including a null task when creating the task, is logged and
                // rethrown to DisplayVideo, which logs it again.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }
        #endregion

        #region player event handlers
        /// <summary>
        /// Event handler used when the player starts to play an item
        /// </summary>
        /// <param name="sender">the player that started playing an item</param>
        /// <param name="e">the event information</param>
        [EventSubscription("VideoPlayingStarted", ThreadOption.Background)]
        public void OnVideoPlayingStarted(object sender, EventArgs<IPlayerTile> e)
        {
            // Runs on a background thread. Players whose ContentTaskID is not in m_Tasks were not
            // started by this service and are ignored.
            try
            {
                IPlayerTile player = e.Data;
                if ((player != null) && (player.PlayingItem != null))
                {
                    IReviewMediaContent media = player.PlayingItem;
                    //check first if this is the player that was created to display the task
                    if (media != null && m_Tasks.ContainsKey(media.ContentTaskID))
                    {
                        //this is the player, based on the id obtain the latest task information and update its progress/status
                        TaskResultEventInfo evInfo = new TaskResultEventInfo();
                        // Success is reported as Finished at 100 percent. The result carries the
                        // player's tile info, which is null if that info is not a PlayerTileInfo.
                        evInfo.PercentDone = 100;
                        evInfo.ResourceID = media.ContentTaskID;
                        evInfo.Task = m_Tasks[media.ContentTaskID];
                        evInfo.TaskStatus = TaskStatus.Finished;

                        DisplayTaskResultInfo result = new DisplayTaskResultInfo();
                        result.Tile = player.WorkspaceTileInformation as PlayerTileInfo;
                        evInfo.TaskResult = result;


                        // The task is removed before the event is raised, so a repeated start
                        // event for the same player finds no entry and reports nothing.
                        RemoveTask(media.ContentTaskID);
                        RaiseTaskChangedEvent(evInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Failure is reported at 0 percent with status Failed and no TaskResult; the task is
        /// removed the same way as on success.
        /// </summary>
        [EventSubscription("VideoPlayingFailed", ThreadOption.Background)]
        public void OnVideoPlayingFailed(object sender, EventArgs<IPlayerTile> e)
        {
            try
            {
                IPlayerTile player = e.Data;
                if ((player != null) && (player.PlayingItem != null))
                {
                    IReviewMediaContent media = player.PlayingItem;
                    //check first if this is the player that was created to display the task
                    if (m_Tasks.ContainsKey(media.ContentTaskID))
                    {
                        //this is the player, based on the id obtain the latest task information and update its progress/status
                        TaskFailedEventInfo evInfo = new TaskFailedEventInfo();
                        evInfo.PercentDone = 0;
                        evInfo.ResourceID = media.ContentTaskID;
                        evInfo.Task = m_Tasks[media.ContentTaskID];
                        evInfo.TaskStatus = TaskStatus.Failed;

                        RemoveTask(media.ContentTaskID);
                        RaiseTaskChangedEvent(evInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Event handler used when the player content was overridden
        /// </summary>
        /// <param name="sender">the player that handled the event</param>
        /// <param name="e">the event information</param>
        [EventSubscription("PlayerContentOverriden", ThreadOption.Background)]
        public void OnVideoPlayerContentOverriden(object sender, EventArgs<IPlayerTile> e)
        {
            // Same matching as the started handler but with no try/catch, so an exception here is
            // neither logged nor wrapped by this method.
            IPlayerTile player = e.Data;
            if ((player != null) && (player.PlayingItem != null))
            {
                IReviewMediaContent media = player.PlayingItem;
                //check first if this is the player that was created to display the task
                if ((media != null) && m_Tasks.ContainsKey(media.ContentTaskID))
                {
                    //this is the player, based on the id obtain the latest task information and update its progress/status
                    TaskResultEventInfo evInfo = new TaskResultEventInfo();
                    evInfo.PercentDone = 100;
                    evInfo.ResourceID = media.ContentTaskID;
                    evInfo.Task = m_Tasks[media.ContentTaskID];
                    // An overridden player still counts as complete: 100 percent with status
                    // Overriden, and its tile is still attached.
                    evInfo.TaskStatus = TaskStatus.Overriden;

                    DisplayTaskResultInfo result = new DisplayTaskResultInfo();
                    result.Tile = player.WorkspaceTileInformation as PlayerTileInfo;
                    evInfo.TaskResult = result;

                    RemoveTask(media.ContentTaskID);
                    RaiseTaskChangedEvent(evInfo);
                }
            }
        }
        #endregion

        /// <summary>
        /// Publishes a task's final state to subscribers of VideoDisplayTaskChanged; a null info is
        /// only logged.
        /// </summary>
        private void RaiseTaskChangedEvent(TaskChangedEventInfo info)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "Raising event RaiseTaskChangedEvent");
            if (info == null)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Raising event Tracking change, failed TaskChangedEventInfo = null ");
                return;
            }

            // Global scope delivers the event to subscribers in every work item, not only this
            // one.
            WorkItem.EventTopics["VideoDisplayTaskChanged"].Fire(this, new EventArgs<TaskChangedEventInfo>(info), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// method to set principal when using displayer libraries
        /// </summary>
        private void SetPrincipal()
        {
            try
            {
                // A failure here is rethrown, so DisplayMedia logs it and stops before Display is
                // called.
                System.Threading.Thread.CurrentPrincipal = ReviewHelper.Instance.ApplicationPrincipal;
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }

        private void RemoveTask(string taskID)
        {
            m_Tasks.Remove(taskID);
        }

        /// <summary>
        /// Looked up again from the root work item's services on every access, never cached.
        /// </summary>
        private IWorkSpaceService WorkspaceService
        {
            get
            {
                WorkItem rootWI = m_WorkItem.RootWorkItem; 
                return rootWI.Services.Get<IWorkSpaceService>();
            }
        }

    }
}
