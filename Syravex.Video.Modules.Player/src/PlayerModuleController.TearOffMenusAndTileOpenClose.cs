/*
 * Builds and removes per-tile menu items on a player tile's top bar, and reacts to tile open and
 * close events. Each Add method builds a menu strip, wraps it under the header "Tools" plus the
 * tile ID, and adds it to the root extension site "TileTopBar" plus the tile ID. It links clicks
 * to WorkItem commands and registers each item in WorkItem.Items under its English label plus
 * "TearOff" plus the tile ID. The matching Remove methods find entries by those same composed
 * strings, so the key formats on both sides must stay identical. OnPlayerOpened adds context items
 * and either refreshes a torn-off tile or updates the digital PTZ button.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Player
{
    public partial class PlayerModuleController : WorkItemController
    {
        /// <summary>
        /// Adds a disabled "Tear Off Tile" item bound to the TearOff command, with a shortcut
        /// supplied by ShortCutHelper. Unlike the other Add methods, this one does not check
        /// Contains before indexing the extension site, so the tile's "TileTopBar" site must
        /// already be registered. The item is stored only when its key is absent, so a repeat call
        /// for the same tile keeps the first stored item. For tile 3, the key is "Tear Off
        /// TileTearOff3".
        /// </summary>
        private void AddTearOffTearOffTileToolsMenu(IPlayerTile player)
        {
            NGToolStripMenuItemCollection toolbarMenus = new NGToolStripMenuItemCollection();

            NGToolStripMenuItem toolsMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Tear Off Tile"));
            toolbarMenus.Add(toolsMenuItem);

            ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(toolbarMenus, "Tools" + player.TileID);
            this.WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(wrapper);
            WorkItem.Commands["TearOff"].AddInvoker(toolsMenuItem, "Click");
            if (!WorkItem.Items.Contains("Tear Off TileTearOff" + player.TileID))
            {
                WorkItem.Items.Add(toolsMenuItem, "Tear Off TileTearOff" + player.TileID);
            }
            toolsMenuItem.Enabled = false;

            toolsMenuItem.Shortcut = ShortCutHelper.GetShortcut("TearOff");
        }

        /// <summary>
        /// Adds a "Loop Video" item bound to the LoopVideo command. It does nothing when the tile
        /// has no top bar site.
        /// </summary>
        private void AddTearOffLoopVideoToolsMenu(IPlayerTile player)
        {
            NGToolStripMenuItemCollection toolbarMenus = new NGToolStripMenuItemCollection();

            NGToolStripMenuItem toolsMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Loop Video"));
            toolbarMenus.Add(toolsMenuItem);

            if (this.WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(toolbarMenus, "Tools" + player.TileID);
                this.WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(wrapper);
                WorkItem.Commands["LoopVideo"].AddInvoker(toolsMenuItem, "Click");
                // Enabled only for ReviewSnapshot or Video content; for example, Live content
                // leaves the item disabled.
                toolsMenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                WorkItem.Items.Add(toolsMenuItem, "Loop VideoTearOff" + player.TileID);
            }

        }

        /// <summary>
        /// Removes one wrapper whose header is "Tools" plus the tile ID, then removes the "Loop
        /// VideoTearOff" item. Every Add method here uses that same header, so which wrapper is
        /// removed depends on what Find returns first. A tile with no top bar site is left
        /// untouched.
        /// </summary>
        private void RemoveTearOffLoopVideoToolsMenu(IPlayerTile player)
        {
            if (this.WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                object rightClickMenu = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Find(wrapper => wrapper is ExtendedToolBarMenuItemWrapper && (wrapper as ExtendedToolBarMenuItemWrapper).HeaderName == "Tools" + player.TileID);
                if (rightClickMenu != null)
                {
                    this.WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(rightClickMenu);
                }
                if (this.WorkItem.Items.Contains("Loop VideoTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("Loop VideoTearOff" + player.TileID));
                }
            }
        }

        /// <summary>
        /// Undoes AddTearOffSetFrameAdvanceToolsMenu. It removes one "Tools" wrapper and then each
        /// of the seven item keys that method registers. Each key is checked with Contains first,
        /// so keys that were never added are skipped.
        /// </summary>
        private void RemoveTearOffSetFrameAdvanceToolsMenu(IPlayerTile player)
        {
            if (this.WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                object rightClickMenu = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Find(wrapper => wrapper is ExtendedToolBarMenuItemWrapper && (wrapper as ExtendedToolBarMenuItemWrapper).HeaderName == "Tools" + player.TileID);
                if (rightClickMenu != null)
                {
                    this.WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(rightClickMenu);
                }

                if (this.WorkItem.Items.Contains("Set Frame AdvanceTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("Set Frame AdvanceTearOff" + player.TileID));
                }
                if (this.WorkItem.Items.Contains("Single FrameTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("Single FrameTearOff" + player.TileID));
                }
                if (this.WorkItem.Items.Contains("1 SecondTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("1 SecondTearOff" + player.TileID));
                }
                if (this.WorkItem.Items.Contains("2 SecondsTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("2 SecondsTearOff" + player.TileID));
                }
                if (this.WorkItem.Items.Contains("5 SecondsTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("5 SecondsTearOff" + player.TileID));
                }
                if (this.WorkItem.Items.Contains("15 SecondsTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("15 SecondsTearOff" + player.TileID));
                }
                if (this.WorkItem.Items.Contains("60 SecondsTearOff" + player.TileID))
                {
                    this.WorkItem.Items.Remove(WorkItem.Items.Get("60 SecondsTearOff" + player.TileID));
                }
            }
        }

        /// <summary>
        /// Builds a "Set Frame Advance" submenu with six steps, from Single Frame up to 60 Seconds.
        /// Each step is bound to a SetFrameAdvanceN command, where N is 0 for Single Frame and
        /// otherwise the number of seconds. All seven items are registered under their own keys,
        /// and the submenu is then synced with the tile's current choice.
        /// </summary>
        private void AddTearOffSetFrameAdvanceToolsMenu(IPlayerTile player)
        {
            NGToolStripMenuItemCollection toolbarMenus = new NGToolStripMenuItemCollection();

            NGToolStripMenuItem toolsMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Set Frame Advance"));
            NGToolStripMenuItem NoFrameAdvanceMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Single Frame"));
            NGToolStripMenuItem FrameAdvance1MenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("1 Second"));
            NGToolStripMenuItem FrameAdvance2MenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("2 Seconds"));
            NGToolStripMenuItem FrameAdvance5MenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("5 Seconds"));
            NGToolStripMenuItem FrameAdvance15MenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("15 Seconds"));
            NGToolStripMenuItem FrameAdvance60MenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("60 Seconds"));

            // This runs before the items are placed in the drop-down, so it acts on the loose
            // items.
            SetSelectedFrameAdvance(NoFrameAdvanceMenuItem, FrameAdvance1MenuItem, FrameAdvance2MenuItem, FrameAdvance5MenuItem, FrameAdvance15MenuItem, FrameAdvance60MenuItem);

            toolsMenuItem.DropDownItems.AddRange(new NGToolStripMenuItem[] { NoFrameAdvanceMenuItem, FrameAdvance1MenuItem, FrameAdvance2MenuItem, FrameAdvance5MenuItem, FrameAdvance15MenuItem, FrameAdvance60MenuItem });

            toolbarMenus.Add(toolsMenuItem);

            // Without a top bar site, nothing is bound or registered, and the selection sync is
            // skipped too.
            if (this.WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(toolbarMenus, "Tools" + player.TileID);
                this.WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(wrapper);
                WorkItem.Commands["SetFrameAdvance0"].AddInvoker(NoFrameAdvanceMenuItem, "Click");
                WorkItem.Commands["SetFrameAdvance1"].AddInvoker(FrameAdvance1MenuItem, "Click");
                WorkItem.Commands["SetFrameAdvance2"].AddInvoker(FrameAdvance2MenuItem, "Click");
                WorkItem.Commands["SetFrameAdvance5"].AddInvoker(FrameAdvance5MenuItem, "Click");
                WorkItem.Commands["SetFrameAdvance15"].AddInvoker(FrameAdvance15MenuItem, "Click");
                WorkItem.Commands["SetFrameAdvance60"].AddInvoker(FrameAdvance60MenuItem, "Click");

                // The submenu and all six steps share one rule: they are enabled only for
                // ReviewSnapshot or Video content.
                toolsMenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                NoFrameAdvanceMenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                FrameAdvance1MenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                FrameAdvance2MenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                FrameAdvance5MenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                FrameAdvance15MenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;
                FrameAdvance60MenuItem.Enabled = player.PlayMode == ContentType.ReviewSnapshot || player.PlayMode == ContentType.Video;

                // These keys must match the ones RemoveTearOffSetFrameAdvanceToolsMenu checks and
                // the ones UpdateTearOffSelectedFrameAdvance looks up.
                WorkItem.Items.Add(toolsMenuItem, "Set Frame AdvanceTearOff" + player.TileID);
                WorkItem.Items.Add(NoFrameAdvanceMenuItem, "Single FrameTearOff" + player.TileID);
                WorkItem.Items.Add(FrameAdvance1MenuItem, "1 SecondTearOff" + player.TileID);
                WorkItem.Items.Add(FrameAdvance2MenuItem, "2 SecondsTearOff" + player.TileID);
                WorkItem.Items.Add(FrameAdvance5MenuItem, "5 SecondsTearOff" + player.TileID);
                WorkItem.Items.Add(FrameAdvance15MenuItem, "15 SecondsTearOff" + player.TileID);
                WorkItem.Items.Add(FrameAdvance60MenuItem, "60 SecondsTearOff" + player.TileID);

                // The cast yields null for tiles that do not implement IExtendedPlayerTileView.
                UpdateTearOffSelectedFrameAdvance(player as IExtendedPlayerTileView);
            }
        }

        /// <summary>
        /// Copies the tile's context-menu frame-advance choice onto its tear-off submenu by
        /// matching the item's Text to an English label. It then looks up the registered item with
        /// that label plus "TearOff" plus the tile ID. For example, "5 Seconds" on tile 2 resolves
        /// to the item stored as "5 SecondsTearOff2".
        /// </summary>
        private void UpdateTearOffSelectedFrameAdvance(IExtendedPlayerTileView player)
        {
            ToolStripMenuItem selectedFA = player.SelectedContextMenuFrameAdvanceMenuItem;
            NGToolStripMenuItem selectedMenu = null;
            // If no context item is selected, the tile's SelectedFrameAdvanceMenuItem is left
            // unchanged.
            if (selectedFA != null)
            {
                switch (selectedFA.Text)
                {
                    case "Single Frame":
                        selectedMenu = WorkItem.Items["Single FrameTearOff" + player.TileID] as NGToolStripMenuItem;
                        break;
                    case "1 Second":
                        selectedMenu = WorkItem.Items["1 SecondTearOff" + player.TileID] as NGToolStripMenuItem;
                        break;
                    case "2 Seconds":
                        selectedMenu = WorkItem.Items["2 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                        break;
                    case "15 Seconds":
                        selectedMenu = WorkItem.Items["15 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                        break;
                    case "5 Seconds":
                        selectedMenu = WorkItem.Items["5 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                        break;
                    case "60 Seconds":
                        selectedMenu = WorkItem.Items["60 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                        break;
                }
                // The current selection is kept when the text matches no case or the lookup does
                // not yield an NGToolStripMenuItem.
                if (selectedMenu != null)
                {
                    player.SelectedFrameAdvanceMenuItem = selectedMenu;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread because it creates menus and changes controls. Tiles that are not
        /// IPlayerTile are ignored.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnPlayerOpened(object sender, EventArgs<ITile> e)
        {
            try
            {
                IPlayerTile player = e.Data as IPlayerTile;
                if (player != null)
                {
                    AddPlayerContextMenuItems(player);

                    // If no date-time service is registered, the tile keeps its existing
                    // DateTimeFormat.
                    IDateTimeManagerService dateTimeService = ReviewHelper.Instance.WorkItem.Services.Get<IDateTimeManagerService>();
                    if (dateTimeService != null)
                    {
                        player.DateTimeFormat = dateTimeService.GetCurrentDateAndTimeFormat();
                    }

                    // For 360 tiles, digital PTZ is turned on and the first available view type is
                    // selected. The PanamorphicOptionClicked topic is then fired globally with the
                    // same event args. The cast to ExtendedPlayerTileView assumes the tile is that
                    // concrete type.
                    if (player.IsThreeSixty())
                    {
                        player.PtzOverlay.EnableDigitalPtz = true;
                        player.SelectedThreeSixtyViewType = (player as ExtendedPlayerTileView).ThreeSixtyViewTypes[0];

                        WorkItem.EventTopics["PanamorphicOptionClicked"].Fire(this, e, WorkItem, PublicationScope.Global);

                    }

                    // Torn-off tiles take the UpdateTearOff path, while docked tiles only refresh
                    // the digital PTZ button.
                    if (player.IsTearOff)
                    {
                        // When Player opens directly on tearoff
                        UpdateTearOff(player);
                    }
                    else
                    {
                        UpdateDigitalZoomButton(player);
                    }

                }
            }
            catch (Exception oe)
            {
                // The exception is logged and swallowed. A failure at any step skips the steps
                // after it, but the event handling itself goes on.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, oe.ToString());
            }
        }

        /// <summary>
        /// Sets the shared m_DigitalPTZButton for a camera tile. If the playing content is not an
        /// IReviewCamera, the button state is left unchanged.
        /// </summary>
        private void UpdateDigitalZoomButton(IPlayerTile player)
        {
            Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewCamera cameraInfo = player.PlayingItem.ContentItem as Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewCamera;
            IAuthorizationManagerService authorizationManagerService = WorkItem.RootWorkItem.Services.Get<IAuthorizationManagerService>();
            if (cameraInfo != null)
            {
                // The privilege is checked against the camera's site before the action catalog
                // gate. The result is used only if the gate passes.
                bool privilegeCheck = authorizationManagerService.HasPrivilegePermissions(cameraInfo.SiteID, ReviewPrivilegeTypes.Operations.PtzControl, ReviewPermissions.Execute);
                IActionCatalogService actionCatalog = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                bool isOn = actionCatalog.CanExecute("EnablePTZMenuItems", WorkItem, null, null);
                // When the EnablePTZMenuItems action cannot run, the button is disabled regardless
                // of camera type or privilege.
                if (isOn == false)
                {
                    m_DigitalPTZButton.Enabled = false;
                    return;
                }
                // The button is disabled in two cases: a PTZ camera the user may control in Live
                // mode, or any LiveImage content. For example, a PTZ camera with privilege in Live
                // is disabled, while a fixed camera in Live is enabled.
                m_DigitalPTZButton.Enabled = (!(cameraInfo.IsPTZ && privilegeCheck && player.PlayMode == ContentType.Live) && (player.PlayMode != ContentType.LiveImage));
            }
        }

        /// <summary>
        /// Runs on a background thread. Both this handler and OnPlayerClose call
        /// RemovePlayerContextMenuItems, so a tile announced on both topics reaches that method
        /// twice.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.Background)]
        public void OnPlayerClosed(object sender, EventArgs<ITile> e)
        {
            IPlayerTile player = e.Data as IPlayerTile;
            if (player != null)
            {
                RemovePlayerContextMenuItems(player);
            }
        }

        /// <summary>
        /// Handles the closing notice, which carries an IPlayerTile directly, so no cast is needed.
        /// A null tile is ignored.
        /// </summary>
        [EventSubscription("PlayerTileClosing", ThreadOption.Background)]
        public void OnPlayerClose(object sender, EventArgs<IPlayerTile> e)
        {
            IPlayerTile player = e.Data;
            if (player != null)
            {
                RemovePlayerContextMenuItems(player);
            }
        }
    }
}
