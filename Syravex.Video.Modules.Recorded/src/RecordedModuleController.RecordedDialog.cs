/*
 * Handles requests to show recorded video. It picks camera or preset items out of a display
 * request and either plays them at once, when the request already carries a time range, or first
 * asks for a range in a modal query dialog. OnDisplayRecordedCamera drives the flow.
 * ShowRecordedDialog opens the dialog and fires RecordedDialogOpened, whose handler creates the
 * query-time view stored in m_RecordedQueryTime. SmartPartClosing checks that range before the
 * dialog may close. PlayRecordedCamera reads the range from m_RecordedQueryTime to fill player
 * tiles, so that view must exist before any dialog-driven playback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
namespace Syravex.Video.Modules.Recorded

{
    public partial class RecordedModuleController : WorkItemController
    {
        #region Event Handlers

        /// <summary>
        /// Both topics share one handler, because a digital preset item is resolved to its camera
        /// below and follows the same dialog-or-play path.
        /// </summary>
        [EventSubscription("DisplayRecordedDigitalPreset", ThreadOption.UserInterface)]
        [EventSubscription("DisplayRecordedCamera", ThreadOption.UserInterface)]
        public void OnDisplayRecordedCamera(object sender, DisplayEventArgs args)
        {
            // Handlers may be raised off the UI thread, and the dialogs and tiles used here need
            // it. The call is queued with BeginInvoke and this invocation returns at once, so the
            // caller never waits for the dialog.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {  
                GenericEventHandler<object, DisplayEventArgs> d = OnDisplayRecordedCamera;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, new object[] { sender, args });
                return;
            }

            try
            {
                // These defaults (open range, device time zone, no continuous playback) are used
                // only if no item carries its own range. In that case the dialog path replaces
                // them, apart from seek, which stays at DateTime.MinValue.
                bool isShowRecordedDialog = true;
                DateTime start = DateTime.MinValue;
                DateTime end = DateTime.MaxValue;
                DateTime seek = DateTime.MinValue;
                ReviewTimeZoneMode timeZoneMode = ReviewTimeZoneMode.Device;
                bool continuousPlayback = false;
                ICamerasManagerService camerasManager = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();
                List<IReviewCamera> reviewCameras = new List<IReviewCamera>();
                List<IReviewDigitalPreset> reviewPresets = new List<IReviewDigitalPreset>();
                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> pair in args.List)
                {
                    IReviewCamera reviewCamera = null;
                    SerializedContent serializedContent = null;
                    IReviewDigitalPreset reviewDigitalPreset = null;
                    try
                    {
                        // Serialized content already holds its own times, so no dialog is needed;
                        // the loop stops at the first such item and PlayRecordedCamera builds all
                        // items itself.
                        if (pair.Key is SerializedContent)
                        {
                            isShowRecordedDialog = false;
                            break;
                        }
                        
                        reviewCamera = pair.Key as IReviewCamera;
                        reviewDigitalPreset = pair.Key as IReviewDigitalPreset;
                        if (reviewCamera != null)
                        {
                            IRecorded recorded = reviewCamera as IRecorded;
                            // A camera counts as preset-timed only when both ends are set, e.g.
                            // Start 10:00 with End still at MaxValue still opens the dialog.
                            if (recorded != null && recorded.Start != DateTime.MinValue && recorded.End != DateTime.MaxValue)
                            {
                                isShowRecordedDialog = false;
                                start = recorded.Start;
                                end = recorded.End;
                                seek = recorded.Seek;
                                continuousPlayback = recorded.ContinuousPlayback;
                                timeZoneMode = recorded.TimeZoneMode;

                                // The values are consumed once: resetting the camera's fields
                                // means a later display of the same camera asks for a range again
                                // instead of reusing this one.
                                recorded.Start = DateTime.MinValue;
                                recorded.End = DateTime.MaxValue;
                                recorded.Seek = DateTime.MinValue;
                                recorded.TimeZoneMode = ReviewTimeZoneMode.Device;
                                recorded.ContinuousPlayback = false;

                                // The first preset-timed camera decides the range for every item
                                // in the request, so the loop ends here.
                                break;
                            }
                            
                            reviewCameras.Add(reviewCamera);
                            continue;
                        }
                        if (reviewDigitalPreset != null)
                        {
                            // A preset contributes its underlying camera, so the dialog title and
                            // camera list still have a camera at the matching index.
                            reviewCameras.Add(reviewDigitalPreset.Camera);
                            reviewPresets.Add(reviewDigitalPreset);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {                       
                        // A failure on a known camera is reported by name and logged, and the loop
                        // goes on with the next item. Any other failure is rethrown to the outer
                        // catch, which aborts the whole request.
                        if (reviewCamera != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open camera") + ": " + reviewCamera.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (serializedContent != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open camera") + ": " + serializedContent.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            throw;
                        }
                        
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    }
                }

                // The dialog indexes cameras[0] for its title, so this path expects at least one
                // camera or preset; an empty list throws there and ends in the outer catch.
                if (isShowRecordedDialog)
                {
                    DialogResult dialogResult = ShowRecordedDialog(reviewCameras, reviewPresets, true);
                    // Playback happens only on OK while RecordedActiveView is still null. A
                    // handler that sets that state during the dialog takes over, and this method
                    // then skips playing.
                    if (dialogResult == DialogResult.OK && WorkItem.RootWorkItem.State["RecordedActiveView"] == null)
                    {
                        PlayRecordedCamera(args, m_RecordedQueryTime.StartTime, m_RecordedQueryTime.EndTime, seek, m_RecordedQueryTime.TimeZoneMode, m_RecordedQueryTime.SyncGroup, m_RecordedQueryTime.ContinuousPlayback);
                    }
                    else if (dialogResult == DialogResult.Ignore)
                    {
                        // Ignore means a recorded dialog is already open, so this request neither
                        // plays nor announces a close, and it leaves the existing dialog's state
                        // alone.
                        return;
                    }
                    Cell           cell = Cell.Empty;
                    if (args != null)
                    {
                        foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> pair in args.List)
                        {
                            // When several items are passed, the last item's cell wins. An item
                            // displayed without extended data (double-clicked in a list) has none.
                            if (pair.Value != null && pair.Value["CellExtension"] != null)
                                cell = (Cell)pair.Value["CellExtension"];
                        }
                    }
                    // Fired for every result except Ignore, Cancel included, so listeners see each
                    // close together with the target cell. The state reset and view cleanup run
                    // after listeners have had their turn.
                    WorkItem.EventTopics["RecordedDialogClosed"].Fire(m_RecordedDialog, new Infrastructure.Interface.EventArgs<DialogResult, Cell>(dialogResult, cell), WorkItem, PublicationScope.Global);
                    WorkItem.RootWorkItem.State["RecordedActiveView"] = null;
                    CleanRecordedDialogViews();
                       
                }
                else
                {
                    // The sync flag is always false here; only the dialog path can group players
                    // for synchronized playback.
                    PlayRecordedCamera(args, start, end, seek, timeZoneMode, false, continuousPlayback);
                }
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open recorded."), MessageBoxButtons.OK, MessageBoxIcon.Error);           
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Opens one player tile per item and starts it with recorded content. Serialized items use
        /// their own stored times. Cameras and presets use the range passed in. Per-item failures
        /// on known items are reported and skipped, while anything else aborts the rest of the
        /// batch through the outer catch.
        /// </summary>
        private void PlayRecordedCamera(DisplayEventArgs args, DateTime start, DateTime end, DateTime seek, ReviewTimeZoneMode timeZoneMode, bool sync, bool continuousPlayback)
        {
            try
            {
                IPlayerService playerService = WorkItem.RootWorkItem.Services.Get<IPlayerService>();
                List<Control> playersControls = new List<Control>();
                ICamerasManagerService camerasManager = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();
                List<IPlayer> playerToSync = new List<IPlayer>();

                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> pair in args.List)
                {
                    IReviewCamera reviewCamera = null;
                    SerializedContent serializedContent = null;
                    ReviewRecordedMediaContent recordedContent = null;
                    IReviewDigitalPreset reviewPreset = null;
                    try
                    {
                        // Serialized content is turned into media content right away. The presence
                        // of a digital preset resource ID picks the constructor that also carries
                        // the preset.
                        if (pair.Key is SerializedContent)
                        {
                            serializedContent = pair.Key as SerializedContent;
                            if(string.IsNullOrEmpty(serializedContent.DigitalPresetResourceID))
                                recordedContent = new ReviewRecordedMediaContent(serializedContent.ResourceID, serializedContent.SiteID, serializedContent.StartTime, serializedContent.EndTime, serializedContent.ContinuousPlayback);
                            else
                                recordedContent = new ReviewRecordedMediaContent(serializedContent.ResourceID, serializedContent.SiteID, serializedContent.DigitalPresetResourceID, serializedContent.StartTime, serializedContent.EndTime, serializedContent.ContinuousPlayback);
                        }
                        else
                        {
                            reviewCamera = pair.Key as IReviewCamera;
                            reviewPreset = pair.Key as IReviewDigitalPreset;
                        }
                        IPlayerTile      playerTile = null;
                        Cell             cell = Cell.Empty;
                        string           SelectedWorkSpaceModeName = null;
                        // The TileExtenstion key decides where playback goes. An existing player
                        // tile is reused in place. Any other workspace tile is replaced by a
                        // cached player tile in the same cell. Without a tile, a cached player
                        // tile is shown at the requested cell and workspace mode.
                        if (pair.Value != null && pair.Value["TileExtenstion"] as IWorkspaceTile != null)
                        {
                            if (pair.Value["TileExtenstion"] as IPlayerTile != null)
                            {
                                playerTile = pair.Value["TileExtenstion"] as IPlayerTile;
                                // A maximized reused tile is restored first, so it goes back to
                                // its place in the layout before playing.
                                if (playerTile.IsMaximazed)
                                {
                                    WorkSpaceService.UnMaximizeTile(playerTile);
                                }
                            }
                            else
                            {
                                IWorkspaceTile tile = pair.Value["TileExtenstion"] as IWorkspaceTile;

                                playerTile = playerService.GetPlayerTileFromCache();
                                // The cell is read before the old tile is closed, and the new
                                // player tile is shown at that same spot. This branch requires
                                // WorkSpaceModeNameExtenstion to be present, because ToString is
                                // called on it directly.
                                cell = this.WorkSpaceService.GetTileLocation(tile);
                                tile.Close();
                                WorkSpaceService.Show(playerTile, cell,pair.Value["WorkSpaceModeNameExtenstion"].ToString());                            
                            }
                        }
                        else
                        {
                            playerTile = playerService.GetPlayerTileFromCache();

                            if (pair.Value != null && pair.Value["CellExtension"] != null)
                            {
                                cell = (Cell)pair.Value["CellExtension"];
                            }

                            if (pair.Value != null && pair.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                SelectedWorkSpaceModeName = pair.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            WorkSpaceService.Show(playerTile, cell, SelectedWorkSpaceModeName);

                        }

                        // Serialized content was built earlier. Otherwise camera is checked before
                        // preset, so an item that is both is played as a camera. An item that is
                        // neither leaves recordedContent null, and its first use below throws into
                        // the catch.
                        if (recordedContent == null)
                        {
                            if (reviewCamera != null)
                            {
                                recordedContent = new ReviewRecordedMediaContent(reviewCamera, start, end, seek, timeZoneMode, continuousPlayback);
                            }
                            else if (reviewPreset != null )
                            {
                                recordedContent = new ReviewRecordedMediaContent(reviewPreset, start, end, seek, timeZoneMode, continuousPlayback);
                            }
                        }

                        if (pair.Value != null && pair.Value["TaskExtension"] is string)
                        {
                            recordedContent.ContentTaskID = pair.Value["TaskExtension"] as string;
                        }

                        // Images are attached only when both the overlay and base arrays are
                        // present; a single array on its own is ignored.
                        if (pair.Value != null && pair.Value["OverlayImagesExtension"] is Image[] && pair.Value["ImagesExtension"] is Image[])
                        {
                            recordedContent.OverlayImages = pair.Value["OverlayImagesExtension"] as Image[];
                            recordedContent.Images = pair.Value["ImagesExtension"] as Image[];
                        }
                        
                        if (pair.Value != null && pair.Value["OverlayCaptionExtension"] is string)
                        {
                            recordedContent.Caption = pair.Value["OverlayCaptionExtension"] as string;
                        }

                        // The layout of the tile's actual host wins over the requested mode name,
                        // so marking uses the tab the tile really landed in.
                        if (playerTile != null && playerTile.WorkSpaceHost != null && !string.IsNullOrEmpty(playerTile.WorkSpaceHost.LayoutView))
                        {                            
                            SelectedWorkSpaceModeName = playerTile.WorkSpaceHost.LayoutView;
                        }

                        bool NeedMarking = false;
                        object markObj = null;

                        if (pair.Value != null)
                        {
                            markObj = pair.Value["NeedMarking"];
                            if (markObj != null)
                            {
                                // Absent NeedMarking means mark. A present value marks only if its
                                // text parses as a boolean true, e.g. "True" or "true". Anything
                                // unparsable, such as "yes", leaves NeedMarking false and skips
                                // marking.
                                bool.TryParse(pair.Value["NeedMarking"].ToString(), out NeedMarking);
                            }
                        }
                         
                        if (markObj == null || NeedMarking)
                        {
                            // The resource is marked in the recorded list for the tab name of the
                            // chosen workspace mode.
                            RecordedListViewServiceProp.Mark(WorkSpaceService.GetWorkspaceTabName(SelectedWorkSpaceModeName), recordedContent.ResourceId.ToString());    
                        }
                        

                        if (sync)
                        {
                            // The tile is collected before PlayRecorded, and the group is handed
                            // over only after the loop, so every synced tile of the request is
                            // registered together.
                            playerToSync.Add(playerTile);
                        }

                        playerTile.PlayRecorded(recordedContent);
                    }
                    catch (Exception ex)
                    {                        
                        if (reviewCamera != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open camera") + ": " + reviewCamera.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);                            
                        }
                        else if (serializedContent != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open camera") + ": " + serializedContent.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            throw;
                        }
                        
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    }
                }
                // Sync registration happens once, after all items; an item that failed and was
                // skipped is never added.
                if (playerToSync.Count > 0)
                {
                    SynchronizationManagerService.AddToWaitingList(playerToSync);
                    playerToSync.Clear();
                }

            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open recorded."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Asks the user to resolve an ambiguous local time and adjusts the query range
        /// accordingly. Returns false only when the dialog is cancelled, leaving the range
        /// unchanged.
        /// </summary>
        public bool DisplayDaylightSavingTimeDialog(IReviewTimeZoneInformation timeZone)
        {

            // The view is shown fixed-size, always on top and modal, placed by MonitorHelper from
            // the view size, and it blocks until the user answers.
            ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

            DayLightSavingDialogView view = WorkItem.SmartParts.AddNew<DayLightSavingDialogView>("DayLightSavingDialogView");
            view.Presenter.TimeZone = timeZone;
            
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            //Set the view title for the extended window
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Ambiguous Time Specified");
            info.Modal = true;
            info.ControlBox = false; // disable closing with Alt+F4
            info.FormBorderStyle = FormBorderStyle.FixedDialog;
            info.Width = 474;
            info.Height = 246;
            info.TopMost = true;
            info.DockStyle = DockStyle.Fill;
            info.FormStartPosition = FormStartPosition.Manual;
            info.Location = MonitorHelper.GetDialogLocationToDisplay(view.Size);

            DialogResult result = workSpace.ShowDialog(view, info);
            if (result == DialogResult.Cancel)
            {
                return false;
            }

            // When the user answers that the time is not daylight saving time, each ambiguous
            // endpoint is moved forward by DayLightDelta minutes. For example, with a delta of 60,
            // an ambiguous start of 01:30 becomes 02:30, while a non-ambiguous end stays as it
            // was. isAmbiguous is set whenever this answer is given, even if neither endpoint
            // changes.
            if(!view.Presenter.IsDayLightSavingTime)
            {
                isAmbiguous = true;

                if(ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(m_RecordedQueryTime.StartTime, timeZone))
                    m_RecordedQueryTime.StartTime = m_RecordedQueryTime.StartTime.AddMinutes(Convert.ToDouble(timeZone.DayLightDelta));

                if (ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(m_RecordedQueryTime.EndTime, timeZone))
                    m_RecordedQueryTime.EndTime = m_RecordedQueryTime.EndTime.AddMinutes(Convert.ToDouble(timeZone.DayLightDelta));
            }

            return true;
        }

        /// <summary>
        /// Builds, announces and shows the modal recorded query dialog, returning its result.
        /// Returns Ignore without showing anything when a dialog registered as RecordedDialog
        /// already exists, which keeps only one open at a time.
        /// </summary>
        private DialogResult ShowRecordedDialog(IList<IReviewCamera> cameras, IList<IReviewDigitalPreset> presets, bool addExternalsSubView)
        {
            if (WorkItem.SmartParts.Contains("RecordedDialog"))
            {
                return DialogResult.Ignore;
            }

            // Cleared before the dialog opens, so the caller's later check of RecordedActiveView
            // sees only what was set during this dialog.
            WorkItem.RootWorkItem.State["RecordedActiveView"] = null;

            // Title rule: more than one camera gives a group title. One camera with exactly one
            // preset names both, preset first. Otherwise the single camera is named.
            if (cameras.Count > 1)
            {
                m_Info.Title = string.Format(ReviewLocalizationManager.Instance.LocalizeString("Video Query -") + " " + ReviewLocalizationManager.Instance.LocalizeString("Camera Groups"));
            }
            else
            {
                if (presets != null && presets.Count == 1)
                {
                    m_Info.Title = string.Format(ReviewLocalizationManager.Instance.LocalizeString("Video Query -") + " " + presets[0].Name + " - " + cameras[0].Name);
                }
                else
                {
                    m_Info.Title = string.Format(ReviewLocalizationManager.Instance.LocalizeString("Video Query -") + " " + cameras[0].Name);
                }
            }

            // The camera list is published in root state before the dialog view is created.
            WorkItem.RootWorkItem.State["Cameras"] = cameras;
            m_RecordedDialog = WorkItem.SmartParts.AddNew<RecordedDialogView>("RecordedDialog");
            // The workspace is registered before RecordedDialogOpened fires, so that topic's
            // subscribers find the dialog already set up. OnRecordedDialogOpened runs
            // synchronously on this thread and fills m_RecordedQueryTime before the dialog is
            // shown.
            m_RecordedDialog.RegisterWorkspace();

            WorkItem.EventTopics["RecordedDialogOpened"].Fire(this, new Infrastructure.Interface.EventArgs<bool>(addExternalsSubView), WorkItem, PublicationScope.Global);
            
            ExtendedWindowWorkSpaceAutoDispose workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;
            // The close check is attached every time a dialog opens. SmartPartClosing removes it
            // again once a close is accepted, so handlers do not pile up across dialogs.
            workSpace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(SmartPartClosing);

            m_Info.DockStyle = DockStyle.Fill;
            m_Info.TopMost = true;
            m_Info.AccessibiltyName = "RecordedDialog";
            try
            {
                m_Info.FormStartPosition = FormStartPosition.Manual;
                // If computing a monitor-based location fails, the error is logged and the dialog
                // falls back to being centered on screen.
                m_Info.Location = MonitorHelper.GetDialogLocationToDisplay(m_RecordedDialog.Size);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                m_Info.Location = new Point();
                m_Info.FormStartPosition = FormStartPosition.CenterScreen;
            }
            // Display dialog
            return workSpace.ShowDialog(m_RecordedDialog, m_Info);
        }

        /// <summary>
        /// Fired when a Show Recorded Camera is requested.
        /// </summary>
        [EventSubscription("ShowRecordedDialog", ThreadOption.UserInterface)]
        public void OnShowRecordedDialog(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IList<IReviewCamera>> e)
        {
            // Unlike the display handler, this one marshals with a blocking Invoke, so the caller
            // waits until the dialog closes. The dialog result is dropped: this path only shows
            // the dialog, with no presets and no externals sub view, and it neither plays nor
            // fires RecordedDialogClosed.
            MethodInvoker taskDelegate = null;

            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                ReviewHelper.Instance.UISyncContextControl.Invoke(taskDelegate = delegate() 
                    {
                        ShowRecordedDialog(e.Data, null, false);
                    }
                );
                return;
            }

            ShowRecordedDialog(e.Data, null, false);
        }

        /// <summary>
        /// Vetoes closing of the recorded dialog when an OK result has too long a range or when a
        /// RecordedDialogClosing subscriber cancels. Other smart parts closing in the same
        /// workspace pass through untouched.
        /// </summary>
        private void SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            try
            {
                if (e.SmartPart == (object)m_RecordedDialog)
                {
                    // The result is read from the hosting form, because the view's parent is the
                    // dialog window that holds the button result.
                    DialogResult dialogResultOfCurrentView = ((Form)(((Control)e.SmartPart).Parent)).DialogResult;
                    // Milliseconds are dropped before the hour difference is taken. For example,
                    // 10:00:00.700 to 14:00:00.200 becomes 10:00:00 to 14:00:00, exactly 4 hours.
                    // That way sub-second parts alone cannot push a range over the limit.
                    DateTime start = m_RecordedQueryTime.StartTime.AddMilliseconds(-m_RecordedQueryTime.StartTime.Millisecond);
                    DateTime end = m_RecordedQueryTime.EndTime.AddMilliseconds(-m_RecordedQueryTime.EndTime.Millisecond);
                    double diff = end.Subtract(start).TotalHours;
                    // Only an OK close is length-checked, so Cancel always closes. Setting Cancel
                    // keeps the dialog open for the user to correct the range.
                    if (dialogResultOfCurrentView == DialogResult.OK && diff > MAX_HOURS_TO_QUERY)
                    {
                        string msg = ReviewLocalizationManager.Instance.LocalizeString("Time duration for recorded video query can not exceed") + " " + MAX_HOURS_TO_QUERY.ToString() + " " + ReviewLocalizationManager.Instance.LocalizeString("Hours");
                        ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }

                    // Other modules get a chance to veto the close through the shared cancel flag,
                    // after the local length check has passed.
                    ModalWorkspaceCancelEventArgs mwe = new ModalWorkspaceCancelEventArgs(m_RecordedDialog, dialogResultOfCurrentView);
                    WorkItem.EventTopics["RecordedDialogClosing"].Fire(m_RecordedDialog, mwe, WorkItem, PublicationScope.Global);
                    if (mwe.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Removal happens only when the close goes ahead, so a vetoed dialog keeps
                        // its validation for the next attempt.
                        WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(SmartPartClosing);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Without a ThreadOption this runs synchronously on the publisher's thread, inside
        /// ShowRecordedDialog, before the dialog is displayed.
        /// </summary>
        [EventSubscription("RecordedDialogOpened")]
        public void OnRecordedDialogOpened(object sender, EventArgs e)
        {
            try
            {
                //Create RecordedQueryTime smart part and and show it in the relevant zone                
                this.m_RecordedQueryTime = WorkItem.SmartParts.AddNew<RecordedQueryTimeView>("RecordedQueryTime");
                // The query-time view goes into the top zone of the dialog's zone workspace. A
                // failure here is only logged, leaving m_RecordedQueryTime as it was before, so
                // later reads of the range depend on that earlier value.
                ZoneSmartPartInfo spInfo = new ZoneSmartPartInfo("RecordedViewTopZone");
                WorkItem.Workspaces["RecordedDialogZoneWorkSpace"].Show(m_RecordedQueryTime, spInfo);
              
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        #endregion
    }
}
