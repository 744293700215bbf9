/*
 * Plugs pan-tilt-zoom (PTZ) camera control into the composite UI shell and sends user input to the
 * PTZ services. Run sets things up in this order: it creates the PTZ services on the root work
 * item, adds the PTZ toggle button to the tile top bar, places the main PTZ toolbar hidden,
 * registers an action condition, subscribes to the camera-manager-created topic and registers a
 * USB keyboard command. The event handlers rely on the service fields that AddServices fills, so
 * Run must complete before any input arrives. The USB keyboard, joystick-axis and menu-key
 * handlers all resolve the selected workspace tile to a camera playing live before calling a
 * service. Tile-open and tear-off handlers manage per-tile context menu items, toolbars and
 * buttons, and most failures are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.Video.Modules.Ptz.Conditions;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.Services;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;

namespace Syravex.Video.Modules.Ptz
{
    public partial class PtzModuleController : WorkItemController
    {
        const int DEFAULT_SPEED = 25;

        #region UI Controlls
        /// <summary>
        /// Toggle button for the tile top bar, created in AddVideoMenus; its MouseDown invokes the
        /// DisplayPtzBar command.
        /// </summary>
        private NGImageButton m_PTZButton;
        /// <summary>
        /// Main PTZ toolbar, created and immediately hidden by AddMainPtzToolBar, made visible by
        /// ShowMainPtzBar and hidden by CloseMainPtzBar.
        /// </summary>
        private PtzToolBarView m_MainPtzBar;
        #endregion

        /// <summary>
        /// The main, presets and commands services are kept as concrete types because AddServices
        /// also registers these same instances under their contract interfaces.
        /// </summary>
        private PtzService m_PtzService;
        private PtzPresetsService m_PtzPresetsService;
        private IPtzPatternsService m_PtzPatternsService;
        private IPtzMenuService m_PtzMenuService;
        private PtzCommandsService m_PtzCommandsService;
        private IPtzAuxService m_PtzAuxService;
        private IPtzStateService m_PtzState;
        private IWorkSpaceService m_WorkSpaceService;

        private EditPresetView m_EditPresetView;
        private EditPatternView m_EditPatternView;
        private AddPresetView m_AddPresetView;
        private SavePatternView m_SavePatternView;
        private AuxiliaryToolbarView m_AuxToolbarView;

        private bool m_RestorePtzBar = false;

        private IAuthorizationManagerService m_AuthorizationManagerService;

        public PtzModuleController()
        {
        }

        /// <summary>
        /// Services are added first so that the menu, views and handlers that run later can use the
        /// fields AddServices assigns.
        /// </summary>
        public override void Run()
        {
            AddServices();
            ExtendMenu();
            AddViews();
            RegisterActionConditions();
            // Subscribes by method name at run time, so renaming OnPtzCameraManagerCreated breaks
            // this link without a compile error; the call is delivered on the UI thread.
            WorkItem.EventTopics["PtzCameraManagerCreated"].AddSubscription(this, "OnPtzCameraManagerCreated", WorkItem, ThreadOption.UserInterface);
            RegisterUsbKeyboardCommands();
        }

        /// <summary>
        /// The command object is built even when no USB keyboard manager service exists; in that
        /// case it is never registered and keyboard PTZ commands are simply unavailable.
        /// </summary>
        private void RegisterUsbKeyboardCommands()
        {
            IUsbKeyboardManagerService usbKeyboardManagerService = WorkItem.Services.Get<IUsbKeyboardManagerService>();
            IUsbKeyboardCommand presetInteractor = new PtzUsbKeyboardCommand(WorkItem);
            if (usbKeyboardManagerService != null)
            {
                usbKeyboardManagerService.RegisterKeyboardCommand(presetInteractor);
            }
        }

        /// <summary>
        /// AddNew&lt;TService, TInterface&gt; builds each service and registers it under the
        /// interface on the root work item, so every module that resolves the interface shares this
        /// one instance.
        /// </summary>
        private void AddServices()
        {
            m_PtzState = WorkItem.RootWorkItem.Services.AddNew<PtzStateService, IPtzStateService>();

            m_PtzService = WorkItem.RootWorkItem.Services.AddNew<PtzService, IPtzService>();
            m_PtzPresetsService = WorkItem.RootWorkItem.Services.AddNew<PtzPresetsService, IPtzPresetsService>();
            m_PtzPatternsService = WorkItem.RootWorkItem.Services.AddNew<PtzPatternsService, IPtzPatternsService>();
            m_PtzMenuService = WorkItem.RootWorkItem.Services.AddNew<PtzMenuService, IPtzMenuService>();
            m_PtzCommandsService = WorkItem.RootWorkItem.Services.AddNew<PtzCommandsService, IPtzCommandsService>();
            m_PtzAuxService = WorkItem.RootWorkItem.Services.AddNew<PtzAuxService, IPtzAuxService>();


            // Registers the already-built instances a second time under the contract interfaces,
            // so resolving either interface returns the same object and shared state.
            WorkItem.RootWorkItem.Services.Add<IPtzServiceContract>(m_PtzService);
            WorkItem.RootWorkItem.Services.Add<IPtzCommandServiceContract>(m_PtzCommandsService);
            WorkItem.RootWorkItem.Services.Add<IPtzPresetsServiceContract>(m_PtzPresetsService);
        }

        /// <summary>
        /// Attaches a recording-pattern condition that the action catalog checks for actions
        /// registered under the "RemoveSiteRequested" name.
        /// </summary>
        private void RegisterActionConditions()
        {
            IActionCatalogService catalog = WorkItem.Services.Get<IActionCatalogService>();
            catalog.RegisterSpecificCondition("RemoveSiteRequested", new RemoveSiteRequestedRecordingPatternActionCondition(WorkItem));
        }

        private void ExtendMenu()
        {
            AddVideoMenus();
        }
        /// <summary>
        /// Builds the PTZ header button from three skin images (normal, hover, disabled) and adds
        /// it to the root's "TileTopBar" extension site.
        /// </summary>
        private void AddVideoMenus()
        {
            m_PTZButton = new NGImageButton("PTZ.png", "PTZ_Hover.png", "PTZ_Disabled.png");
            m_PTZButton.ToggleButton = true;
            // The button starts disabled, so the PTZ bar cannot be toggled from it until it is
            // enabled.
            EnablePtzButton(m_PTZButton, false);
            m_PTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz Bar");
            ExtendedToolBarMenuItemWrapper _ptzButton = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_PTZButton, "PTZ");
            // The command runs on MouseDown, not on a full click, so it fires when the button is
            // first pressed.
            WorkItem.Commands["DisplayPtzBar"].AddInvoker(m_PTZButton, "MouseDown");
            WorkItem.RootWorkItem.UIExtensionSites["TileTopBar"]
                .Add<ExtendedToolBarMenuItemWrapper>(_ptzButton);

        }

        private void AddViews()
        {
            AddMainPtzToolBar();
        }

        #region private methods
        /// <summary>
        /// Returns null when the player is null, has no playing item, or is playing content that is
        /// not an IReviewCamera; every caller checks for null before use.
        /// </summary>
        private IReviewCamera GetCameraFromPlayer(IPlayer player)
        {
            IReviewCamera camera = null;
            if (player != null && player.PlayingItem != null)
                camera = player.PlayingItem.ContentItem as IReviewCamera;

            return camera;

        }


        #endregion private methods

        /// <summary>
        /// Sends a USB keyboard preset number to the selected tile's camera. It acts only when the
        /// tile is a live player whose camera is PTZ; for key 3 it looks up preset number 3 on that
        /// camera and moves to it. Any exception is logged without a message box.
        /// </summary>
        [EventSubscription("UsbKeyboardPresetRequested", ThreadOption.UserInterface)]
        public void OnUsbKeyboardKeyPressed(object sender, EventArgs<int> args)
        {
            try
            {

                IWorkspaceTile selectedItem = null;
                IPlayer selectedPlayer = null;
                IReviewCamera selectedReviewCamera = null;

                selectedItem = this.WorkSpaceService.SelectedTile;
                if (selectedItem != null)
                {
                    selectedPlayer = selectedItem as IPlayer;
                }

                if (selectedPlayer != null && selectedPlayer.PlayMode == ContentType.Live)
                {
                    // Extract selected review camera item
                    selectedReviewCamera = GetCameraFromPlayer(selectedPlayer);
                }

                if (selectedReviewCamera != null && selectedReviewCamera.IsPTZ == true)
                {
                    int keyPressed = args.Data;
                    // Negative key values are ignored, so only zero and positive preset numbers
                    // reach the presets service.
                    if (keyPressed >= 0)
                    {
                        IReviewPreset preset = m_PtzPresetsService.GetPresetByNumber(selectedReviewCamera, keyPressed);
                        // The move uses the camera stored on the preset rather than
                        // selectedReviewCamera.
                        m_PtzPresetsService.GoToPreset(preset.Camera, preset);
                        
                    }
                }

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }


        /// <summary>
        /// Sends joystick axis values to the selected live PTZ camera. The list is read as index 0
        /// = pan, 1 = tilt, 2 = zoom speed; a list with fewer than three entries throws inside the
        /// try and is only logged.
        /// </summary>
        [EventSubscription("UsbAxisValueChanged", ThreadOption.UserInterface)]
        public void OnUsbAxisValueChanged(object sender, EventArgs<List<int>> args)
        {

            try
            {

                IWorkspaceTile selectedItem = null;
                IPlayer selectedPlayer = null;
                IReviewCamera selectedReviewCamera = null;

                selectedItem = this.WorkSpaceService.SelectedTile;
                if (selectedItem != null)
                {
                    selectedPlayer = selectedItem as IPlayer;
                }

                if (selectedPlayer != null && selectedPlayer.PlayMode == ContentType.Live)
                {
                    // Extract selected review camera item                
                    selectedReviewCamera = GetCameraFromPlayer(selectedPlayer);
                }

                if (selectedReviewCamera != null && selectedReviewCamera.IsPTZ == true)
                {
                    int panSpeed = args.Data[0];
                    int tiltSpeed = args.Data[1];
                    int zoomSpeed = args.Data[2];

                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, String.Format("Axis value changed in ptz camera: panSpeed:{0},tiltSpeed:{1}, zoomSpeed:{2}", panSpeed, tiltSpeed, zoomSpeed));
                    // All three axes at rest means the stick was released, so the camera is
                    // stopped rather than sent zero speeds. For example, (0,0,0) calls StopAll,
                    // while (10,0,0) calls PanTiltZoom and pans only.
                    if (panSpeed == 0 && tiltSpeed == 0 && zoomSpeed == 0)
                    {
                        m_PtzCommandsService.StopAll(selectedReviewCamera);
                        return;
                    }

                    m_PtzCommandsService.PanTiltZoom(selectedReviewCamera, panSpeed, tiltSpeed, zoomSpeed);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }



        /// <summary>
        /// Sends navigation keys to the camera's on-screen menu, but only while the menu service
        /// reports that the menu is shown for the selected live camera. This check tests whether
        /// the menu is shown, not IsPTZ, and keys other than the six below are ignored.
        /// </summary>
        [EventSubscription("KeyRequestedEvent", ThreadOption.UserInterface)]
        public void OnMenuKeyPressed(object sender, EventArgs<Keys> eArgs)
        {

            try
            {

                IWorkspaceTile selectedItem = null;
                IPlayer selectedPlayer = null;
                IReviewCamera selectedReviewCamera = null;

                selectedItem = this.WorkSpaceService.SelectedTile;
                if (selectedItem != null)
                {
                    selectedPlayer = selectedItem as IPlayer;
                }

                if (selectedPlayer != null && selectedPlayer.PlayMode == ContentType.Live)
                {
                    // Extract selected review camera item
                    selectedReviewCamera = GetCameraFromPlayer(selectedPlayer);
                }

                if (selectedReviewCamera != null && this.m_PtzMenuService.IsMenuShown(selectedReviewCamera))
                {
                    Keys key = eArgs.Data;
                    switch (key)
                    {
                        case Keys.Right:
                            this.m_PtzMenuService.MoveRight(selectedReviewCamera);
                            break;
                        case Keys.Left:
                            this.m_PtzMenuService.MoveLeft(selectedReviewCamera);
                            break;
                        case Keys.Up:
                            this.m_PtzMenuService.MoveUp(selectedReviewCamera);
                            break;
                        case Keys.Down:
                            this.m_PtzMenuService.MoveDown(selectedReviewCamera);
                            break;
                        case Keys.Enter:
                            this.m_PtzMenuService.Enter(selectedReviewCamera);
                            break;
                        case Keys.Back:
                            this.m_PtzMenuService.Previous(selectedReviewCamera);
                            break;
                    }
                }

            }
            catch (ReviewException exReviewException)
            {
                // Builds the error text from the inner SDK exception's HResult and message before
                // showing it to the user.
                string msg = ReviewLocalizationManager.Instance.LocalizeCode(exReviewException.InnerExceptionSDK.HResult, exReviewException.InnerExceptionSDK.Message);
                ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other failure is shown with its localized message and also logged, unlike
                // ReviewException, which is only shown.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// On opening a player tile, prepares PTZ for a live PTZ camera and then adds the per-tile
        /// context menu item. If no camera can be read from the player, the method logs and returns
        /// before any menu item is added.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnPlayerOpened(object sender, EventArgs<ITile> e)
        {
            try
            {                
                // Format template for the null-argument message thrown below; {0} takes the
                // argument name.
                string exMessage = "the provided {0} argument is null"; 
                
                IPlayerTile player = e.Data as IPlayerTile;
                if (player != null)
                {
                    IReviewCamera camera = GetCameraFromPlayer(player);
                    if (camera == null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "PTZModuleController: Error getting camera from player");
                        return;
                    }

                    if (camera.IsPTZ && player.PlayMode == ContentType.Live)
                    {
                        try
                        {
                            // A missing extension entry, or one of another type, gives null here,
                            // and the exception thrown next is caught by the generic handler,
                            // which shows the generic PTZ error message.
                            NextivaVideoControl internalPlayer = player.ExtensionData["NextivaPlayerExtenstion"] as NextivaVideoControl;
                            if (internalPlayer == null)
                            {
                                throw new Exception(String.Format(exMessage,"internalPlayer"));
                            }

                            // A PTZ manager is created only when the overlay has none, so opening
                            // the same player again does not create a second one.
                            if (internalPlayer.PtzOverlay.PtzManager == null)
                            {
                                CreatePtzManagerAsync(player);
                            }

                        }
                        catch (AccessDeniedException ex)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (ClientSDKException ex)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("ptz error, please try later or contact your system administrator"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Runs for every player tile that has a camera, PTZ or not, live or not, and
                    // also after a failure in the PTZ setup above, because that inner try catches
                    // it.
                    AddPlayerContextMenuItems(player);
                    if (player.IsTearOff)
                    {
                        UpdateTearOff(player);
                    }
                }

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

        }
        /// <summary>
        /// Adds the toolbar as a smart part and shows it in the "TopToolBarWorkSpace" workspace
        /// only if that workspace exists. It is hidden straight after Show so the bar starts
        /// closed. If the workspace is missing, the bar is still created but only an error is
        /// logged.
        /// </summary>
        private void AddMainPtzToolBar()
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - AddMainPtzToolBar");
            m_MainPtzBar = WorkItem.SmartParts.AddNew<PtzToolBarView>("PtzToolBarView");

            if (WorkItem.Workspaces.Contains("TopToolBarWorkSpace"))
            {
                WorkItem.Workspaces["TopToolBarWorkSpace"].Show(m_MainPtzBar);
                //make sure the bar is closed on start
                m_MainPtzBar.Visible = false;
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "failed in AddMainPtzToolBar");
            }
        }
        /// <summary>
        /// Shows the main bar only when released is false and the bar is hidden. Calls from other
        /// threads are re-posted to the UI thread with BeginInvoke and return at once. The
        /// "EnablePTZMenuItems" catalog check can block the bar entirely, and on success the global
        /// DisplayPTZBar topic is fired with true.
        /// </summary>
        private void ShowMainPtzBar(bool released)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> invokeHandler = ShowMainPtzBar;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invokeHandler, new object[] { released });
                return;
            }

            // check real time & playback menu access
            IActionCatalogService _catalogService = this.WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
            bool isLiveMenuEnabled = _catalogService.CanExecute("EnablePTZMenuItems", this.WorkItem, null, null);
            if (!isLiveMenuEnabled)
            {
                return;
            }

            if (m_MainPtzBar != null && m_MainPtzBar.Visible == false && released == false)
            {
                m_MainPtzBar.Visible = true;
                // Controls the view for the PTZ configuration tool bar embedded on the tile
                WorkItem.EventTopics["DisplayPTZBar"].Fire(this, new EventArgs<bool>(true), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                // Pass player to update the context menu item to close the bar
                IPlayerTile selectedPlayerTile = GetCameraAsPlayer();
                UpdatePtzContextMenuItemToClosePtzBar(selectedPlayerTile);
            }
        }
        /// <summary>
        /// Hides the main bar and fires DisplayPTZBar with false on the UI thread, re-posting
        /// itself when called from another thread. The context menu update after the if/else runs
        /// whichever branch was taken.
        /// </summary>
        private void CloseMainPtzBar()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler invokeHandler = CloseMainPtzBar;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invokeHandler, null);
            }
            else if (m_MainPtzBar != null)
            {
                m_MainPtzBar.Visible = false;
                WorkItem.EventTopics["DisplayPTZBar"].Fire(this, new EventArgs<bool>(false), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
            IPlayerTile selectedPlayerTile = GetCameraAsPlayer();
            UpdatePtzContextMenuItemToShowPtzBar(selectedPlayerTile);
        }
        #region context menus
        /// <summary>
        /// Ensures the tile has a "Hide Ptz Bar" menu item, keyed by tile ID in the root work
        /// item's LightItems. An existing item is reused, and it is added to the tile's context
        /// menu site only when absent, so reopening a tile does not add a duplicate. Errors are
        /// logged and shown in full in a plain message box.
        /// </summary>
        private void AddPlayerContextMenuItems(IPlayer player)
        {
            try
            {
                IWorkspaceTile tile = player as IWorkspaceTile;
                ExtendedToolStripMenuItem _ptzItem = null;
                // The key joins the text and the tile ID, so tile 7 uses "Hide Ptz Bar7", and each
                // tile keeps its own item.
                if (WorkItem.RootWorkItem.LightItems.ContainsKey("Hide Ptz Bar" + tile.TileID) == false)
                {
                    _ptzItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Hide Ptz Bar"));

                    _ptzItem.Image = SkinManager.Instance.GetImage("PTZ.png");
                    _ptzItem.EventName = "ClosePtzBarEvent";
                    WorkItem.RootWorkItem.LightItems.Add("Hide Ptz Bar" + tile.TileID, _ptzItem);
                }
                else
                {
                    // If the stored entry is not an ExtendedToolStripMenuItem, the cast gives null
                    // and the site check below skips adding it.
                    _ptzItem = WorkItem.RootWorkItem.LightItems["Hide Ptz Bar" + tile.TileID] as ExtendedToolStripMenuItem;
                }

                if (_ptzItem != null && WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].Contains(_ptzItem) == false)
                    WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].Add<ToolStripMenuItem>(_ptzItem);

                IReviewCamera camera = GetCameraFromPlayer(player);
                // The item is enabled only for a live camera that is PTZ; recorded playback or a
                // missing camera disables it.
                if (camera != null && player.PlayMode == ContentType.Live)
                {
                    EnablePtzMenuItem(_ptzItem, camera.IsPTZ);
                }
                else
                {
                    EnablePtzMenuItem(_ptzItem, false);
                }

                //disable if not viewed on the work space( maximized)
                if (tile.WorkSpaceHost == null)
                {
                    EnablePtzMenuItem(_ptzItem, false);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Deletes only the shared LightItems entry for this tile's ID; a null tile does nothing.
        /// </summary>
        private void RemovePlayerContextMenuItems(IPlayerTile player)
        {
            IWorkspaceTile tile = player;
            if (tile != null)
            {
                WorkItem.RootWorkItem.LightItems.Remove("Hide Ptz Bar" + tile.TileID);
            }
        }

        #endregion context menus

        #region TearOff

        /// <summary>
        /// When a player tile is torn off, it gets its own PTZ toolbar only if its camera is PTZ.
        /// The PTZ button is added for every player tile, and the PTZ lock overlay is removed.
        /// Failures are logged and reported with a tear-off error message.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        public void OnTearOffDisplayed(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile playerTile = args.Data as IPlayerTile;
                if (playerTile != null)
                {
                    IReviewCamera camera = GetCameraFromPlayer(playerTile);
                    if (camera != null && camera.IsPTZ)
                    {
                        // show ptz bar
                        AddTearOffPtzToolBar(playerTile);
                    }
                    //add PTZ button to control ptz bar
                    AddTearOffPtzButton(playerTile);
                    RemovePtzLockOverlay(playerTile);
                    //PTZ tag - remove ptz indication from image
                    if (playerTile.PtzOverlay.ShowHud == false)
                    {
                        // While the overlay's HUD is hidden, the HUD-hide command runs first and
                        // then the digital-zoom show command, both for this tile.
                        WorkItem.Commands["PtzHudHideCommand"].Execute(
                            new EventArgs<IPlayer>(playerTile));
                        WorkItem.Commands["DigitalZoomShowCommand"].Execute(
                            new EventArgs<IPlayer>(playerTile));
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Undoes the tear-off setup when the tile returns to the workspace. Errors are logged and
        /// shown with the same tear-off message as OnTearOffDisplayed.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        public void OnTileTearOffReturned(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile playerTile = args.Data as IPlayerTile;
                if (playerTile != null)
                {
                    IReviewCamera camera = GetCameraFromPlayer(playerTile);
                    // The bar is only for PTZ cameras; the PTZ button is on every torn-off tile.
                    if (camera != null && camera.IsPTZ)
                    {
                        //close the ptz bar and hide it.
                        CloseTearOffPTZBar(playerTile);
                        // remove the ptz bar.
                        RemoveTearOffPtzToolBar(playerTile);
                        // The lock overlay is removed only for PTZ cameras on return, while on
                        // tear-off it is removed for every player tile.
                        RemovePtzLockOverlay(playerTile);
                    }
                    // remove PTZ button from tile.
                    RemoveTearOffPtzButtonReturned(playerTile);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// On closing a torn-off window, removes the button and closes the bar before removing it,
        /// for every player tile and not only PTZ ones. Failures here are only logged, so closing
        /// shows no message box.
        /// </summary>
        [EventSubscription("TearOffClosing", ThreadOption.UserInterface)]
        public void OnTearOffClosing(object sender, EventArgs<IWorkspaceTile> args)
        {
            IPlayerTile playerTile = args.Data as IPlayerTile;
            if (playerTile != null)
            {
                try
                {
                    RemoveTearOffPtzButton(playerTile);
                    CloseTearOffPTZBar(playerTile);
                    RemoveTearOffPtzToolBar(playerTile);
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }
        #endregion
    }
}
