/*
 * Handles the PTZ pattern commands (run, start recording, stop recording) and keeps every player's
 * PTZ controls in step with who currently holds each camera. A PtzStatusChanged event flows
 * through OnPtzStatusChanged to UpdatePtzLockState, which branches to UpdatePtzDisplayInUse or
 * UpdatePtzDisplayNotInUse, and these finish in SetPtzContextMenuStatus to set overlays, buttons,
 * bars and menu items. The per-camera m_PtzState holds the pattern being recorded, and the tile
 * closing, closed and item-changed handlers stop that recording before a player goes away or
 * switches content. The player's play button is disabled when pattern recording starts and
 * re-enabled when it is stopped or PTZ control is taken away. Dialog-closing validation for saved
 * pattern names and preset numbers also lives here.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using System.Collections.Generic;
using System.Linq;
 
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Ptz.Services;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
 
using Size = System.Drawing.Size;
using ThreadOption = Microsoft.Practices.CompositeUI.EventBroker.ThreadOption;
 
namespace Syravex.Video.Modules.Ptz
{
    public partial class PtzModuleController : WorkItemController
    {
        #region Patterns Commands
 
        /// <summary>
        /// Runs the saved pattern carried by the command on that pattern's own camera. Every
        /// failure is logged and shown as a localized message, not rethrown, including a wrong args
        /// type.
        /// </summary>
        [CommandHandler("PatternRunCommand")]
        public void OnPatternRunCommand(object sender, System.EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPatternRunCommand");
            try
            {
                // The args must be an EventArgs<IReviewPattern>; any other type throws an
                // InvalidCastException, which the catch below handles.
                IReviewPattern savedPattern = ((Infrastructure.Interface.EventArgs<IReviewPattern>)args).Data;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Run Pattern {0}",savedPattern.Name));
                m_PtzPatternsService.RunPattern(savedPattern.Camera, savedPattern);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("run pattern failed."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
 
        /// <summary>
        /// Unlike the run handler there is no try/catch here, so the limit exception and any
        /// service failure reach whoever executed the command. The play button stays disabled until
        /// PatternStopRecordingCommand or UpdatePtzDisplayInUse re-enables it.
        /// </summary>
        [CommandHandler("PatternStartRecordingCommand")]
        public void PatternRecordingCommand(object sender, System.EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - PatternRecordingCommand");
            var camera = ((Infrastructure.Interface.EventArgs<IReviewCamera>)args).Data;
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Pattern Recording Command {0}", camera.Name));
            // This check runs before the play button is touched. For example, a camera supporting
            // 8 patterns with 8 already stored throws here and the button is left as it was.
            if (SavedPatternsLimitReached(camera))
            {
                throw new Exception("Maximum number of saved patterns has been reached. Please delete one of them before saving a new one.");
            }
            EnablePlayerPlayButton(false);
            // A result of -1 means no free pattern number, and then no pattern is created or
            // recorded.
            int newPatternNumber = FindFirstAvailablePatternNumber(camera);
            if (newPatternNumber != -1)
            {
                IReviewPattern newPattern = m_PtzPatternsService.NewPattern(camera, newPatternNumber);
                newPattern.Name = "New Pattern";
                m_PtzPatternsService.StartRecordingPattern(camera, newPattern);
            }
        }
        /// <summary>
        /// Compares the count of stored patterns with the camera's supported count. With 5
        /// supported, 5 stored gives true and 4 stored gives false. A camera reporting 0 supported
        /// patterns always gives true.
        /// </summary>
        private bool SavedPatternsLimitReached(IReviewCamera camera)
        {
            if (m_PtzPatternsService.GetAllPatterns(camera).Count >= m_PtzPatternsService.GetNumberOfSupportedPatterns(camera))
            {
                return true;
            }
            return false;
        }
 
        /// <summary>
        /// Reverses the start handler: stops recording the pattern in the args on its own camera,
        /// then re-enables the play button.
        /// </summary>
        [CommandHandler("PatternStopRecordingCommand")]
        public void PatternStopRecordingCommand(object sender, System.EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - PatternStopRecordingCommand");
            var recordedPattern = ((Infrastructure.Interface.EventArgs<IReviewPattern>)args).Data;
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Pattern Stop Recording Command {0}", recordedPattern.ToString()));
            m_PtzPatternsService.StopRecordingPattern(recordedPattern.Camera, recordedPattern);
            EnablePlayerPlayButton(true);
        }
 
        #endregion
 
        #region Ptz Events
 
 
        /// <summary>
        /// Runs on the UI thread because it changes controls directly. It applies one camera's
        /// status to each open docked player and to each tear-off that is showing that camera.
        /// </summary>
        [EventSubscription("PtzStatusChanged", ThreadOption.UserInterface)]
        public void OnPtzStatusChanged(object sender, Infrastructure.Interface.EventArgs<IReviewPtzStatus> args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPtzStatusChanged");
            IReviewPtzStatus status = args.Data;
            IReviewCamera camera = status.Camera;
            // Only the log line depends on these checks. The updates below run whether or not they
            // pass.
            if (status != null && status.CurrentMember != null && status.CurrentMember.Name != null && camera != null && camera.Name != null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ Camera " + camera.Name + " was granted to User: " + status.CurrentMember.Name);
            }
            IPlayer currentPlayer = WorkSpaceService.SelectedWorkSpaceTile as IPlayer;
            IReviewCamera currentPlayerCamera = GetCameraFromPlayer(currentPlayer);
            // True only when the selected tile is showing this camera. It is passed as
            // updatePtzCotrol, so the shared docked button and bar change only for the selected
            // camera, while overlays are updated on every matching player.
            var selectedPlayerToPTZEvent = currentPlayerCamera != null && currentPlayerCamera.ResourceID == camera.ResourceID;
            var openedPlayers = WorkSpaceService.GetOpenedTiles<IPlayer>();
            foreach (IPlayer tile in openedPlayers)
            {
               // Tiles that are not playing live camera content have no PTZ state to show.
               if (tile == null || tile.PlayMode != ContentType.Camera)
               {
                  continue;
               }
               var eventCamera = GetCameraFromPlayer(tile);
               if (eventCamera != null && eventCamera.ResourceID == camera.ResourceID)
               {
                  // All docked players share m_PTZButton and m_MainPtzBar, and this path always
                  // passes released as true.
                  UpdatePtzLockState(status, tile, m_PTZButton, m_MainPtzBar, true, selectedPlayerToPTZEvent);
               }
            }
            // Each tear-off owns a button and a bar found by its TileID, so its controls are
            // always updated (updatePtzCotrol is true).
            IEnumerable<IWorkspaceTile> tearOffs = WorkSpaceService.GetOpenedTearOffs();
            foreach (IWorkspaceTile tile in tearOffs)
            {
                var tileAsPlayer = tile as IPlayerTile;
                if (tileAsPlayer != null)
                {
                    if (tileAsPlayer.PlayingItem is IReviewLiveMediaContent)
                    {
                        IReviewCamera eventCamera = ((IReviewLiveMediaContent)tileAsPlayer.PlayingItem).ContentItem as IReviewCamera;
                        if (eventCamera != null && eventCamera.ResourceID == camera.ResourceID)
                        {
                            UpdatePtzLockState(status, tileAsPlayer, GetPtzButtonFromTearOff(tileAsPlayer), GetPtzBarFromTearOff(tileAsPlayer), true, true);
                        }
                    }
                }
            }
        }
 
        /// <summary>
        /// The admin lock takes precedence. Otherwise the timed-lock icon is chosen when the
        /// controlling priority is positive and not above the user's priority. For example,
        /// unlocked with controlling 2 and user 3 gives PtzLockTime.png. Controlling 4 with user 3,
        /// or controlling 0, gives null, so no overlay is added.
        /// </summary>
        private string getOverlayStatusImage(int controllingUserPtzPriority, int userPTZPriority, bool isPTZLocked)
        {
            string overlayStatusImage = null;
            if (isPTZLocked)
            {
                //locked by admin forever
                overlayStatusImage = "PtzLock.png";
            }
            else if (controllingUserPtzPriority > 0 && controllingUserPtzPriority <= userPTZPriority)
            {
                //locked for PTZ token expiration
                overlayStatusImage = "PtzLockTime.png";
            }
 
            return overlayStatusImage;
        }
 
        /// <summary>
        /// A CurrentUserPriority of zero or more means someone holds the PTZ, and a negative value
        /// means it is free. When another user holds it, the player gets a lock overlay and the
        /// in-use display. When the logged-in user holds it, nothing changes. When it is free and
        /// the ids differ, the overlay is removed and the not-in-use display is applied. released
        /// is only forwarded.
        /// </summary>
        private void UpdatePtzLockState(IReviewPtzStatus status, IPlayer player, NGImageButton ptzButton, PtzToolBarView ptzBar, bool released, bool updatePtzCotrol)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - UpdatePtzLockState");
            int userPTZPriority = GetUserPtzPriority(status.SiteID); 
            string loggedInUserResourceID = status.LoggedInUserResourceID; 
 
            // PTZ is held by a user.
            if (status.CurrentUserPriority >= 0)
            {
                if (status.CurrentMember != null)
                {
                    string currentMemberResourceID = status.CurrentMember.ResourceID;
                    if (loggedInUserResourceID != currentMemberResourceID)
                    {
                        // The localized prefix plus the holder's name is written to the client log
                        // even when getOverlayStatusImage returns null and no overlay is shown.
                        string message = string.Format(ReviewLocalizationManager.Instance.LocalizeString("PTZ locked by") + " {0}", status.CurrentMember.Name);
                        string overlayStatusImage = getOverlayStatusImage(status.CurrentUserPriority, GetUserPtzPriority(status.SiteID), status.IsLocked);
                        if (overlayStatusImage != null)
                        {
                            player.AddOverlayStatusImage(overlayStatusImage, message);   
                        }
                        ReviewHelper.Instance.WriteToClientLog(TraceLevel.Info, message);
 
                        if (updatePtzCotrol)
                        {
                            UpdatePtzDisplayInUse(status, player, ptzButton);
                        }
                    }                          
                } // no need to display Lock
            }
            else
            {
                string currentMemberResourceID = string.Empty;
                if (status.CurrentMember != null)
                {
                    // A free status may still name a member. Without one, the logged-in id is
                    // compared with string.Empty.
                    currentMemberResourceID = status.CurrentMember.ResourceID;
                }
                if (loggedInUserResourceID != currentMemberResourceID)
                {
                    player.RemoveOverlayStatusImage();
 
                    if (updatePtzCotrol)
                    {
                        UpdatePtzDisplayNotInUse(status, player, ptzButton, ptzBar, released);
                    }
                }
            }
        }
 
        /// <summary>
        /// Chooses by priority. Example: user 3 with current 2 takes the first branch, which hides
        /// the bar and disables controls. User 2 with current 3 takes the second branch. With equal
        /// values the first branch applies unless an admin is controlling. Both at 1 and unlocked
        /// goes to the first branch. Both at 1 and locked goes to the first branch for a non-admin
        /// holder and to the second branch for an admin holder.
        /// </summary>
        private void UpdatePtzDisplayInUse(IReviewPtzStatus status, IPlayer player, NGImageButton ptzButton)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - UpdatePtzDisplayInUse");
            bool isAdmin = IsAdminControlling(status);
            int userPTZPriority = GetUserPtzPriority(status.SiteID); 
            if (userPTZPriority > status.CurrentUserPriority || 
                (userPTZPriority == status.CurrentUserPriority && !isAdmin) ||
                (userPTZPriority == 1 && status.CurrentUserPriority == 1 && !status.IsLocked))
            {
                // hide ptz bar when the ptz is in use do when the PTZ is admin we never want to hide the bar
                if (ptzButton != null)
                {
                    // A priority-1 user keeps the button, the context menu and the HUD. Only the
                    // pressed state is reset and DisplayPtzBar is run. Any other priority also
                    // loses the button, the menu entry and the HUD.
                    if (userPTZPriority != 1)
                    {
                        ChangePressedPtzButton(ptzButton, false);
                        WorkItem.Commands["DisplayPtzBar"].Execute();
                        EnablePtzButton(ptzButton, false);
                        SetPtzContextMenuStatus(player as IWorkspaceTile, false);
                        WorkItem.Commands["PtzHudHideCommand"].Execute(new EventArgs<IPlayer>(player));
                    }
                    else
                    {
                        ChangePressedPtzButton(ptzButton, false);
                        WorkItem.Commands["DisplayPtzBar"].Execute();
                    }
                    // Losing control ends any pattern recording on the selected player's camera.
                    // Errors are only logged, so the control changes above stay in effect.
                    try
                    {
                        // This uses the selected player's camera, not the camera of the player
                        // parameter.
                        IReviewCamera camera = GetSelectedPlayerCamera();
                        if (camera != null && IsCameraInStartRecordingState(camera))
                        {
                            // m_PtzState is indexed by camera and holds the pattern currently
                            // being recorded, which can be null.
                            IReviewPattern recordedPattern = m_PtzState[ camera].CurrentRecordedPattern;
                            if(recordedPattern != null)
                            {
                                m_PtzPatternsService.StopRecordingPattern(recordedPattern.Camera, recordedPattern);
                            }
                            EnablePlayerPlayButton(true);
                        }
                    }
                    catch (Exception e)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "failed to stop recording " + e.Message);
                    }
                }
            }
            else if (userPTZPriority < status.CurrentUserPriority ||
                (userPTZPriority == 1 && status.CurrentUserPriority == 1 && status.IsLocked))
            {
                // Authority and Admin cases where the user has higher priority than PTZ -> enable control bar
                if (status.IsLocked) 
                {
                    EnablePtzButton(ptzButton, true);
                }
                else
                {
                    // show ptz bar when the ptz is not in use
                    ShowMainPtzBar(true);
                }
            }
        }
 
        /// <summary>
        /// Uses the same priority test as UpdatePtzDisplayInUse. In the first branch the PTZ is
        /// usable by this user: the button is enabled and the HUD is shown only when released is
        /// false, which OnPtzStatusChanged never passes. Capabilities are then re-queried globally
        /// and the main bar is shown according to released.
        /// </summary>
        private void UpdatePtzDisplayNotInUse(IReviewPtzStatus status, IPlayer player, NGImageButton ptzButton, PtzToolBarView ptzBar, bool released)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - UpdatePtzDisplayNotInUse");
            bool isAdmin = IsAdminControlling(status);
            int userPTZPriority = GetUserPtzPriority(status.SiteID); 
            if (userPTZPriority > status.CurrentUserPriority || 
                (userPTZPriority == status.CurrentUserPriority && !isAdmin) ||
                (userPTZPriority == 1 && status.CurrentUserPriority == 1 && !status.IsLocked))
            {
                EnablePtzButton(ptzButton, true);
                // this is called when the PTZ is released/free
                if (!released)
                {
                    // only show the bar when the button was released 
                    WorkItem.Commands["PtzHudShowCommand"].Execute(new EventArgs<IPlayer>(player));
                }
                //Re-Check for PTZ capabilities. Not all HPTZ cameras have same capabilities. 
                WorkItem.EventTopics["UpdatePTZSupportedCapabilities"].Fire(this, System.EventArgs.Empty, WorkItem, PublicationScope.Global);
                // Runs after the capability event fires, so the bar is shown once the capability
                // re-check has been requested.
                ShowMainPtzBar(released);
            }   
            else if (userPTZPriority < status.CurrentUserPriority ||
                (userPTZPriority == 1 && status.CurrentUserPriority == 1 && status.IsLocked))
            {
                // Authority and Admin cases where the user has higher priority than PTZ -> enable control bar
                // the PTZ is in use and not controlled by an admin but a user whose priority is lower than the current user priority
                if (status.IsLocked && ptzBar.Visible)
                {
                    WorkItem.Commands["PtzHudShowCommand"].Execute(new EventArgs<IPlayer>(player));
                }
            }
            // Runs after both branches. The menu item is enabled unless the PTZ is locked, and its
            // close or show state is taken from released and from the button's current pressed
            // state.
            SetPtzContextMenuStatus(player as IWorkspaceTile, !status.IsLocked, released, ptzButton.Pressed);          
        }
 
        /// <summary>
        /// The menu item is stored in the root LightItems under "Hide Ptz Bar" plus the TileID, and
        /// the method returns quietly when it is missing. Example: enabled with released true and
        /// the button not pressed gives the show-bar state, while released false gives the
        /// close-bar state.
        /// </summary>
        private void SetPtzContextMenuStatus(IWorkspaceTile tile, bool isEnable, bool released, bool ptzButtonPressed)
        {
            if (!WorkItem.RootWorkItem.LightItems.Keys.Contains("Hide Ptz Bar" + tile.TileID))
            {
                return;
            }
            ExtendedToolStripMenuItem hidePtzBar = WorkItem.RootWorkItem.LightItems["Hide Ptz Bar" + tile.TileID] as ExtendedToolStripMenuItem;
            EnablePtzMenuItem(hidePtzBar, isEnable); // enable/disable the menu item
 
            if (isEnable)// enable the menu item
            {
                if (!released || ptzButtonPressed)// button is pressed or it is released
                {
                    UpdatePtzContextMenuItemToClosePtzBar(tile);
                    return;
                }
            }
            UpdatePtzContextMenuItemToShowPtzBar(tile);
        }
 
        /// <summary>
        /// Passes released as false and pressed as true, so enabling gives the close-bar state and
        /// disabling gives the show-bar state.
        /// </summary>
        private void SetPtzContextMenuStatus(IWorkspaceTile tile, bool isEnable)
        {
            SetPtzContextMenuStatus(tile, isEnable, false,true);
        }
 
        #endregion
 
        #region Patterns Events
 
        /// <summary>
        /// Assumes the closing smart part is a Control hosted directly in a Form; otherwise the
        /// casts throw. Validation is skipped when the dialog was cancelled, and setting e.Cancel
        /// keeps the dialog open.
        /// </summary>
        void workSpace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (((Form)((Control)e.SmartPart).Parent).DialogResult != DialogResult.Cancel)
            {
                // A duplicate pattern name blocks the close until the user types a different name.
                if (e.SmartPart == m_SavePatternView && PatternNameAlreadyExists(m_SavePatternView.PatternName))
                {
                    e.Cancel = true;
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("pattern already exists with this name. please enter a new name."),MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // Applies only when adding a preset, not updating one. A duplicate number asks
                // whether to replace it, and No keeps the dialog open. The name check runs only
                // when the number is unused.
                if (e.SmartPart == m_AddPresetView && !m_AddPresetView.Presenter.IsUpdate)
                {
                    if (PresetNumberAlreadyExists(m_AddPresetView.Presenter.PresetNumber))
                    {
                        DialogResult dr = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("A preset already exists with this numeric preset value. Are you sure you want to replace it?"), 
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                    }
                    else if (PresetNameAlreadyExists(m_AddPresetView.Presenter.PresetName))
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("A preset already exists with this name. Please enter a new name."),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    }
                }
            }
        }
        #endregion
 
 
        #region Player Events
 
        /// <summary>
        /// Runs on a background thread. It removes the tile's context items, stops any pattern
        /// recording on its camera, and closes the camera's PTZ manager and clears its state when
        /// CanClosePtzManager allows it.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.Background)]
        public void OnPlayerClosed(object sender, EventArgs<ITile> e)
        {
            try
            {
               IPlayerTile player = e.Data as IPlayerTile;
               if (player != null)
                {
                    RemovePlayerContextMenuItems(player);
                    IReviewCamera camera = GetCameraFromPlayer(player);
                    if (camera != null && camera.IsPTZ && IsCameraInStartRecordingState(camera))
                    {
                        IReviewPattern recordedPattern = m_PtzState[camera].CurrentRecordedPattern;
                        if(recordedPattern != null)
                        {
                            m_PtzPatternsService.StopRecordingPattern(camera, recordedPattern);
                        }
                    }
                    IReviewLiveMediaContent liveMediaContent = player.PlayingItem as IReviewLiveMediaContent;
                    if (liveMediaContent != null)
                    {
                        IReviewCamera eventCamera = liveMediaContent.ContentItem as IReviewCamera;
                        if (eventCamera != null && eventCamera.IsPTZ)
                        {
                            if (CanClosePtzManager(camera))
                            {
                                m_PtzService.ClosePtzCameraManager(camera);
                                // The state is removed after the manager closes, so a later
                                // m_PtzState lookup for this camera starts from nothing.
                                m_PtzState.RemoveCameraState(camera);
                            }
                        }
                    }
                }
            }
            catch (Syravex.VideoSolutions.Business.Common.ClientSDKException ex)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message);
                ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error closing tiles."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
 
 
 
        /// <summary>
        /// Runs on the UI thread and can veto the close. When a recording is in progress and
        /// TerminateRecordingPatternRequired returns false, the close is cancelled and recording
        /// continues. Exceptions are only logged, so closing goes ahead.
        /// </summary>
        [EventSubscription("TileClosing", ThreadOption.UserInterface)]
        public void OnTileClosing(object sender, TileCancelClosingEventArgs args)
        {
            try
            {
                IPlayerTile player = args.Tile as IPlayerTile;
                if (player != null && player.PlayingItem != null)
                {
                    player.RemoveOverlayStatusImage();
                    IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                    if (camera != null && camera.IsPTZ)
                    {
                        // The lock overlay smart part is registered under "PtzLockOverlay" plus
                        // the TileID and is removed only when present.
                        if (WorkItem.SmartParts.Contains("PtzLockOverlay" + player.TileID))
                        {
                            RemovePtzLockOverlay(player);
                        }
 
                        if (IsCameraInStartRecordingState(camera))
                        {
                            bool requiredStopRecording = TerminateRecordingPatternRequired(camera);
                            if (requiredStopRecording)
                            {
                                IReviewPattern recordedPattern = m_PtzState[camera].CurrentRecordedPattern;
                                if(recordedPattern != null)
                                {
                                    m_PtzPatternsService.StopRecordingPattern(camera, recordedPattern);
                                }
                            }
                            else
                            {
                                args.Cancel = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
 
        /// <summary>
        /// When a tile's content changes, its overlay is cleared. A recording in progress on the
        /// camera from GetCameraFromPlayer is stopped with a notice to the user, and that camera's
        /// PTZ manager is closed. Exceptions are only logged.
        /// </summary>
        [EventSubscription("TileItemChanged", ThreadOption.UserInterface)]
        public void OnTileItemChanged(object sender, EventArgs<IPlayer> e)
        {
            try
            {
                var tile = e.Data;
                if (tile != null)
                {
                    tile.RemoveOverlayStatusImage();
                    IReviewCamera camera = GetCameraFromPlayer(tile);
                    if (IsCameraInStartRecordingState(camera))
                    {
                        IReviewPattern recordedPattern = m_PtzState[camera].CurrentRecordedPattern;
                        if(recordedPattern != null)
                        {
                            m_PtzPatternsService.StopRecordingPattern(camera, recordedPattern);
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Pattern Recording was stopped for camera:") + " " + camera.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    m_PtzService.ClosePtzCameraManager(camera);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
 
 
        #endregion
 
        /// <summary>
        /// Resolved from the WorkItem services on first read and cached in m_WorkSpaceService. The
        /// setter replaces the cached instance.
        /// </summary>
        public IWorkSpaceService WorkSpaceService
        {
            get
            {
               if (m_WorkSpaceService == null)
               {
                  m_WorkSpaceService = base.WorkItem.Services.Get<IWorkSpaceService>();
               }
               return m_WorkSpaceService;
            }
            set
            {
               m_WorkSpaceService = value;
            }
        }
 
        /// <summary>
        /// The ServiceDependency attribute lets the CompositeUI builder inject this service when
        /// the controller is built.
        /// </summary>
        [ServiceDependency]
        public IAuthorizationManagerService AuthorizationManagerService
        {
            get
            {
               return m_AuthorizationManagerService;
            }
            set
            {
               m_AuthorizationManagerService = value;
            }
        }
 
        /// <summary>
        /// Looked up on each access rather than cached.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get
            {
                return WorkItem.Services.Get<IActionCatalogService>();
            }
        }
 
        /// <summary>
        /// Each tear-off's bar is registered as a smart part under "PtzToolBarView" plus the
        /// TileID. The result is null if that key holds something other than a PtzToolBarView.
        /// </summary>
        private PtzToolBarView GetPtzBarFromTearOff(IPlayerTile tearOff)
        {                    
            return WorkItem.SmartParts["PtzToolBarView" + tearOff.TileID] as PtzToolBarView;
        }
 
        /// <summary>
        /// Each tear-off's button is kept in WorkItem.Items under "PtzButtonTearOff" plus the
        /// TileID. The result is null if that entry is not an NGImageButton.
        /// </summary>
        private NGImageButton GetPtzButtonFromTearOff(IPlayerTile tearOff)
        {
            return WorkItem.Items["PtzButtonTearOff" + tearOff.TileID] as NGImageButton;
        }
    }
}
