using System;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.Services;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using IReviewCamera = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewCamera;
using ReviewHelper = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper;

namespace Syravex.Video.Modules.Ptz
{
    public partial class PtzModuleController : WorkItemController
    {
        /// <summary>
        /// This function is called when we first start floating a tile. We create the ptz toolbar and add it to the top bar of the tile
        /// </summary>
        /// <param name="tearoff">The new floating tile that we are creating</param>
        private void AddTearOffPtzToolBar(IPlayerTile tearoff)
        {
            // The indexer on UIExtensionSites is used with no Contains check, so the
            // "TileTopBarChild" site for this tile must already be registered.
            UIExtensionSite tileTopBarSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBarChild" + tearoff.TileID];
            
            //make sure that we didn't add another ptz tool bar for this tile ( this will happen when we start floating multiple tiles at the same time)
            if (GetPtzToolBarForTile(tearoff, tileTopBarSite) == null)
            {
                //create the toolbar view
                PtzToolBarView ptzToolBar = WorkItem.SmartParts.AddNew<PtzToolBarView>("PtzToolBarView" + tearoff.TileID);

                //add the toolbar view to the top bar uiextension site
                tileTopBarSite.Add(ptzToolBar);

                //hide the toolbar by default
                ptzToolBar.Visible = false;
                ptzToolBar.Dock = DockStyle.Fill;

            }
        }

        /// <summary>
        /// This is the event handler for the event that fires when float tile has been closed. We use this event
        /// to remove the ptz ui we had added for this tile.
        /// </summary>
        /// <param name="tearoff">tile that have been closed</param>
        private void RemoveTearOffPtzToolBar(IPlayerTile tearoff)
        {
            // The close event can arrive off the UI thread. The call re-posts itself
            // asynchronously through the sync control, so removal and Dispose run on the UI
            // thread.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IPlayerTile> ptzToolBarDeleg = RemoveTearOffPtzToolBar;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(ptzToolBarDeleg, new Object[] { tearoff });
            }
            else
            {
                //we keep a reference to the toolbar here so that we can call Dispose on it in order to free up its resources
                PtzToolBarView ptzToolBar = GetPtzToolBarForTile(tearoff);
                if (ptzToolBar != null)
                {
                    // The view is removed from both the SmartParts collection and the extension
                    // site before Dispose, so neither keeps a disposed control.
                    WorkItem.SmartParts.Remove(ptzToolBar);
                    UIExtensionSite uiSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBarChild" + tearoff.TileID];
                    if (uiSite != null)
                    {
                        uiSite.Remove(ptzToolBar);
                    }
                    ptzToolBar.Dispose();
                }
            }
        }

        /// <summary>
        /// Remove the ptz button from the tile top bar of a tear off tile
        /// </summary>
        /// <param name="player"></param>
        private void RemoveTearOffPtzButton(IPlayerTile player)
        {
            String removePTZButtonKey = "PtzButtonTearOff" + player.TileID;
            // The key exists only for PTZ cameras (see AddTearOffPtzButton), so for other tiles
            // nothing is unhooked.
            if (WorkItem.Items.Contains(removePTZButtonKey))
            {
                // Unhooks "Click", although AddTearOffPtzButton registers the invoker on
                // "MouseDown".
                WorkItem.Commands["DisplayPtzBar"].RemoveInvoker(WorkItem.Items[removePTZButtonKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[removePTZButtonKey]);
            }
        }

        /// <summary>
        /// We need to remove the ptz bar when we dock a tile to the main player. This is a special scenerio, and we don't
        /// have yet a general fix for it
        /// </summary>
        /// <param name="player"></param>
        private void UpdateTearOff(IPlayer player)
        {
            IWorkspaceTile workSpaceTearOff = player as IWorkspaceTile;
            
            // The null check is on player, yet workSpaceTearOff is used. If the player is not an
            // IWorkspaceTile, reading TileID throws.
            if (player != null)
            {
                NGImageButton ptzButton = WorkItem.Items["PtzButtonTearOff" + workSpaceTearOff.TileID] as NGImageButton;
                //remove the ptz bar from the tear off.  We should eventually figure out
                //a more general way to do this.  Concern is that when we call ModuleLoader.UnloadModule during
                //a reset workspace, we end up never calling the handler for UISiteExtensionsMerged.
                IReviewCamera recCam = GetCameraFromPlayer(player);
                if (recCam != null)
                {
                    // HidePtzBarCommand acts on the currently selected camera tile, not
                    // necessarily on this player.
                    if (IsPtzToolBarVisible(workSpaceTearOff))
                    {
                        HidePtzBarCommand();
                    }

                    // The button stays enabled only for a PTZ camera in live mode. Otherwise the
                    // docked tile shows it disabled.
                    bool isPlayingAndCameraIsPtz = (recCam.IsPTZ && player.PlayMode == ContentType.Live);
                    EnablePtzButton(ptzButton, isPlayingAndCameraIsPtz);
                }
            }
        }

        /// <summary>
        /// We need to remove the PTZ button in case a tile returns to the main view while floating
        /// </summary>
        /// <param name="player"></param>
        private void RemoveTearOffPtzButtonReturned(IPlayerTile player)
        {
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                UIExtensionSite tileTopBarSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];

                Object wrapper = tileTopBarSite.Find(delegate(Object o)
                {
                    // The header name must match the one given in AddTearOffPtzButton: "PTZ"
                    // followed by the tile id.
                    return o is ExtendedToolBarMenuItemWrapper && ((ExtendedToolBarMenuItemWrapper)o).HeaderName == String.Format("{0}{1}", "PTZ", player.TileID);
                });
                if (wrapper != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(wrapper);
                }
                if (WorkItem.Items.Contains("PtzButtonTearOff" + player.TileID))
                {
                    //remove the wrapped button from messing with us later
                    WorkItem.Items.Remove(WorkItem.Items.Get("PtzButtonTearOff" + player.TileID));
                }
            }
        }

        /// <summary>
        /// When we float a tile, we need to show the ptz button on the top bar of the floating tile
        /// </summary>
        /// <param name="player"></param>
        private void AddTearOffPtzButton(IPlayerTile player)
        {
            NGImageButton tearoffPTZButton = new NGImageButton("PTZ.png", "PTZ_Hover.png", "PTZ_Disabled.png");
            tearoffPTZButton.ToggleButton = true;

            if (player != null)
            {
                IReviewCamera recCam = GetCameraFromPlayer(player);
                // The button is enabled only when a camera exists, it is PTZ-capable and it is
                // playing live.
                EnablePtzButton(tearoffPTZButton, (recCam != null && recCam.IsPTZ && (player.PlayMode == ContentType.Live)));

                tearoffPTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");

                if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
                {
                    ExtendedToolBarMenuItemWrapper wrappedButton = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(tearoffPTZButton, "PTZ" + player.TileID);
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(wrappedButton);
                    //add the command invoker.  We need to use the command invoker so that the ribbon is disabled during workspace save.
                    //this is a requirement since we call allow for a datasync request to come when the ribbon is disabled
                    WorkItem.Commands["DisplayPtzBar"].AddInvoker(tearoffPTZButton, "MouseDown");
                    if (recCam != null && recCam.IsPTZ)
                    {
                        WorkItem.Items.Add(tearoffPTZButton, "PtzButtonTearOff" + player.TileID);
                    }
                }

                UpdatePtzContextMenuItemToShowPtzBar(player);
            }
        }

        private void ChangePressedPtzButton(NGImageButton ptzButton, Boolean pressed)
        {
            ptzButton.Pressed = pressed;
        }

        [CommandHandler("DisplayPtzBar")]
        public void OnChangePtzBarDisplay(object sender, EventArgs e)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - DisplayPtzBar m_PTZButton.Pressed = " + m_PTZButton.Pressed.ToString());

                //get the player that we clicked the ptz button on
                EventArgs<ITile> tempEvtArgs = (e as EventArgs<ITile>);
                IPlayerTile player = null;
                // When the command invoker raises the event, the tile comes with the event args. A
                // direct Execute() has no args, so the selected camera tile is used instead.
                if (tempEvtArgs != null)
                {
                    //this would have been called from the command invoker
                    player = tempEvtArgs.Data as IPlayerTile;
                }
                else
                {
                    player = GetCameraAsPlayer();
                }


                IReviewCamera recCam = GetCameraFromPlayer(player);
                //if logged in user has enough privilege, only then create the ptz camera manager
                if (recCam != null && ActionCatalog.CanExecute("PriviligePtzControl", WorkItem, recCam.SiteID, null))
                {
                    if (player.IsTearOff)
                    {
                        NGImageButton btn = GetPtzButtonFromTearOff(player);
                        // This checks Pressed, which is already toggled by the click. Pressed
                        // means the user wants the bar opened. The button is disabled until
                        // OnPtzCameraManagerCreated re-enables it, which blocks repeated requests
                        // while the manager is created.
                        if (btn.Pressed)
                        {
                            EnablePtzButton(btn, false);
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "inside OnChangePtzBarDisplay, calling CreatePtzManagerAsync. cam = " + recCam.Name);
                            CreatePtzManagerAsync(player);
                        }
                        else
                        {
                            CloseTearOffPTZBar(player);
                            EnablePtzButton(btn, true);
                            WorkItem.Commands["DigitalZoomShowCommand"].Execute(new EventArgs<IPlayer>(player));
                            WorkItem.Commands["PtzHudHideCommand"].Execute(new EventArgs<IPlayer>(player));
                            btn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");
                        }
                    }
                    else
                    {
                        // Same open/close logic as for floating tiles, but using the main PTZ
                        // button and bar. Commands run without arguments here, so they act on the
                        // main view.
                        if (m_PTZButton.Pressed)
                        {
                            EnablePtzButton(m_PTZButton, false);
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "inside OnChangePtzBarDisplay, calling CreatePtzManagerAsync. cam = " + recCam.Name);
                            CreatePtzManagerAsync(player);
                        }
                        else
                        {
                            CloseMainPtzBar();
                            EnablePtzButton(m_PTZButton, true);
                            WorkItem.Commands["DigitalZoomShowCommand"].Execute();
                            WorkItem.Commands["PtzHudHideCommand"].Execute();
                            m_PTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");
                        }
                    }
                }
                else
                {
                    // The user has no PTZ privilege or there is no camera. The button is unpressed
                    // and the bar closed, so a toggle click cannot leave it pressed. If player is
                    // null, the dereference throws and the catch below swallows it.
                    if (player.IsTearOff)
                    {
                        NGImageButton btn = GetPtzButtonFromTearOff(player);
                        ChangePressedPtzButton(btn, false);
                        CloseTearOffPTZBar(player);
                    }
                    else
                    {
                        ChangePressedPtzButton(m_PTZButton, false);
                        CloseMainPtzBar();
                    }
                }
            }
            catch (Exception) {}
        }

        private void CreatePtzManagerAsync(IPlayerTile player)
        {
            // Only a camera content item starts a manager. Anything else is ignored, and the
            // button disabled by the caller is not re-enabled.
            if (player != null && player.PlayingItem != null && player.PlayingItem.ContentItem is IReviewCamera)
            {
                IReviewCamera recCam = player.PlayingItem.ContentItem as IReviewCamera;
                m_PtzService.CreatePtzCameraManager(recCam);
            }
        }

        private PtzToolBarView GetPtzToolBarForTile(IWorkspaceTile tile)
        {
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBarChild" + tile.TileID))
            {
                return GetPtzToolBarForTile(tile, WorkItem.RootWorkItem.UIExtensionSites["TileTopBarChild" + tile.TileID]);
            }
            else
            {
                return null;
            }
        }

        private PtzToolBarView GetPtzToolBarForTile(IWorkspaceTile tile, UIExtensionSite uiExtensionSite)
        {
            PtzToolBarView toolBar = null;
            if (uiExtensionSite != null)
            {
                UserControlAdapter uiExtensionHolder = uiExtensionSite.Adapter as UserControlAdapter;
                if (uiExtensionHolder != null)
                {
                    System.Windows.Forms.Control.ControlCollection uiExtensionSiteControls = uiExtensionHolder.AdapterControls;
                    if (uiExtensionSiteControls != null && uiExtensionSiteControls.Count > 0)
                    {
                        // Only index 0 is examined. If another control sits first in the site,
                        // this returns null even when a PtzToolBarView is present further on.
                        toolBar = uiExtensionSiteControls[0] as PtzToolBarView;
                    }
                }
            }
            return toolBar;
        }

        #region Event Handling
        /// <summary>
        /// The subscription already asks for the UI thread. The InvokeRequired check is a second
        /// guard for direct calls from other threads.
        /// </summary>
        [EventSubscription("PtzCameraManagerCreated", ThreadOption.UserInterface)]
        public void OnPtzCameraManagerCreated(object sender, EventArgs<IReviewCamera> cam)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, EventArgs<IReviewCamera>> ptzCamManagerToolBarHandler = OnPtzCameraManagerCreated;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(ptzCamManagerToolBarHandler, new Object[] { sender, cam });
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose,"PTZ - On Ptz Camera Manager Created");
                IReviewCamera recCam = cam.Data;

                //select the tile if user clicked PTZ button on repository
                IWorkspaceTile workSpaceTile = null;
                // workSpaceTile is always null here, so the selected tile is always used. The
                // event therefore acts on whatever tile is selected when it arrives, not on the
                // tile that made the request.
                if (workSpaceTile == null)
                {
                    workSpaceTile = WorkSpaceService.SelectedTile;
                }

                IPlayerTile player = workSpaceTile as IPlayerTile;
                // A floating map tile is not itself a player. In that case the player is read from
                // SelectedWorkSpaceTile instead, and workSpaceTile is re-pointed so the IsTearOff
                // check below uses the same tile.
                if (player == null && workSpaceTile != null && workSpaceTile.IsTearOff && workSpaceTile is IMapTile)
                {
                    System.Console.WriteLine("Its a map in tearoff");
                    //now get the contained player within it
                    player = WorkSpaceService.SelectedWorkSpaceTile as IPlayerTile;
                    workSpaceTile = WorkSpaceService.SelectedWorkSpaceTile;
                }

                if (player != null && player.PlayingItem != null && player.PlayMode == ContentType.Live)
                {
                    IReviewLiveMediaContent reviewLiveMediaContent = player.PlayingItem as IReviewLiveMediaContent;
                    if (reviewLiveMediaContent != null && reviewLiveMediaContent.ContentItem is IReviewCamera)
                    {
                        //get the cam that the playing camera is reporting, in case it's a hotspot that changes camera
                        IReviewCamera tempCam = reviewLiveMediaContent.ContentItem as IReviewCamera;
                        //we need to use recCam instead of m_PtzService.Camera to prevent a race condition where
                        //the service returns a recCam that is assigned while an asynchronous call to show the ui is already in process
                        if (tempCam == recCam)
                        {
                            m_PtzService.SetPlayerInternalPtzManager(player, recCam);
                            if (workSpaceTile.IsTearOff)
                            {
                                PtzToolBarView tileTopBarPtzToolBar = GetPtzToolBarForTile(workSpaceTile);
                                if (tileTopBarPtzToolBar != null)
                                {
                                    tileTopBarPtzToolBar.InitializeBar(recCam);

                                    //change the ptz button state
                                    //Get the button for this tear off which we stored in Items
                                    NGImageButton ptzButton = GetPtzButtonFromTearOff(player);

                                    // The lock overlay is added before the bar is shown, and the
                                    // button is re-enabled after being disabled in
                                    // OnChangePtzBarDisplay. Digital zoom is hidden while PTZ is
                                    // active, and the HUD is shown.
                                    AddPtzLockOverlay(player);

                                    ShowTearOffPtzBar(tileTopBarPtzToolBar);

                                    EnablePtzButton(ptzButton, true);
                                    WorkItem.Commands["DigitalZoomHideCommand"].Execute(new EventArgs<IPlayerTile>(player));
                                    WorkItem.Commands["PtzHudShowCommand"].Execute(new EventArgs<IPlayerTile>(player));
                                    ptzButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Hide PTZ bar");
                                }
                            }
                            else
                            {
                                m_MainPtzBar.InitializeBar(recCam);

                                AddPtzLockOverlay(player);
                                EnablePtzButton(m_PTZButton, true);
                                WorkItem.Commands["DigitalZoomHideCommand"].Execute();
                                WorkItem.Commands["PtzHudShowCommand"].Execute();
                                m_PTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Hide PTZ bar");
                                ChangePressedPtzButton(m_PTZButton, true);

                                Func<IReviewCamera, IReviewPtzStatus> dele = new Func<IReviewCamera, IReviewPtzStatus>(m_PtzService.GetPtzStatus);
                                Tuple<Func<IReviewCamera, IReviewPtzStatus>, IPlayer> args = new Tuple<Func<IReviewCamera, IReviewPtzStatus>, IPlayer>(dele, player);
                                // The status query runs on a thread-pool thread through the
                                // delegate's BeginInvoke. The delegate travels in the state tuple
                                // so that OnGetPtzStatusCompleted can call EndInvoke on the same
                                // instance, with the player as the second item.
                                dele.BeginInvoke(recCam, OnGetPtzStatusCompleted, args);
                            }

                            // State is stored only after the bar was set up for the matching live
                            // camera.
                            m_PtzState.StoreCameraState(recCam);
                        }
                    }
                }
            }
        }

        private void OnGetPtzStatusCompleted(IAsyncResult ar)
        {
            try
            {
                Tuple<Func<IReviewCamera, IReviewPtzStatus>, IPlayer> t = ar.AsyncState as Tuple<Func<IReviewCamera, IReviewPtzStatus>, IPlayer>;
                // EndInvoke rethrows any exception from GetPtzStatus. The catch below logs it, so
                // the UI update is skipped and the bar stays as it is.
                IReviewPtzStatus status = t.Item1.EndInvoke(ar);
                UpdateUIAfterPtzStatusCompleted(status, t.Item2);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void UpdateUIAfterPtzStatusCompleted(IReviewPtzStatus status, IPlayer player)
        {
            try
            {
                // This is reached from the thread-pool callback, so the work is marshalled to the
                // UI thread before any control is touched. The re-posted call then takes the else
                // branch.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<IReviewPtzStatus, IPlayer> handler = UpdateUIAfterPtzStatusCompleted;
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, new Object[] { status, player });
                }
                else
                {
                    if (status != null)
                    {
                        int loggedInUserPTZPriority = GetUserPtzPriority(status.SiteID);
                        bool isAdminControlling = IsAdminControlling(status);
                        bool isLoggedInUserInControl = status.CurrentMember != null && status.CurrentMember.ResourceID == status.LoggedInUserResourceID;

                        //bail if user can't take control of camera ptz
                        if (loggedInUserPTZPriority < status.CurrentUserPriority || (loggedInUserPTZPriority == status.CurrentUserPriority && !isAdminControlling) || isLoggedInUserInControl)
                        {
                            ShowMainPtzBar(false);
                        }
                        else
                        {
                            //else show ui
                            UpdatePtzLockState(status, player, m_PTZButton, m_MainPtzBar, false, true);
                        }
                    }
                    else
                    {
                        ShowMainPtzBar(false);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }    
        }
        
        internal void HidePtzBarCommand()
        {
            IPlayerTile player = GetCameraAsPlayer();

            // The player is not checked for null here, so a missing camera tile throws.
            if (player.IsTearOff)
            {
                NGImageButton ptzButton = GetPtzButtonFromTearOff(player);

                CloseTearOffPTZBar(player);

                RemovePtzLockOverlay(player);
                ChangePressedPtzButton(ptzButton, false);
                EnablePtzButton(ptzButton, true);
                WorkItem.Commands["DigitalZoomShowCommand"].Execute(new EventArgs<IPlayerTile>(player));
                WorkItem.Commands["PtzHudHideCommand"].Execute(new EventArgs<IPlayerTile>(player));
                ptzButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");
            }
            else
            {
                CloseMainPtzBar();
                RemovePtzLockOverlay(player);
                ChangePressedPtzButton(m_PTZButton, false);
                EnablePtzButton(m_PTZButton, true);
                WorkItem.Commands["DigitalZoomShowCommand"].Execute();
                WorkItem.Commands["PtzHudHideCommand"].Execute();
                m_PTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");
            }
        }

        [EventSubscription("ShowPtzBarEvent", ThreadOption.UserInterface)]
        public void OnDisplayPtzBarFromContextMenu(object sender, EventArgs e)
        {
            IPlayerTile player = GetCameraAsPlayer();
            if (player != null)
            {
                if (player.IsTearOff)
                {
                    // The button was stored only for PTZ cameras. For others the "as" cast yields
                    // null and ChangePressedPtzButton throws.
                    NGImageButton ptzButton = WorkItem.Items["PtzButtonTearOff" + player.TileID] as NGImageButton;
                    ChangePressedPtzButton(ptzButton, true);
                }
                else
                {
                    ChangePressedPtzButton(m_PTZButton, true);
                }
                // Pressed is set first because the DisplayPtzBar handler reads it to decide
                // whether to open or close.
                WorkItem.Commands["DisplayPtzBar"].Execute();
            }
        }

        [EventSubscription("ClosePtzBarEvent", ThreadOption.UserInterface)]
        public void OnHidePtzBarFromContextMenu(object sender, EventArgs e)
        {
            IPlayerTile player = GetCameraAsPlayer();
            if (player != null)
            {
                if (player.IsTearOff)
                {
                    NGImageButton ptzButton = WorkItem.Items["PtzButtonTearOff" + player.TileID] as NGImageButton;
                    ChangePressedPtzButton(ptzButton, false);
                }
                else
                {
                    ChangePressedPtzButton(m_PTZButton, false);
                }
                // Pressed is cleared first so the shared DisplayPtzBar handler takes its close
                // path.
                WorkItem.Commands["DisplayPtzBar"].Execute();
            }
        }
        #endregion
    }
}
