/*
 * Adds an image toolkit to video tiles and launches it as a separate program for the current frame
 * of a player. Run registers the service and puts a shared button on the "TileTopBar" site. Tile
 * events then add per-tile context menu items and buttons on torn-off tiles, enabling each from
 * the playing content and the still image privilege. The command saves the frame to a temp .img
 * file, writes a matching .ini file and starts a culture-specific ImageToolKit executable with
 * that .ini path. It records the process ids so OnApplicationClosing can kill those processes; Run
 * must come before any event handler, since the shared button and the id list are created there.
 */
using System;
using System.Diagnostics;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.ImageToolKit.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.UI;
using System.IO;
using Microsoft.Practices.CompositeUI.UIElements;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.ImageToolKit.BusinessEntities;
using System.Collections.Generic;
using System.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;


namespace Syravex.Video.Modules.ImageToolKit
{
    /// <summary>
    /// Work item controller whose public event subscriptions and command handler are wired by the
    /// CompositeUI event broker and command system, so their string topic names must match the
    /// publishers exactly.
    /// </summary>
    public class ImageToolKitModuleController : WorkItemController
    {
        /// <summary>
        /// Shared top-bar button created in AddVideoMenus; OnSeletectedTileChangedEvent toggles its
        /// Enabled state, so it must exist before that event fires.
        /// </summary>
        private NGImageButton m_ImageToolkitButton;
        private IPlayerService m_PlayerService;
        private System.Windows.Forms.ToolTip m_Tooltip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Set at the start of each ShowImageToolKit call, before GetImagetoolkitFilePath and
        /// GetNewFileNames read it; both build paths from it.
        /// </summary>
        private string m_ProgramDirectory;
        /// <summary>
        /// Ids of toolkit processes started by ShowImageToolKit, read on application closing; it is
        /// null until the end of Run, which is why ShowImageToolKit checks it before adding.
        /// </summary>
        private List<int> m_StartedImageToolkitsProcessIds;

        /// <summary>
        /// Order matters: ExtendMenu creates m_ImageToolkitButton, and the id list is created last.
        /// </summary>
        public override void Run()
        {
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            m_StartedImageToolkitsProcessIds = new List<int>();
        }

        #region Initialization

        /// <summary>
        /// Registers ImageToolkitService in the root work item under the IImageToolkitService
        /// contract, so it can be resolved anywhere under the root.
        /// </summary>
        private void AddServices()
        {
            //  Register services         

            WorkItem.RootWorkItem.Services.AddNew(typeof(ImageToolkitService), typeof(IImageToolkitService));
        }

        /// <summary>
        /// Sets the shared tooltip to show even when the form is inactive, then builds the shared
        /// top-bar button.
        /// </summary>
        private void ExtendMenu()
        {
            m_Tooltip.ShowAlways = true;
            AddVideoMenus();
        }

        private void ExtendToolStrip()
        {
        }

        private void AddViews()
        {
        }

        #endregion

        /// <summary>
        /// Enables the shared button only when the new tile is a player with a playing item. Review
        /// live, recorded or tour content also needs a content item and the still image privilege
        /// for its site; any other playing content enables the button unconditionally. A non-player
        /// tile or an idle player disables it.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSeletectedTileChangedEvent(object sender, SelectedTileChangedEventArgs e)
        {
            try
            {
                IPlayer selectedPlayer = e.NewTile as IPlayer;
                if (selectedPlayer != null && selectedPlayer.PlayingItem != null)
                {
                    if (selectedPlayer.PlayingItem is IReviewLiveMediaContent || selectedPlayer.PlayingItem is IReviewRecordedMediaContent || selectedPlayer.PlayingItem is IReviewTourMediaContent)
                    {
                        // For example, recorded content whose site denies GetStillImage, or whose
                        // ContentItem is null, leaves the button disabled.
                        if (selectedPlayer.PlayingItem.ContentItem != null && HasStillImagePrivilege(selectedPlayer.PlayingItem.ContentItem.SiteID))
                            m_ImageToolkitButton.Enabled = true;
                        else
                            m_ImageToolkitButton.Enabled = false;
                    }
                    else
                    {
                        m_ImageToolkitButton.Enabled = true;
                    }
                }
                else
                {
                    m_ImageToolkitButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged in full, and only the localized message text is shown to the
                // user.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns whether the authorization service grants Execute on the GetStillImage operation
        /// for the site. Any exception, including a missing authorization service, is logged and
        /// yields false, so failures disable the buttons rather than propagating.
        /// </summary>
        private bool HasStillImagePrivilege(string siteID)
        {
            bool hasPrivilege = false;
            try
            {
                hasPrivilege = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.GetStillImage, ReviewPermissions.Execute);

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return hasPrivilege;
        }

        /// <summary>
        /// Gives a torn-off player tile its own toolkit button; tiles that are not players are
        /// ignored.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        public void OnTearOffDisplayed(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile player = args.Data as IPlayerTile;

                if (player != null)
                {
                    AddTearOffImageToolKitButton(player);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// When a torn-off tile returns, both the command invoker and item registration and the
        /// top-bar wrapper for that tile are removed.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        public void OnTileTearOffReturned(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile player = args.Data as IPlayerTile;

                if (player != null)
                {
                    // This removes the "ImageToolKitTearOff" item first, so the item check inside
                    // RemoveTearOffButton normally finds nothing left to remove.
                    RemoveTearOffImageToolKitButton(player);
                    RemoveTearOffButton(player);                  
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// On tear-off closing only the command invoker and item registration are removed. Unlike
        /// the other tile handlers, this one has no try/catch.
        /// </summary>
        [EventSubscription("TearOffClosing", ThreadOption.UserInterface)]
        public void OnTearOffClosing(object sender, EventArgs<IWorkspaceTile> args)
        {
            IPlayerTile player = args.Data as IPlayerTile;

            if (player != null)
            {
                RemoveTearOffImageToolKitButton(player);
            }
        }

        /// <summary>
        /// The key "ImageToolKitTearOff" + TileID matches the one used in
        /// AddTearOffImageToolKitButton. The invoker is detached before the item is removed, so a
        /// stale button cannot fire the command.
        /// </summary>
        private void RemoveTearOffImageToolKitButton(IPlayerTile player)
        {
            string key = string.Format("{0}{1}", "ImageToolKitTearOff", player.TileID);
            
            if (WorkItem.Items.Contains(key))
            {
                WorkItem.Commands["ImageToolkit"].RemoveInvoker(WorkItem.Items[key], "Click");
                WorkItem.Items.Remove(WorkItem.Items[key]);
            }
        }

        /// <summary>
        /// Looks up the tile's own "TileTopBar" + TileID site and removes the wrapper whose
        /// HeaderName is "Image ToolKit" + TileID, the header given in
        /// AddTearOffImageToolKitButton. Nothing happens if the site is absent.
        /// </summary>
        private void RemoveTearOffButton(IPlayerTile player)
        {
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains(String.Format("{0}{1}", "TileTopBar", player.TileID)))
            {
                UIExtensionSite layoutExtensionSite = WorkItem.RootWorkItem.UIExtensionSites[String.Format("{0}{1}", "TileTopBar", player.TileID)];
                // Entries that are not ExtendedToolBarMenuItemWrapper instances never match.
                object foundButton = layoutExtensionSite.Find(delegate(object wrapper)
                {
                    ExtendedToolBarMenuItemWrapper menuItemWrapper = wrapper as ExtendedToolBarMenuItemWrapper;
                    if (menuItemWrapper != null)
                    {
                        return menuItemWrapper.HeaderName == "Image ToolKit" + player.TileID;
                    }
                    return false;
                });

                if (foundButton != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites[String.Format("{0}{1}", "TileTopBar", player.TileID)].Remove(foundButton);
                }

                if (WorkItem.Items.Contains("ImageToolKitTearOff" + player.TileID))
                {
                    WorkItem.Items.Remove(WorkItem.Items.Get("ImageToolKitTearOff" + player.TileID));
                }
            }
        }
     
        /// <summary>
        /// Builds a per-tile button with normal, hover and disabled images. If the shortcut lookup
        /// throws, the button falls back to Shortcut.None and keeps its default tooltip.
        /// </summary>
        private void AddTearOffImageToolKitButton(IPlayerTile player)
        {
            NGImageButton imageToolKitButton = new NGImageButton("ImageToolkit.png", "ImageToolkit_Hover.png", "ImageToolkit_Disabled.png");
            try
            {
                imageToolKitButton.Shortcut = ShortCutHelper.GetShortcut("ImageToolkit");
                imageToolKitButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("ImageToolKit") + ShortCutHelper.GetToolTip("ImageToolkit");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                imageToolKitButton.Shortcut = Shortcut.None;
            }

            // The button is placed, wired to the "ImageToolkit" command and stored only when the
            // tile has its own top-bar site; otherwise it is created but never shown.
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains(String.Format("{0}{1}", "TileTopBar", player.TileID)))
            {
                ExtendedToolBarMenuItemWrapper tileTopbarWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(imageToolKitButton, string.Format("{0}{1}", "Image ToolKit", player.TileID));               
                WorkItem.RootWorkItem.UIExtensionSites[string.Format("{0}{1}", "TileTopBar", player.TileID)].Add<ExtendedToolBarMenuItemWrapper>(tileTopbarWrapper);
                WorkItem.Commands["ImageToolkit"].AddInvoker(imageToolKitButton, "Click");
                WorkItem.Items.Add(imageToolKitButton, "ImageToolKitTearOff" + player.TileID);
            }

            // Same enabling rules as OnSeletectedTileChangedEvent, applied to this tile's button.
            if (player != null && player.PlayingItem != null)
            {
                if (player.PlayingItem is IReviewLiveMediaContent || player.PlayingItem is IReviewRecordedMediaContent || player.PlayingItem is IReviewTourMediaContent)
                {
                    if (player.PlayingItem.ContentItem != null && HasStillImagePrivilege(player.PlayingItem.ContentItem.SiteID))
                        imageToolKitButton.Enabled = true;
                    else
                        imageToolKitButton.Enabled = false;
                }
                else
                {
                    imageToolKitButton.Enabled = true;
                }
            }         
            else
            {
                imageToolKitButton.Enabled = false;
            }
        }

        /// <summary>
        /// Each opened player tile gets a toolkit context menu item; errors are only logged.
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
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a background thread and only removes the cached menu item entry for the tile.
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
        /// Caches one menu item per tile in LightItems under "ImageToolKit" + TileID and reuses it
        /// if the entry already exists. The item publishes "ImageToolkitEvent", which
        /// OnImageToolkitCommand subscribes to. The player is always an IPlayerTile here, so the
        /// IWorkspaceTile cast succeeds.
        /// </summary>
        private void AddPlayerContextMenuItems(IPlayer player)
        {
            IWorkspaceTile playerTile = player as IWorkspaceTile;
            ExtendedToolStripMenuItem toolKitItemContextMenu = null;

            if (!WorkItem.RootWorkItem.LightItems.ContainsKey(String.Format("{0}{1}", "ImageToolKit", playerTile.TileID)))
            {
                toolKitItemContextMenu = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("ImageToolKit"));
                toolKitItemContextMenu.Image = SkinManager.Instance.GetImage("ImageToolkit.png");
                toolKitItemContextMenu.EventName = "ImageToolkitEvent";
                try
                {
                    // If no context menu shortcut can be resolved, the item gets no shortcut key
                    // and the failure is logged.
                    toolKitItemContextMenu.ShortcutKeys = ShortCutHelper.GetShortcutKeyForContextMenu("ImageToolkit");
                }
                catch (Exception ex)
                {
                    toolKitItemContextMenu.ShortcutKeys = Keys.None;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                // Concatenation gives the same key as the String.Format lookups above.
                WorkItem.RootWorkItem.LightItems.Add("ImageToolKit" + playerTile.TileID, toolKitItemContextMenu);
            }
            else
            {
                toolKitItemContextMenu = WorkItem.RootWorkItem.LightItems[String.Format("{0}{1}", "ImageToolKit", playerTile.TileID)] as ExtendedToolStripMenuItem;
            }

            // Adding the menu item to the context menu extension site 
            if (toolKitItemContextMenu != null && !WorkItem.RootWorkItem.UIExtensionSites[String.Format("{0}{1}", "ContextMenuTile", playerTile.TileID)].Contains(toolKitItemContextMenu))
            {
                WorkItem.RootWorkItem.UIExtensionSites[string.Format("{0}{1}", "ContextMenuTile", playerTile.TileID)].Add<ToolStripMenuItem>(toolKitItemContextMenu);
            }

            // Enabled state follows the same content type and privilege rules as the top-bar
            // buttons.
            if (toolKitItemContextMenu != null)
            {
                if (player != null && player.PlayingItem != null)
                {

                    if (player.PlayingItem is IReviewLiveMediaContent || player.PlayingItem is IReviewRecordedMediaContent || player.PlayingItem is IReviewTourMediaContent)
                    {
                        if (player.PlayingItem.ContentItem != null && HasStillImagePrivilege(player.PlayingItem.ContentItem.SiteID))
                            toolKitItemContextMenu.Enabled = true;
                        else
                            toolKitItemContextMenu.Enabled = false;
                    }
                    else
                    {
                        toolKitItemContextMenu.Enabled = true;
                    }
                }
                else
                {
                    toolKitItemContextMenu.Enabled = false;
                } 
            }
        }

        /// <summary>
        /// Drops only the LightItems cache entry; the item is not removed from the tile's context
        /// menu site here.
        /// </summary>
        private void RemovePlayerContextMenuItems(IPlayerTile player)
        {
            IWorkspaceTile playerTile = player;

            if (playerTile != null)
            {
                WorkItem.RootWorkItem.LightItems.Remove(String.Format("{0}{1}", "ImageToolKit", playerTile.TileID));
            }
        }

        /// <summary>
        /// Handles both the "ImageToolkit" command, raised by button clicks, and the
        /// "ImageToolkitEvent" raised by the context menu item. EventArgs&lt;ITile&gt; names the
        /// target tile; otherwise the workspace's selected tile is used. The toolkit opens when
        /// video is loaded, or when the play mode is neither Live nor Recorded. For example, a Live
        /// player with VideoLoaded false only gets the informational message.
        /// </summary>
        [CommandHandler("ImageToolkit"), EventSubscription("ImageToolkitEvent", ThreadOption.UserInterface)]
        public void OnImageToolkitCommand(object sender, EventArgs e)
        {
            try
            {
                IPlayer selectedPlayer = null;
                EventArgs<ITile> playerEventArgs = e as EventArgs<ITile>;
                if (playerEventArgs != null)
                    selectedPlayer = playerEventArgs.Data as IPlayer;
                else
                    selectedPlayer = GetSelectedPlayer();

                if (selectedPlayer != null)
                {
                    if (selectedPlayer.VideoLoaded || (selectedPlayer.PlayMode != ContentType.Live && selectedPlayer.PlayMode != ContentType.Recorded))
                    {
                        ShowImageToolKit(selectedPlayer);
                    }
                    else
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot open Image Toolkit before video is ready"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while opening Image Toolkit"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// The privilege check through the action catalog applies only when the content has a
        /// non-empty site id. Content without a site id skips it, and a denied check returns
        /// silently. Exceptions from process start propagate to the caller.
        /// </summary>
        internal void ShowImageToolKit(IPlayer player)
        {
            if (player.PlayingItem != null && player.PlayingItem.ContentItem != null)
            {
                string siteID = player.PlayingItem.ContentItem.SiteID;
                if (!string.IsNullOrEmpty(siteID) && !ActionCatalog.CanExecute(ImagetoolkitActionCatalogItem.PriviligeImageToolKit.ToString(), WorkItem, siteID, null))
                {
                    return;
                }
            }

	    // The executable's folder is the base for both the toolkit path and the temp files.
	    m_ProgramDirectory = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            string imageToolkitPath = GetImagetoolkitFilePath();
            string bmpFilePath = "";
            string iniFilePath = "";
            // Picks a numbered .img/.ini pair whose image file could be deleted, so SaveImage
            // writes to a free path.
            GetNewFileNames(ref bmpFilePath, ref iniFilePath);

            try
            {
                // If saving the frame fails, the paths are logged and the method stops before
                // writing the .ini file or starting a process.
                player.SaveImage(bmpFilePath);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, m_ProgramDirectory);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, bmpFilePath);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, iniFilePath);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while opening Image Toolkit"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            WriteIniFile(bmpFilePath, iniFilePath, player);
            ProcessStartInfo cmdsi = new ProcessStartInfo();
            cmdsi.FileName = imageToolkitPath;
            // The path is quoted so a directory containing spaces reaches the toolkit as a single
            // argument.
            cmdsi.Arguments = "\"" + iniFilePath + "\"";
            // With shell execute off, Start launches the executable directly and returns a Process
            // whose Id is available.
            cmdsi.UseShellExecute = false;
            Process imageToolKitProcess = new Process();
            imageToolKitProcess.StartInfo = cmdsi;
            imageToolKitProcess.Start();
            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("imageToolkit started, ProcessId:{0}", imageToolKitProcess.Id));
            // The id is recorded so OnApplicationClosing can kill this process.
            if (m_StartedImageToolkitsProcessIds != null)
            {
                m_StartedImageToolkitsProcessIds.Add(imageToolKitProcess.Id);
            }
        }

        /// <summary>
        /// Compares the first three characters of the path, such as "D:\", with each drive's Name
        /// and returns true only for a CD-ROM drive. Substring throws for paths shorter than three
        /// characters.
        /// </summary>
        private bool IsCDorDVDDrive(string location)
        {
            string driveLetter = location.Substring(0, 3);

            if (driveLetter != null && driveLetter.Length > 0)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();

                foreach (DriveInfo drive in drives)
                {
                    if ((driveLetter == drive.Name) && (drive.DriveType == DriveType.CDRom))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
        
        /// <summary>
        /// Kills started toolkits that are still running. A process must match a recorded id and
        /// its name must contain "ImageToolKit", so an unrelated process that later reuses an id is
        /// not killed. One try block covers the whole loop, so an exception on one kill skips the
        /// remaining ids.
        /// </summary>
        [EventSubscription("ApplicationClosing", ThreadOption.UserInterface)]
        public void OnApplicationClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "OnApplicationClosing Closing all ImageToolikits...");
                if (m_StartedImageToolkitsProcessIds != null && m_StartedImageToolkitsProcessIds.Count > 0)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("OnApplicationClosing Closing process to kill count:{0}", m_StartedImageToolkitsProcessIds.Count));
                    // A single snapshot of running processes is searched for every recorded id.
                    Process[] processes = Process.GetProcesses();
                    foreach (int processId in m_StartedImageToolkitsProcessIds)
                    {
                        for (int i = 0; i < processes.Length; i++)
                        {
                            if (processes[i].Id == processId && processes[i].ProcessName.Contains("ImageToolKit"))
                            {
                                processes[i].Kill();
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
        #region Private Methods

        #region ImageToolkit LIVE and RECORD LIVE
        
        /// <summary>
        /// Creates the shared toolbar button, adds it to the root "TileTopBar" site under the
        /// header "Image ToolKit" and wires its Click to the "ImageToolkit" command. If shortcut
        /// lookup throws, it falls back to Shortcut.None.
        /// </summary>
        private  void AddVideoMenus()
        {
            m_ImageToolkitButton = new NGImageButton();
            m_ImageToolkitButton.DefaultImageName = "ImageToolkit.png";
            m_ImageToolkitButton.HoverImageName = "ImageToolkit_Hover.png";
            m_ImageToolkitButton.DisabledImageName = "ImageToolkit_Disabled.png";

            
            try
            {                
                m_ImageToolkitButton.Shortcut = ShortCutHelper.GetShortcut("ImageToolkit");
                m_ImageToolkitButton.ToolTip = "ImageToolkit" + ShortCutHelper.GetToolTip("ImageToolkit");                
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                m_ImageToolkitButton.Shortcut = Shortcut.None;
            }

            ExtendedToolBarMenuItemWrapper menuItemWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(
                m_ImageToolkitButton, "Image ToolKit");
            WorkItem.RootWorkItem.UIExtensionSites["TileTopBar"].Add<ExtendedToolBarMenuItemWrapper>(menuItemWrapper);

            //wire the command to a method
            WorkItem.Commands["ImageToolkit"].AddInvoker(m_ImageToolkitButton, "Click");
        }

        /// <summary>
        /// Writes the settings file the toolkit receives: image size in bytes, full path, dialog
        /// options, sanitized camera name and frame timestamp. Any failure, such as a null content
        /// item, is only logged. The .ini file may then be partial or missing, and the process is
        /// still started.
        /// </summary>
        private void WriteIniFile(string bmpFilePath, string iniFilePath, IPlayer player)
        {
            try
            {
                FileInfo bmpFileInfo = new FileInfo(bmpFilePath);
                IniHelper iniHelper = new IniHelper(iniFilePath);

                string siteID = player.PlayingItem.ContentItem.SiteID;
                DateTime utcBasedTime = player.CurrentFrameTime;
                DateTime frameTime;

                // Without a site id on the content, the login site from ISitesManagerService is
                // used for the time conversion.
                if (string.IsNullOrEmpty(siteID))
                {
                    ISitesManagerService sitesManager = WorkItem.Services.Get<ISitesManagerService>();
                    if (sitesManager != null)
                        siteID = sitesManager.GetLoginSite().SiteID;
                }

                bool offlineMode = false;
                // OfflineMode is treated as false when the state entry is absent.
                if (WorkItem.RootWorkItem.State["OfflineMode"] != null)
                    offlineMode = (bool)ReviewHelper.Instance.WorkItem.RootWorkItem.State["OfflineMode"];

                // The frame time is converted to the site's local time only when a site id exists,
                // the application is not offline and the time is not DateTime.MinValue. Otherwise
                // the raw value is written.
                if (!string.IsNullOrEmpty(siteID) && (!offlineMode) && (utcBasedTime != DateTime.MinValue))
                    frameTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(utcBasedTime, siteID);
                else
                    frameTime = utcBasedTime;

                iniHelper.IniWriteValue("IMAGE_DATA_SECTION", "FrameSize", bmpFileInfo.Length.ToString());
                iniHelper.IniWriteValue("IMAGE_DATA_SECTION", "FileLocation", bmpFileInfo.FullName);
                iniHelper.IniWriteValue("IMAGE_DATA_SECTION", "AllowFileDialog", "True");
                iniHelper.IniWriteValue("IMAGE_DATA_SECTION", "FileDialogPath", bmpFileInfo.DirectoryName);

                // Replace all special characters, including spaces with empty string
                iniHelper.IniWriteValue("IMAGE_DATA_SECTION", "CameraName", System.Text.RegularExpressions.Regex.Replace(player.PlayingItem.ContentItem.Name, @"[^\w\.@-]", ""));
                iniHelper.IniWriteValue("IMAGE_DATA_SECTION", "TimeStamp", frameTime.ToString());
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Uses the program folder, or the system temp folder when the program runs from a CD-ROM
        /// drive. Candidates temp0, temp1 and so on are tried until the .img file can be deleted,
        /// and File.Delete also succeeds when the file does not exist. For example, if temp0.img is
        /// locked by a running toolkit, the IOException moves on to index 1; deleting temp1.img
        /// succeeds, i becomes -1 and the loop ends with both paths on temp1.
        /// </summary>
        private void GetNewFileNames(ref string bmpFilePath, ref string iniFilePath)
        {
            string folder = m_ProgramDirectory;

            if (IsCDorDVDDrive(m_ProgramDirectory))
            {
                folder = Path.GetTempPath();
            }

            int i = 0;
            while (i >= 0)
            {
                // The format reads the current i before incrementing it, so the first candidate is
                // temp0.
                string tempFileName = String.Format("\\temp{0}", i++);
                bmpFilePath = folder + tempFileName + ".img";
                iniFilePath = folder + tempFileName + ".ini";
                try
                {
                    File.Delete(bmpFilePath);
                    i = -1;
                }
                catch (IOException)
                {
                    //do nothing
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Looks for Lib\ImageToolKit_{culture}.exe under the program folder, first with the full
        /// culture name such as "fr-FR", then with the two-letter code such as "fr". Otherwise it
        /// falls back to ImageToolKit_en.exe, which is returned without checking that it exists.
        /// </summary>
        private string GetImagetoolkitFilePath()
        {
            string imageToolkitPath = String.Format("{0}{1}\\ImageToolKit_{2}.exe", m_ProgramDirectory, "\\Lib", System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            if (!File.Exists(imageToolkitPath))
            {
                imageToolkitPath = String.Format("{0}{1}\\ImageToolKit_{2}.exe", m_ProgramDirectory, "\\Lib", System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, String.Format("Second try, imageToolkitPath: {0}", imageToolkitPath));
                if (!File.Exists(imageToolkitPath))
                {
                    imageToolkitPath = String.Format("{0}{1}\\ImageToolKit_en.exe", m_ProgramDirectory, "\\Lib");
                }
            }

            return imageToolkitPath;
        }

        /// <summary>
        /// Returns null when the workspace service is unavailable or the selected tile is not a
        /// player.
        /// </summary>
        private IPlayer GetSelectedPlayer()
        {
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();

            if (workSpaceService != null)
                return workSpaceService.SelectedTile as IPlayer;

            return null;
        }

        #endregion
        #endregion

        #region Service Properties
        /// <summary>
        /// Resolved from the work item on every access, so it can be null if the service is not
        /// registered.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get { return WorkItem.Services.Get<IActionCatalogService>(); }
        }

        /// <summary>
        /// Resolved on every access; a null result makes HasStillImagePrivilege throw internally
        /// and return false.
        /// </summary>
        public IAuthorizationManagerService AuthorizationManagerService
        {
            get { return WorkItem.Services.Get<IAuthorizationManagerService>(); }
        }

        #endregion
    }
}
