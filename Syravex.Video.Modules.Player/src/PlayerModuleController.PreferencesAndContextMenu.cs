/*
 * Reacts to application property changes for mouse-wheel settings and builds each player tile's
 * context menu entries. OnApplicationPropertyChanged checks the scale value and stores it, or
 * stores the playback switch and sets the scale property item's state to match.
 * AddPlayerContextMenuItems makes each menu item once, caches it in RootWorkItem.LightItems under
 * its label joined with the tile ID, and reuses it on later calls. It attaches the items to the
 * tile's "ContextMenuTile" extension site or its Tools submenu, sets Enabled from the play mode,
 * and calls AddDewarpingMenu. The dewarping items raise "PanamorphicOptionClicked", which
 * OnThreeSixtyDewarpingOptionClicked handles by storing the chosen view type on the player and
 * checking one item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using System.IO;
using System.Media;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI.Commands;

using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;


namespace Syravex.Video.Modules.Player
{   
    public partial class PlayerModuleController : WorkItemController
    {
        [EventSubscription("ApplicationHeaderPropertyChanged", ThreadOption = ThreadOption.UserInterface)]
        public void OnApplicationPropertyChanged(object sender, Syravex.Video.Modules.Infrastructure.UI.Controls.PropertyItemEventArgs eArgs)
        {
            // The sender must implement IPropertyService; any other sender is logged as an error
            // and the change is ignored.
            IPropertyService ipStore = sender as IPropertyService;
            if (ipStore == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not react to application property change. " +
                                                                "sender is not propery service!");
                return;
            }

            // Both key and value must be non-null, or nothing happens.
            if (eArgs.Key != null && eArgs.Value != null)
            {
                string sKey = eArgs.Key;
                string sValue = eArgs.Value;

                // The key is trimmed before matching, and keys other than these two are ignored.
                switch (sKey.Trim())
                {
                    case "Spinning Mouse Wheel Scale":
                        bool bUpdated = UpdateSpinningMouseWheelScale(sValue);
                        if (!bUpdated)
                        {
                            // A refused scale value marks the event args as cancelled. The
                            // playback switch below always succeeds, so it never cancels.
                            eArgs.Cancel = true;
                        }
                        break;
                    case "Mouse Wheel Controls Video Playback":
                        UpdateMouseWheelControlsPosition(sValue);
                        break;
                }
            }            
        }

        /// <summary>
        /// This is the interactive form: a bad value also shows a warning message box to the user.
        /// </summary>
        private bool UpdateSpinningMouseWheelScale(string value)
        {
            return UpdateSpinningMouseWheelScale(value, false);
        }

        /// <summary>
        /// Accepts only integers from 100 to 3600000, both ends included. For example, "50" and
        /// "abc" both return false and leave SpinningMouseWheelScale unchanged, while "100" is
        /// stored. The bSilent flag only suppresses the message box; the verbose log entry is
        /// always written.
        /// </summary>
        private bool UpdateSpinningMouseWheelScale(string value, bool bSilent)
        {
            //Spinning Mouse Wheel Scale is number
            int iNum;
            if (!int.TryParse(value, out iNum) || (100 > iNum || iNum > 3600000))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Incorrect value in spinning mouse wheel scale. The entered value is: {0}. " + 
                                                                                 "The value should be between 100 and 3600000.", iNum));
                if (!bSilent)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("incorrect value. spinning mouse wheel scale value should be between 100 and 3600000."), 
                                                                                                  MessageBoxButtons.OK,
                                                                                                  MessageBoxIcon.Exclamation);
                }
                return false;
            }

            SpinningMouseWheelScale = iNum;
            return true;
        }

        private bool UpdateMouseWheelControlsPosition(string value)
        {
            // Only the exact string "On" turns the switch on. "on", "Off" or any other text gives
            // false.
            bool bMouseWheelControlsPosition = value == "On" ? true : false;

            MouseWheelControlsPosition = bMouseWheelControlsPosition;
            // The new flag is passed as the state of the "Spinning Mouse Wheel Scale" property
            // item, so that item's state always follows this switch.
            m_PropertyService.ChangeItemState("Spinning Mouse Wheel Scale", bMouseWheelControlsPosition);            
                        
            return true;
        }

        /// <summary>
        /// Sets Enabled on the tear-off copies of the tile menu in WorkItem.Items. Their keys are
        /// the label, then "TearOff", then the tile ID, which keeps them apart from the "Tools"
        /// keys used for the context menu.
        /// </summary>
        private void UpdateTearOff(IPlayer player)
        {
            IWorkspaceTile tile = player as IWorkspaceTile;
            if (player != null)
            {
                NGToolStripMenuItem miLoopVideoTearOff = WorkItem.Items["Loop VideoTearOff" + tile.TileID] as NGToolStripMenuItem;
                // Loop and frame advance are enabled only for recorded Video. Audio is not
                // included here, though the context menu allows it.
                miLoopVideoTearOff.Enabled = (player.PlayMode == ContentType.Video);

                NGToolStripMenuItem mifAdvancedTearOff = WorkItem.Items["Set Frame AdvanceTearOff" + tile.TileID] as NGToolStripMenuItem;
                mifAdvancedTearOff.Enabled = (player.PlayMode == ContentType.Video);
                // Each child of the frame advance submenu follows the parent's Enabled state, so
                // its choices cannot be picked while the parent is disabled.
                foreach (NGToolStripMenuItem ms in mifAdvancedTearOff.DropDownItems)
                {
                    ms.Enabled = player.PlayMode == ContentType.Video;
                }

                NGToolStripMenuItem miTileTearOff = WorkItem.Items["Tear Off TileTearOff" + tile.TileID] as NGToolStripMenuItem;
                // The tile tear-off entry is always disabled here, whatever the play mode.
                miTileTearOff.Enabled = false;
            }
        }

        [EventSubscription("PanamorphicOptionClicked", ThreadOption = ThreadOption.UserInterface)]
        public void OnThreeSixtyDewarpingOptionClicked(object sender, EventArgs e)
        {
            // The player comes from the tile carried in the event args. When the args carry no
            // tile, it comes from the workspace's selected tile instead.
            var tile = e as EventArgs<ITile>;
            IWorkspaceTile iTile = null;
            IPlayer player = null;
            if (tile != null)
                player = tile.Data as IPlayer;
            else
            {
                IWorkSpaceService iWSService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                if (iWSService != null)
                {
                    iTile = iWSService.SelectedTile;
                    player = iTile as IPlayer;
                }
            }
            if (player != null)
            {
                // A menu click passes the clicked item as sender. Otherwise the item for the
                // player's current view type is looked up.
                var toolStripMenuitem = sender as ExtendedToolStripMenuItem;
                if (toolStripMenuitem == null)
                {
                    try
                    {
                        // The key format matches the one AddDewarpingMenu uses. For view type "X"
                        // on tile ID 3, the key is "XPanomorph View3". A failed lookup is logged
                        // and shown to the user, and the method then does nothing.
                        toolStripMenuitem = WorkItem.RootWorkItem.LightItems[player.SelectedThreeSixtyViewType + "Panomorph View" + (tile != null ? tile.Data.TileID : iTile.TileID)] as ExtendedToolStripMenuItem;

                    }
                    catch (Exception exception)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.Message);
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(exception.Message), 
                            MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                }


                if (toolStripMenuitem != null)
                {
                    // The item's Tag holds the view type string set when the item was built, and
                    // it becomes the player's selected view.
                    player.SelectedThreeSixtyViewType = (string) toolStripMenuitem.Tag;
                    // The siblings are unchecked and then the chosen item is checked, so exactly
                    // one view in the submenu shows a check. The cast needs every sibling to be an
                    // ExtendedToolStripMenuItem, which AddDewarpingMenu ensures.
                    foreach (
                        ExtendedToolStripMenuItem tsMenuWithinSubMenu in
                            ((ExtendedToolStripMenuItem)toolStripMenuitem.OwnerItem).DropDownItems)
                    {
                        tsMenuWithinSubMenu.Checked = false;
                    }
                    toolStripMenuitem.Checked = true;
                }


            }
        }

        /// <summary>
        /// Keeps the "Panomorph View" submenu in step with the player. The submenu exists only for
        /// 360 players, and its children are rebuilt on each call from the player's view types.
        /// Callers must pass a player that is also an IWorkspaceTile and, for 360 players, an
        /// ExtendedPlayerTileView.
        /// </summary>
        public void AddDewarpingMenu(IPlayer player)

        {
            ExtendedToolStripMenuItem tsiTileTearOff;
            var iTile = (IWorkspaceTile)player;
            // For a player that is not 360, an existing submenu is removed from the context menu
            // but kept in LightItems, so a later 360 call reuses it.
            if(!player.IsThreeSixty())
            {
                if (WorkItem.RootWorkItem.LightItems.ContainsKey("Panomorph View" + iTile.TileID))
                {
                    tsiTileTearOff = (WorkItem.RootWorkItem.LightItems[("Panomorph View" + iTile.TileID)] as ExtendedToolStripMenuItem);
                    WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Remove(tsiTileTearOff);
                }
            


                return;
            }


            // The parent item is created once per tile ID and fetched from LightItems on every
            // later call.
            if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Panomorph View" + iTile.TileID))
                {
                    tsiTileTearOff = new ExtendedToolStripMenuItem(
                    ReviewLocalizationManager.Instance.LocalizeString("Panomorph View"));
                    WorkItem.RootWorkItem.LightItems.Add("Panomorph View" + iTile.TileID, tsiTileTearOff);
                }
                else
                {
                    tsiTileTearOff = (WorkItem.RootWorkItem.LightItems[("Panomorph View" + iTile.TileID)] as ExtendedToolStripMenuItem);
                }


                if (tsiTileTearOff != null)
                {
                    //Clear the Dropdown, to ensure its reset everytime.
                    tsiTileTearOff.DropDown.Items.Clear();

                    // Showing the dewarping views also turns on digital PTZ on the player's
                    // overlay.
                    player.PtzOverlay.EnableDigitalPtz = true;
                    //populate the 360 views
                    foreach (var viewType in ((ExtendedPlayerTileView)player).ThreeSixtyViewTypes)
                    {
                        ExtendedToolStripMenuItem miTileTearOff;
                        // Child items are cached under view type, "Panomorph View" and tile ID.
                        // Clearing the dropdown above only detaches them, and this lookup brings
                        // back the same instances.
                        if (!WorkItem.RootWorkItem.LightItems.ContainsKey(viewType + "Panomorph View" + iTile.TileID))
                            
                        {
                            miTileTearOff = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString(viewType));
                            miTileTearOff.EventName = "PanamorphicOptionClicked";
                            miTileTearOff.Tag = viewType;
                            WorkItem.RootWorkItem.LightItems.Add(viewType + "Panomorph View" + iTile.TileID, miTileTearOff);
                        }
                        else
                        {
                            miTileTearOff =
                                (ExtendedToolStripMenuItem)
                                (WorkItem.RootWorkItem.LightItems[viewType + "Panomorph View" + iTile.TileID]);
                        }
                         


                        // The check mark is recalculated from the player's selected view on every
                        // rebuild, so the cached Checked state never goes stale.
                        miTileTearOff.Checked = (player.SelectedThreeSixtyViewType == viewType);
                        tsiTileTearOff.DropDown.Items.Add(miTileTearOff);
                    }

                    // The Contains check keeps repeated calls from adding the submenu to the
                    // tile's context menu more than once.
                    if (!WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Contains(tsiTileTearOff))
                    {
                        WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Add(tsiTileTearOff);
                    }
                }
        
        }

        /// <summary>
        /// Builds or refreshes the per-tile context menu: Loop and Set Frame Advance under Tools,
        /// then dewarping, Digital PTZ, Sync With and Create Sync Group. It can be called again for
        /// the same tile, because each item is looked up in LightItems before it is created. The
        /// first two sections and dewarping share one try block. The later sections sit outside it
        /// and still run after an error there.
        /// </summary>
        private void AddPlayerContextMenuItems(IPlayer player)
        {            
            IWorkspaceTile iTile = player as IWorkspaceTile;

            try
            {
                ExtendedToolStripMenuItem tsiTileTearOff = null;
                ExtendedToolStripMenuItem tsiTileTearOf = null;

                #region Loop
                if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Loop VideoTools" + iTile.TileID))
                {
                    tsiTileTearOff = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Loop Video"));
                    // A new Loop item toggles its own check on click and raises "LoopVideoEvent".
                    // A reused item instead takes its check state from the playbar overlay's Loop
                    // flag.
                    tsiTileTearOff.CheckOnClick = true;
                    tsiTileTearOff.EventName = "LoopVideoEvent";
                    WorkItem.RootWorkItem.LightItems.Add("Loop VideoTools" + iTile.TileID, tsiTileTearOff);
                }
                else
                {
                    tsiTileTearOff = WorkItem.RootWorkItem.LightItems["Loop VideoTools" + iTile.TileID] as ExtendedToolStripMenuItem;
                    tsiTileTearOff.Checked = ((ExtendedPlayerTileView)player).Player.Player.PlaybarOverlay.Loop;
                }

                // The Tools submenu is found by its localized label on the tile's extension site.
                // If it is absent, the Loop item is cached but not shown.
                ToolStripMenuItem mToolsMenu = WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].GetMenuItem(null, ReviewLocalizationManager.Instance.LocalizeString("Tools")) as ToolStripMenuItem;
                if (mToolsMenu != null && tsiTileTearOff != null)
                {
                    if (!mToolsMenu.DropDown.Items.Contains(tsiTileTearOff))
                    {
                        mToolsMenu.DropDown.Items.Add(tsiTileTearOff);
                    }
                }
                #endregion

                #region SetFrameAdvance

                if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Set Frame AdvanceTools" + iTile.TileID))
                {
                    tsiTileTearOf = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Set Frame Advance"));
                    ExtendedToolStripMenuItem ms0 = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Single Frame"));
                    ExtendedToolStripMenuItem ms1 = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("1 Second"));
                    ExtendedToolStripMenuItem ms2 = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("2 Seconds"));
                    ExtendedToolStripMenuItem ms5 = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("5 Seconds"));
                    ExtendedToolStripMenuItem ms15 = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("15 Seconds"));
                    ExtendedToolStripMenuItem ms60 = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("60 Seconds"));

                    ((IExtendedPlayerTileView)player).SelectedContextMenuFrameAdvanceMenuItem = SetSelectedFrameAdvance(ms0, ms1, ms2, ms5, ms15, ms60);
                    ms0.CheckOnClick = true;
                    ms1.CheckOnClick = true;
                    ms2.CheckOnClick = true;
                    ms5.CheckOnClick = true;
                    ms15.CheckOnClick = true;
                    ms60.CheckOnClick = true;
                    tsiTileTearOf.DropDown.Items.AddRange(new ToolStripItem[] { ms0, ms1, ms2, ms5, ms15, ms60 });

                    ms0.EventName = "SetFrameAdvance0Event";
                    ms1.EventName = "SetFrameAdvance1Event";
                    ms2.EventName = "SetFrameAdvance2Event";
                    ms5.EventName = "SetFrameAdvance5Event";
                    ms15.EventName = "SetFrameAdvance15Event";
                    ms60.EventName = "SetFrameAdvance60Event";

                    // The parent and each of the six choices get their own LightItems key. These
                    // keys are registered only when the parent is first created, never on reuse.
                    WorkItem.RootWorkItem.LightItems.Add("Set Frame AdvanceTools" + iTile.TileID, tsiTileTearOf);
                    WorkItem.RootWorkItem.LightItems.Add("Single FrameTools" + iTile.TileID, ms0);
                    WorkItem.RootWorkItem.LightItems.Add("1 SecondTools" + iTile.TileID, ms1);
                    WorkItem.RootWorkItem.LightItems.Add("15 SecondsTools" + iTile.TileID, ms15);
                    WorkItem.RootWorkItem.LightItems.Add("2 SecondsTools" + iTile.TileID, ms2);
                    WorkItem.RootWorkItem.LightItems.Add("5 SecondsTools" + iTile.TileID, ms5);
                    WorkItem.RootWorkItem.LightItems.Add("60 SecondsTools" + iTile.TileID, ms60);
                }
                else
                {
                    tsiTileTearOf = WorkItem.RootWorkItem.LightItems["Set Frame AdvanceTools" + iTile.TileID] as ExtendedToolStripMenuItem;
                }

                ToolStripMenuItem mToolsMenu2 = WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].GetMenuItem(null, ReviewLocalizationManager.Instance.LocalizeString("Tools")) as ToolStripMenuItem;
                if (mToolsMenu2 != null && tsiTileTearOf != null)
                {
                    if (!mToolsMenu2.DropDown.Items.Contains(tsiTileTearOf))
                    {
                        mToolsMenu2.DropDown.Items.Add(tsiTileTearOf);
                    }
                }
                #endregion
                // Loop and frame advance are enabled for both Video and Audio. They are set again
                // on every call, including for cached items.
                tsiTileTearOff.Enabled = (player.PlayMode == ContentType.Video || player.PlayMode == ContentType.Audio);
                tsiTileTearOf.Enabled = (player.PlayMode == ContentType.Video || player.PlayMode == ContentType.Audio);

                // The loop casts each dropdown entry to ToolStripMenuItem. This holds because only
                // ExtendedToolStripMenuItem choices are added above.
                foreach (ToolStripMenuItem ms in tsiTileTearOf.DropDown.Items)
                {
                    ms.Enabled = (player.PlayMode == ContentType.Video || player.PlayMode == ContentType.Audio);                
                }

                AddDewarpingMenu(player);
                
            }
            catch (Exception ex)
            {
                // The full exception text is logged and also shown in a message box. The method
                // then goes on to the sections below.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                MessageBox.Show(ex.ToString());
            }
            #region DigitalPTZ

            ExtendedToolStripMenuItem miDigitalPtz = null;
            if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Digital PTZTools" + iTile.TileID))
            {
                miDigitalPtz = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Digital PTZ"));
                // The icon is loaded from the skin manager only when the item is first created.
                miDigitalPtz.Image = SkinManager.Instance.GetImage("DigitalPTZ.png");
                miDigitalPtz.EventName = "DigitalPTZFromContextMenuEvent";
                WorkItem.RootWorkItem.LightItems.Add("Digital PTZTools" + iTile.TileID, miDigitalPtz);
            }
            else
            {
                miDigitalPtz = WorkItem.RootWorkItem.LightItems["Digital PTZTools" + iTile.TileID] as ExtendedToolStripMenuItem;
            }

            if (miDigitalPtz != null)
            {
                if (!WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Contains(miDigitalPtz))
                {
                    // The item is added to the tile's context menu only if it is not already
                    // there.
                    WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Add<ToolStripMenuItem>(miDigitalPtz);
                }
                // Enabled is changed only when something is playing. With no playing item, the
                // item keeps its previous state.
                if (player.PlayingItem != null)
                {
                    IAuthorizationManagerService iService = WorkItem.RootWorkItem.Services.Get<IAuthorizationManagerService>();
                    IReviewCamera iCameraDevice = player.PlayingItem.ContentItem as IReviewCamera;

                    bool bPtzAllowed = false;
                    // PTZ permission is checked only for camera content, against the camera's
                    // site. For anything else it stays false.
                    if (iCameraDevice != null)
                        bPtzAllowed = iService.HasPrivilegePermissions(iCameraDevice.SiteID, 
						                                               ReviewPrivilegeTypes.Operations.PtzControl,
                                                                       ReviewPermissions.Create);


                    IActionCatalogService iACService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                    var bEnable = iACService.CanExecute("EnablePTZMenuItems", WorkItem, null, null);
                    

                    // If "EnablePTZMenuItems" cannot execute, the item is disabled. Otherwise it
                    // is disabled when any of these hold: live video from a PTZ camera the user
                    // may control, a live PTZ preview, or a tile with no workspace host. For
                    // example, recorded Video on a hosted tile gives Enabled true, while LiveVideo
                    // with IsPTZ and permission both true gives false.
                    if (!bEnable)
                        miDigitalPtz.Enabled = false;
                    else
                        miDigitalPtz.Enabled = !(((player.PlayMode == ContentType.LiveVideo) &&
                                                  iCameraDevice.IsPTZ &&
                                                  bPtzAllowed)
                                                  || player.PlayMode == ContentType.LivePtzPreview
                                                  || iTile.WorkSpaceHost == null);
                         

                }


            }
            #endregion
            #region Sync With
            ExtendedToolStripMenuItem miSyncWithTearOff = null;
            // The Sync With item has no event name or enabled rule here; it is only created,
            // cached and attached.
            if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Sync With..." + iTile.TileID))
            {
                miSyncWithTearOff = new ExtendedToolStripMenuItem(
                    ReviewLocalizationManager.Instance.LocalizeString("Sync With..."));
                WorkItem.RootWorkItem.LightItems.Add("Sync With..." + iTile.TileID, miSyncWithTearOff);
            }
            else
            {
                miSyncWithTearOff =
                    (WorkItem.RootWorkItem.LightItems["Sync With..." + iTile.TileID] as ExtendedToolStripMenuItem);
            }


            try
            {                   
                if (miSyncWithTearOff != null && !WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Contains(miSyncWithTearOff))
                {
                    WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Add(miSyncWithTearOff);
                }
            }
            catch { }
            #endregion

            #region CreateSyncGroup
            {                
                //Create Player Sync Group
                ExtendedToolStripMenuItem miCreateSyncGroupTearOff = null;
                if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Create Sync Group" + iTile.TileID))
                {
                    miCreateSyncGroupTearOff = new ExtendedToolStripMenuItem(
                        ReviewLocalizationManager.Instance.LocalizeString("Create Sync Group".ToLower()));
                    WorkItem.RootWorkItem.LightItems.Add("Create Sync Group" + iTile.TileID,
                                                          miCreateSyncGroupTearOff);
                    // Name and AccessibleName are set only when the item is first created.
                    miCreateSyncGroupTearOff.AccessibleName = "CreateSyncGroup";
                    miCreateSyncGroupTearOff.Name = "CreateSyncGroup";
                }
                else
                {
                    miCreateSyncGroupTearOff = WorkItem.RootWorkItem.LightItems["Create Sync Group" + iTile.TileID] as ExtendedToolStripMenuItem;
                }
                try
                {
                    // The event name is assigned again on every call, so a cached item always
                    // raises "CreateSyncGroupClicked".
                    miCreateSyncGroupTearOff.EventName = "CreateSyncGroupClicked";
                    // Enabled needs an idle, Video or Audio play mode plus permission from
                    // ActionEnableToolStripItem. Live modes always disable it.
                    miCreateSyncGroupTearOff.Enabled = (player.PlayMode == ContentType.None || player.PlayMode == ContentType.Video
                        || player.PlayMode == ContentType.Audio)
                        && ActionEnableToolStripItem(player);

                    if (miCreateSyncGroupTearOff != null && !WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Contains(miCreateSyncGroupTearOff))
                    {
                        WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + iTile.TileID].Add(miCreateSyncGroupTearOff);
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, with no message box for this section.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                }

            }
            #endregion
        }

        /// <summary>
        /// Returns true when the player is not an IPlayerTile or has no workspace host. Otherwise
        /// it asks this WorkItem's action catalog whether "EnableSyncItems" can run, passing the
        /// host's name.
        /// </summary>
        private bool ActionEnableToolStripItem(IPlayer player)
        {
            var iPlayerTile = player as IPlayerTile;

            if (iPlayerTile == null) 
                return true;

            if (iPlayerTile.WorkSpaceHost == null)
                return true;

            var iActionCatalog = WorkItem.Services.Get<IActionCatalogService>();

            return iActionCatalog.CanExecute("EnableSyncItems", WorkItem, iPlayerTile.WorkSpaceHost.Name, null);
        }
    }
}
