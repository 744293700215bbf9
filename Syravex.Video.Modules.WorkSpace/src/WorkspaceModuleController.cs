/*
 * Acts as the workspace module's controller: it loads layout and workspace files at start-up,
 * builds the workspace, view and layout menus, and saves or restores named workspaces, meaning the
 * tiles, cells and layout of every monitor. Run sets up the serializers and config first, then
 * services, menus, views and keyboard commands, so later calls can rely on LayoutConfigManager and
 * the workspace service. Saved workspaces live in two structures kept in step: the ordered
 * m_WorkSpaces list, most recent first, which feeds the recent menu and WorkSpaces.xml, and the
 * m_IndexedWorkspaces dictionary keyed by name. Event-broker subscriptions and command handlers
 * drive tile context menus, tear-off, closing tiles and the tab preview.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI.Commands;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.WorkSpace.Common;
using Syravex.Video.Modules.WorkSpace.Services;
using System.Diagnostics;
using System.Threading;

namespace Syravex.Video.Modules.WorkSpace
{
    public class WorkspaceModuleController : WorkItemController
    {
        #region Properties
        /// <summary>
        /// Delegate type used only so SaveWorkSpacesConfiguration can be started on a thread-pool
        /// thread through BeginInvoke in SaveWorkSpacesConfigurationAsync.
        /// </summary>
        public delegate void SaveWorkSpacesConfigurationHandler();
        /// <summary>
        /// Parent of the recent-workspace entries; CreateRecentWorspacesMenuItems fills it with
        /// placeholder children that UpdateRecentWorkspaceList later relabels by index. It stays
        /// null in offline mode because ExtendMenu skips the workspace menu then.
        /// </summary>
        NGToolStripMenuItem m_RecentWorkSpacesMenuItem;
        /// <summary>
        /// Holds every layout definition, built-in and custom, deserialized from
        /// WorkSpaceLayoutConfig.xml; it stays null if loading fails, and the layout menus and
        /// workspace restore read it.
        /// </summary>
        LayoutConfigManager m_LayoutConfigManager;
        ExtendedWindowWorkSpace m_TearOffWorkSpace;
        /// <summary>
        /// Cached name order for the manage view; it starts as a sorted snapshot of the index and
        /// is then edited in place by save, override and delete rather than rebuilt.
        /// </summary>
        List<string> m_ReorderedWorkSpacesNames;
        private NGToolStripMenuItem m_SaveMenuItem;
        private NGToolStripMenuItem m_ManageMenuItem;

        #region Workspace Properties

        WorkSpaceManager m_WorkSpaceManager = new WorkSpaceManager();
        WorkSpaceConverter m_WSConverter;
        /// <summary>
        /// Saved workspaces in most-recent-first order; index 0 is the latest saved or applied one,
        /// and the first m_MaxRecentWorspaces entries label the recent menu.
        /// </summary>
        ExtendedList<WorkSpaceData> m_WorkSpaces = new ExtendedList<WorkSpaceData>();
        /// <summary>
        /// Created in Run before any load or save, so every file method here must run after Run has
        /// started.
        /// </summary>
        XmlSerializer m_WorkSpaceManagerSerializer, m_LayoutConfigManagerSerializer, m_WorkSpaceDataSerializer;
        /// <summary>
        /// Name-to-data lookup for saved workspaces. Save, override, apply and delete read it with
        /// the dictionary indexer, so an unknown name throws KeyNotFoundException there.
        /// </summary>
        Dictionary<string, WorkSpaceData> m_IndexedWorkspaces = new Dictionary<string, WorkSpaceData>();
        /// <summary>
        /// Per-workspace flag set when a tile opens and cleared when CloseAllVideos closes that
        /// workspace's tiles, so workspaces with nothing opened since are skipped.
        /// </summary>
        Dictionary<string, bool> m_workSpaceOpenTilesIndicator;
        /// <summary>
        /// Default of 5 is replaced in the constructor by the "MaxRecentWorkspaces" setting; the
        /// value fixes how many recent-menu placeholders exist.
        /// </summary>
        int m_MaxRecentWorspaces = 5;
        /// <summary>
        /// Lock object serializing ApplyWorkpsace together with the m_IsOnApplyWorkspace flag.
        /// </summary>
        object m_ApplyWorkpsace = new object();
        #endregion

        bool m_ShowToolBars = true;
        MonitorPreview m_previewBtn;
        /// <summary>
        /// Tab name to return to when a designated workspace is hidden; it starts as "Default" and
        /// is replaced each time a designated workspace is shown.
        /// </summary>
        string m_lastActiveWorkspace = "Default";
        /// <summary>
        /// Tabs known to the preview strip; images are built in this order, and a second entry is
        /// what creates the preview button.
        /// </summary>
        List<WorkspaceTab> m_workspaceTabs = new List<WorkspaceTab>();
        /// <summary>
        /// Dirty flag: set when a tab is added or removed so the next preview request rebuilds
        /// every image instead of refreshing only the active one.
        /// </summary>
        bool m_NeedPreviewUpdate = false;
        /// <summary>
        /// Re-entrancy guard for ApplyWorkpsace; while true, further apply requests log and return
        /// at once.
        /// </summary>
        bool m_IsOnApplyWorkspace = false;
        #endregion

        public WorkspaceModuleController()
        {
            m_workSpaceOpenTilesIndicator = new Dictionary<string, bool>();
            // The setting is read before any menu is built, so it controls the number of
            // recent-workspace placeholders created later in ExtendMenu.
            m_MaxRecentWorspaces = ReviewHelper.Instance.Settings.GetInt("MaxRecentWorkspaces");
            // Subscribes through the type rather than the m_WorkSpaces instance, so the handler
            // stays attached after LoadWorkSpaces replaces the list with the deserialized one.
            ExtendedList<WorkSpaceData>.ItemAdded += new GenericEventHandler<WorkSpaceData>(m_WorkSpaces_ItemAdded);
        }

        #region Keyboard Methods

        /// <summary>
        /// Registers two keyboard commands, one setting the selected tile and one showing tile ids,
        /// with the USB keyboard service; both objects are built with this WorkItem, and if the
        /// service is not present neither is registered.
        /// </summary>
        private void RegisterKeyboardCommands()
        {
            IUsbKeyboardManagerService usbKeyboardManagerService = WorkItem.Services.Get<IUsbKeyboardManagerService>();
            BusinessEntities.SetSelectedTileUsbKeyboardCommand inter = new BusinessEntities.SetSelectedTileUsbKeyboardCommand(WorkItem);
            if (usbKeyboardManagerService != null)
                usbKeyboardManagerService.RegisterKeyboardCommand(inter);

            WorkSpace.BusinessEntities.ShowTilesIdUsbKeyboardCommand interav = new WorkSpace.BusinessEntities.ShowTilesIdUsbKeyboardCommand(WorkItem);
            if (usbKeyboardManagerService != null)
                usbKeyboardManagerService.RegisterKeyboardCommand(interav);
        }

        #endregion

        #region WorkspaceMonitors Methods

        /// <summary>
        /// Creates or overwrites the flag for the workspace under a lock on the dictionary, since
        /// tile-open events and close-all requests may arrive on different threads.
        /// </summary>
        private void SetWorkSpaceOpenTilesIndicator(string workSpaceName, bool isTileOpen)
        {
            lock (m_workSpaceOpenTilesIndicator)
            {
                if (!m_workSpaceOpenTilesIndicator.ContainsKey(workSpaceName))
                {
                    m_workSpaceOpenTilesIndicator.Add(workSpaceName, isTileOpen);
                }
                else
                {
                    m_workSpaceOpenTilesIndicator[workSpaceName] = isTileOpen;
                }
            }
        }

        /// <summary>
        /// A workspace never flagged reads as false, so CloseAllVideos skips it.
        /// </summary>
        private bool GetWorkSpaceOpenTilesIndicator(string workSpaceName)
        {
            lock (m_workSpaceOpenTilesIndicator)
            {
                if (!m_workSpaceOpenTilesIndicator.ContainsKey(workSpaceName))
                {
                    return false;
                }

                return m_workSpaceOpenTilesIndicator[workSpaceName];
            }
        }

        /// <summary>
        /// Only the first entry for a name is indexed; a later item with the same name leaves the
        /// existing mapping in place, while SaveWorkSpace overwrites the mapping directly instead.
        /// </summary>
        private void m_WorkSpaces_ItemAdded(WorkSpaceData workSpaceData)
        {
            if (!m_IndexedWorkspaces.ContainsKey(workSpaceData.WorkSpaceName))
                m_IndexedWorkspaces.Add(workSpaceData.WorkSpaceName, workSpaceData);
        }

        /// <summary>
        /// Returns the manage dialog only while it is registered under "ManageWorkSpaceView", the
        /// id OnLoadWorkSpaces gives it; otherwise null, which DeleteWorkpsace checks before
        /// notifying it.
        /// </summary>
        private ManageWorkSpaceView ManageWorkSpaceView
        {
            get
            {
                if (WorkItem.SmartParts.Contains("ManageWorkSpaceView"))
                    return WorkItem.SmartParts["ManageWorkSpaceView"] as ManageWorkSpaceView;
                else
                    return null;
            }
        }

        /// <summary>
        /// A new list of the indexed names sorted alphabetically on each call, so changing it does
        /// not touch the index.
        /// </summary>
        internal List<string> WorkSpacesNames
        {
            get
            {
                List<string> listOfWorkSpaceNames = new List<string>(m_IndexedWorkspaces.Keys);
                listOfWorkSpaceNames.Sort();
                return listOfWorkSpaceNames;
            }
        }

        /// <summary>
        /// The first read caches the sorted WorkSpacesNames snapshot; after that the cached list is
        /// returned and changed in place, so names indexed later appear only when save inserts
        /// them.
        /// </summary>
        internal List<string> ReorderedWorkSpacesNames
        {
            get
            {
                if (m_ReorderedWorkSpacesNames == null)
                    m_ReorderedWorkSpacesNames = WorkSpacesNames;

                return m_ReorderedWorkSpacesNames;
            }
            set { m_ReorderedWorkSpacesNames = value; }
        }

        public ExtendedList<WorkSpaceData> WorkSpaces
        {
            get { return m_WorkSpaces; }
        }

        public WorkSpaceManager WorkSpaceManager
        {
            get { return m_WorkSpaceManager; }
            set { m_WorkSpaceManager = value; }
        }

        #endregion

        #region Layout Methods

        public LayoutConfigManager LayoutConfigManager
        {
            get { return m_LayoutConfigManager; }
            set { m_LayoutConfigManager = value; }
        }

        public void AddCustomLayout(WorkSpaceConfig layout)
        {
            AddCustomLayout(layout, true);
        }

        /// <summary>
        /// Builds a new filtered list on each call, so adding to it does not add layouts to the
        /// configuration.
        /// </summary>
        public List<WorkSpaceConfig> CustomLayouts
        {
            get
            {
                List<WorkSpaceConfig> customLayouts = new List<WorkSpaceConfig>();
                foreach (WorkSpaceConfig layout in LayoutConfigManager.Layouts)
                {
                    if (layout.IsCustomLayout)
                        customLayouts.Add(layout);
                }
                return customLayouts;
            }
        }

        /// <summary>
        /// Returns the configuration's own list, so changes made through it persist on the next
        /// SaveWorkSpacesConfiguration.
        /// </summary>
        public List<WorkSpaceConfig> Layouts
        {
            get
            {
                return LayoutConfigManager.Layouts;
            }
        }

        /// <summary>
        /// Replaces the first layout whose name matches and writes the whole configuration; with no
        /// match nothing is replaced or saved.
        /// </summary>
        public void UpdateCustomLayout(WorkSpaceConfig layout)
        {
            for (int i = 0; i < LayoutConfigManager.Layouts.Count; i++)
            {
                if (LayoutConfigManager.Layouts[i].LayoutName == layout.LayoutName)
                {
                    LayoutConfigManager.Layouts[i] = layout;
                    SaveWorkSpacesConfiguration();
                    return;
                }
            }
        }

        public void RemoveCustomLayout(WorkSpaceConfig layout)
        {
            // The configuration file is rewritten before the menus change, so the layout is gone
            // from disk even if the menu lookup below fails.
            LayoutConfigManager.Layouts.Remove(layout);
            SaveWorkSpacesConfiguration();

            // Finds the "Custom Layouts" submenu created in ExtendMenu by header key and localized
            // text; both must match what ExtendMenu used or the lookup fails.
            NGToolStripMenuItem layoutOptionsMenuHeader = WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader",
                                                                                                                        ReviewLocalizationManager.Instance.LocalizeString("Custom Layouts")) as NGToolStripMenuItem;
            // The matching position is found by comparing item text with the layout name; it stays
            // -1 when no item matches.
            int deletedIndex = -1;
            for (int i = 0; i < layoutOptionsMenuHeader.DropDownItems.Count; i++)
            {
                if (layoutOptionsMenuHeader.DropDownItems[i].Text == layout.LayoutName)
                {
                    deletedIndex = i;
                    break;
                }
            }
            if (deletedIndex != -1)
            {
                layoutOptionsMenuHeader.DropDownItems.RemoveAt(deletedIndex);
                // The submenu is greyed out once its last custom layout is removed, matching its
                // disabled starting state.
                layoutOptionsMenuHeader.Enabled = layoutOptionsMenuHeader.DropDownItems.Count > 0;
            }

            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("MonitorsThumbnailContext"))
            {
                NGToolStripMenuItem content = WorkItem.RootWorkItem.UIExtensionSites["MonitorsThumbnailContext"].GetMenuItem(null, ReviewLocalizationManager.Instance.LocalizeString("Custom Layouts")) as NGToolStripMenuItem;
                if (content != null)
                {
                    // Removes at the same position in the thumbnail context menu, which relies on
                    // AddCustomLayout appending to both menus in the same order.
                    content.DropDownItems.RemoveAt(deletedIndex);
                    content.Enabled = content.DropDownItems.Count > 0;
                }
            }
        }

        /// <summary>
        /// Called with save=false while menus are built from the loaded configuration, and with
        /// save=true when a new layout is created, which first appends it and writes the file.
        /// </summary>
        public void AddCustomLayout(WorkSpaceConfig layout, bool save)
        {
            if (save)
            {
                LayoutConfigManager.Layouts.Add(layout);
                SaveWorkSpacesConfiguration();
            }

            // Toolbar entry for the layout; clicking it invokes the "LayoutWorkSpaceChanged"
            // command, which receives the item that was clicked.
            NGToolStripMenuItem layoutMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString(layout.LayoutName), layout.Image, Shortcut.None, null);
            WorkItem.Commands["LayoutWorkSpaceChanged"].AddInvoker(layoutMenuItem, "Click");

            // A copy of the item is needed for the thumbnail context menu because one menu item
            // cannot sit in two menus; the copy invokes the slave-layout command instead.
            NGToolStripMenuItem clonedMenuItemForSlaveContextMenu = new NGToolStripMenuItem(layoutMenuItem);
            WorkItem.Commands["SlaveLayoutWorkSpaceChanged"].AddInvoker(clonedMenuItemForSlaveContextMenu, "Click");

            NGToolStripMenuItem customLayoutsMenuItem = WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader",
                                                                                                                        ReviewLocalizationManager.Instance.LocalizeString("Custom Layouts")) as NGToolStripMenuItem;
            customLayoutsMenuItem.DropDownItems.Add(layoutMenuItem);
            // Enabled here because ExtendMenu creates the submenu disabled until at least one
            // custom layout exists.
            customLayoutsMenuItem.Enabled = true;

            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("MonitorsThumbnailContext"))
            {
                customLayoutsMenuItem = WorkItem.RootWorkItem.UIExtensionSites["MonitorsThumbnailContext"].GetMenuItem(null, ReviewLocalizationManager.Instance.LocalizeString("Custom Layouts")) as NGToolStripMenuItem;
                if (customLayoutsMenuItem != null)
                {
                    customLayoutsMenuItem.DropDownItems.Add(clonedMenuItemForSlaveContextMenu);
                    customLayoutsMenuItem.Enabled = true;
                }
            }
        }

        #endregion

        #region Main Methods

        public override void Run()
        {
            // Serializers must exist before LoadWorkSpacesConfiguration, LoadLastWorkSpaces and
            // LoadWorkSpaces run, since all of them read through these fields.
            m_WorkSpaceManagerSerializer = new XmlSerializer(typeof(WorkSpaceManager));
            m_LayoutConfigManagerSerializer = new XmlSerializer(typeof(LayoutConfigManager));
            m_WorkSpaceDataSerializer = new XmlSerializer(typeof(ArrayOfWorkSpaceData));
            // Loads the layout configuration and then the last-used layout per workspace;
            // ExtendMenu's layout items read the result, so this step comes first.
            LoadWorkSpacesConfiguration();
            // Each start-up stage reports 15 to the root's progress topic, six reports in all
            // across Run.
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Infrastructure.Interface.EventArgs<int>(15), WorkItem.RootWorkItem, PublicationScope.Global);
            AddServices();
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Infrastructure.Interface.EventArgs<int>(15), WorkItem.RootWorkItem, PublicationScope.Global);
            // Menus are built after AddServices, which registers the workspace service that later
            // handlers and AddViews fetch.
            ExtendMenu();
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Infrastructure.Interface.EventArgs<int>(15), WorkItem.RootWorkItem, PublicationScope.Global);
            ExtendToolStrip();
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Infrastructure.Interface.EventArgs<int>(15), WorkItem.RootWorkItem, PublicationScope.Global);
            AddViews();
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Infrastructure.Interface.EventArgs<int>(15), WorkItem.RootWorkItem, PublicationScope.Global);

            m_WSConverter = new WorkSpaceConverter(WorkItem);
            // The converter's result decides whether WorkSpaces.xml is read here: saved workspaces
            // are loaded only when Convert returns false and the application is not in offline
            // mode.
            if (!m_WSConverter.Convert())
            {
                //Load Old WorkSpaces
                bool isOfflineMode = false;
                if (WorkItem.RootWorkItem.State["OfflineMode"] != null)
                    isOfflineMode = (bool)WorkItem.RootWorkItem.State["OfflineMode"];

                if (!isOfflineMode)
                    LoadWorkSpaces();
            }

            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Infrastructure.Interface.EventArgs<int>(15), WorkItem.RootWorkItem, PublicationScope.Global);
            
            // Publishes the initial toolbar visibility so tiles can read it from root state;
            // ToogleTileToolbar keeps this entry up to date afterwards.
            WorkItem.RootWorkItem.State["ShowTileToolBar"] = m_ShowToolBars;
                                                
            RegisterKeyboardCommands();
        }

        #endregion

        #region Save And Load Methods

        /// <summary>
        /// Reads the user's layout configuration from the review files folder, first copying the
        /// bundled WorkSpaceLayoutConfig.xml from the working folder when the user has no copy yet.
        /// </summary>
        void LoadWorkSpacesConfiguration()
        {
            FileStream layoutReader = null;
            // Stays true only when the user copy already existed. A fresh copy equals the bundled
            // file, so only an older user copy can lack newer layouts and needs merging.
            bool copyNeeded = true;
            try
            {
                //Copy the control file if it does not exist yet
                if (!File.Exists(ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaceLayoutConfig.xml"))
                {
                    copyNeeded = false;
                    File.Copy("WorkSpaceLayoutConfig.xml", ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaceLayoutConfig.xml");
                }

                if (File.Exists(ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaceLayoutConfig.xml"))
                {
                    // Clears attributes such as read-only on the user copy so that
                    // SaveWorkSpacesConfiguration can overwrite it later.
                    File.SetAttributes(ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaceLayoutConfig.xml", FileAttributes.Normal);
                }

                layoutReader = new FileStream(ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaceLayoutConfig.xml", FileMode.Open);
                m_LayoutConfigManager = m_LayoutConfigManagerSerializer.Deserialize(layoutReader) as LayoutConfigManager;
            }
            catch (Exception ex)
            {
                // A load failure is shown and logged but not rethrown; m_LayoutConfigManager then
                // stays null.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            finally
            {
                if (layoutReader != null)
                {
                    layoutReader.Close();
                    layoutReader.Dispose();
                }

                // Merging runs in the finally block, after the stream is closed, and only for the
                // "AGENT" start-up type when the user already had a copy.
                if (copyNeeded && ReviewHelper.Instance.StartUpApplicationType == "AGENT")
                {
                    MergeLayoutsIfNeeded();
                }
            }

            // Runs after the layout configuration whether or not it loaded, restoring the last
            // layout names per workspace.
            LoadLastWorkSpaces();

        }

        /// <summary>
        /// Adds to the user configuration every bundled layout whose name it lacks; layouts with
        /// the same name keep the user's version. For example, if the user file has A and B and the
        /// bundled file has A, B and C, only C is appended and a save follows.
        /// </summary>
        void MergeLayoutsIfNeeded()
        {
            FileStream layoutReader = null;
            try
            {
                bool addedNewItem = false;

                layoutReader = new FileStream("WorkSpaceLayoutConfig.xml", FileMode.Open);

                LayoutConfigManager latestLayoutConfigManager = m_LayoutConfigManagerSerializer.Deserialize(layoutReader) as LayoutConfigManager;
                foreach (WorkSpaceConfig latestLayout in latestLayoutConfigManager.Layouts)
                {
                    bool isNewLayout = true;
                    foreach (WorkSpaceConfig currentLayout in m_LayoutConfigManager.Layouts)
                    {
                        if (currentLayout.LayoutName == latestLayout.LayoutName)
                        {
                            isNewLayout = false;
                            break;
                        }
                    }

                    if (isNewLayout)
                    {
                        m_LayoutConfigManager.Layouts.Add(latestLayout);
                        addedNewItem = true;
                    }
                }

                //Overwrite the current configuration file with the new one with the new items
                if (addedNewItem)
                {
                    // Written on a pool thread so start-up does not wait for the file; the write
                    // itself locks the controller.
                    SaveWorkSpacesConfigurationAsync();
                }
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            finally
            {
                if (layoutReader != null)
                {
                    layoutReader.Close();
                    layoutReader.Dispose();
                }
            }
        }

        /// <summary>
        /// Starts SaveWorkSpacesConfiguration on a thread-pool thread through the delegate's
        /// BeginInvoke and returns at once; any error is handled inside the save.
        /// </summary>
        public void SaveWorkSpacesConfigurationAsync()
        {
            SaveWorkSpacesConfigurationHandler layoutConfigSaver = new SaveWorkSpacesConfigurationHandler(SaveWorkSpacesConfiguration);
            layoutConfigSaver.BeginInvoke(null, null);
        }

        public void SaveWorkSpacesConfiguration()
        {
            // Locks the controller so this write cannot overlap other saves of these files that
            // also lock on this instance.
            lock (this)
            {
                FileStream layoutWriter = null;
                try
                {
                    // FileMode.Create truncates an existing file, so the serialized configuration
                    // fully replaces what was there.
                    layoutWriter = new FileStream(ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaceLayoutConfig.xml", FileMode.Create);
                    m_LayoutConfigManagerSerializer.Serialize(layoutWriter, m_LayoutConfigManager);
                }
                catch (Exception ex)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                finally
                {
                    if (layoutWriter != null)
                        layoutWriter.Close();
                }
            }
        }

        /// <summary>
        /// Queues the write of the WorkSpaceManager state to the thread pool and returns at once.
        /// </summary>
        internal void SaveLastWorkSpaces()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(SaveLastWorkSpacesAsync));
        }

        void SaveLastWorkSpacesAsync(object state)
        {
            // Same lock as the other save methods, so the per-workspace layout file is written by
            // one thread at a time.
            lock (this)
            {
                FileStream layoutWriter = null;
                try
                {
                    layoutWriter = new FileStream(ReviewHelper.Instance.ReviewFilesFolder + "\\\\WorkSpacesLayouts.xml", FileMode.Create);
                    m_WorkSpaceManagerSerializer.Serialize(layoutWriter, m_WorkSpaceManager);
                }
                catch (Exception ex)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                finally
                {
                    if (layoutWriter != null)
                        layoutWriter.Close();
                }
            }
        }

        /// <summary>
        /// Restores the WorkSpaceManager from disk when the file exists; otherwise the instance
        /// created with the field is kept. Failures are only logged, with no message box.
        /// </summary>
        internal void LoadLastWorkSpaces()
        {
            FileStream workSpaceReader = null;
            try
            {                
                string fileLocation = ReviewHelper.Instance.ReviewFilesFolder + "\\\\WorkSpacesLayouts.xml";
                if (File.Exists(fileLocation))
                {
                    workSpaceReader = new FileStream(fileLocation, FileMode.Open);
                    m_WorkSpaceManager = m_WorkSpaceManagerSerializer.Deserialize(workSpaceReader) as WorkSpaceManager;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            finally
            {
                if (workSpaceReader != null)
                    workSpaceReader.Close();
            }
        }
                
        #endregion

        #region Services And Menu
        
        void AddServices()
        {
            // One WorkSpaceService instance is registered under both interfaces, so callers of
            // either reach the same state.
            WorkSpaceService service = WorkItem.RootWorkItem.Services.AddNew<WorkSpaceService, IWorkSpaceService>();
            WorkItem.RootWorkItem.Services.Add<IWorkspaceServiceContract>(service);

            WorkItem.RootWorkItem.Services.AddNew<WorkspacePreviewService, IWorkspacePreviewService>();

            // Window workspace registered at the root under "TearOffWindowWorkspace" as the host
            // for torn-off tiles.
            m_TearOffWorkSpace = new ExtendedWindowWorkSpace();
            WorkItem.RootWorkItem.Workspaces.Add(m_TearOffWorkSpace, "TearOffWindowWorkspace");
        }



        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnAutoApplicationStateChanged(object sender, Infrastructure.Interface.StateChangedEventArgs<Infrastructure.Interface.BusinessEntities.ApplicationMode> eArgs)
        {
            SetWorkSpacesMenuItemStatus();
        }

        [EventSubscription("GuardToursRunStarted", ThreadOption.UserInterface)]
        public void OnGuardToursStarted(object sender, EventArgs e)
        {
            SetWorkSpacesMenuItemStatus();
        }

        [EventSubscription("GuardToursRunEnded", ThreadOption.UserInterface)]
        public void OnGuardToursStoped(object sender, EventArgs e)
        {
            SetWorkSpacesMenuItemStatus();
        }


        /// <summary>
        /// Enables or disables the save, manage and recent-workspace items as a group from the
        /// action catalog's "EnableWorkspaceMenuItems" rule, and the preview button from
        /// "EnableTabChangeControl"; each null check covers menus never built, as in offline mode.
        /// </summary>
        void SetWorkSpacesMenuItemStatus()
        {
            IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
            bool IsEnable = actionCatalogService.CanExecute("EnableWorkspaceMenuItems", WorkItem, null, null);

            if (m_SaveMenuItem != null)
                m_SaveMenuItem.Enabled = IsEnable;
            if (m_ManageMenuItem != null)
                m_ManageMenuItem.Enabled = IsEnable;
            if (m_RecentWorkSpacesMenuItem != null)
            {
                m_RecentWorkSpacesMenuItem.Enabled = IsEnable;
                // Each recent entry is set as well as the parent, so the placeholders follow the
                // same rule.
                foreach (NGToolStripMenuItem item in m_RecentWorkSpacesMenuItem.DropDownItems)
                {
                    item.Enabled = IsEnable;
                }
            }

            if (m_previewBtn != null)
            {
                m_previewBtn.Enabled = actionCatalogService.CanExecute("EnableTabChangeControl", WorkItem, null, null);
            }
        }


        /// <summary>
        /// Builds the toolbar menus in three groups: the Workspaces menu (skipped in offline mode),
        /// the View menu's close-all and toolbar-toggle items, and the layout menu with its
        /// custom-layout submenu.
        /// </summary>
        void ExtendMenu()
        {
            bool isOfflineMode = false;

            // The state entry may be absent, which counts as online.
            if (WorkItem.RootWorkItem.State["OfflineMode"] != null)
                isOfflineMode = (bool)WorkItem.RootWorkItem.State["OfflineMode"];

            if (!isOfflineMode)
            {
                NGImageButton workspacesMenuBtn = new NGImageButton("Workspaces.png", "Workspaces_Hover.png", "Workspaces.png");
                workspacesMenuBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("WorkSpaces");
                workspacesMenuBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("WorkSpaces");
                workspacesMenuBtn.ToggleButton = true;
                workspacesMenuBtn.AccessibleName = "Workspaces";

                ExtendedToolBarMenuItemWrapper workSpacesHeader = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(workspacesMenuBtn, "WorkSpacesMenuHeader");
                WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(workSpacesHeader);
                // Orders the header's children by the localized texts from
                // GetWorkspaceOrderedList, so those strings must match the item texts created
                // below.
                WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].OrderMenuItems("WorkSpacesMenuHeader", GetWorkspaceOrderedList());

                m_SaveMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Save workspace"));
                m_ManageMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Manage Workspaces"));
                m_RecentWorkSpacesMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Recent Workspaces"));

                m_SaveMenuItem.AccessibleName = "SaveWorkspace";
                m_ManageMenuItem.AccessibleName = "ManageWorkspaces";
                m_ManageMenuItem.Name = "ManageWorkspaces";
                m_RecentWorkSpacesMenuItem.AccessibleName = "RecentWorkspaces";

                // Placeholders must exist before the parent is added, since
                // UpdateRecentWorkspaceList addresses them by index.
                CreateRecentWorspacesMenuItems();

                NGToolStripMenuItemCollection menuItems = new NGToolStripMenuItemCollection();
                menuItems.Add(m_SaveMenuItem);
                menuItems.Add(m_ManageMenuItem);
                menuItems.Add(m_RecentWorkSpacesMenuItem);

                ExtendedToolBarMenuItemWrapper childMenu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(menuItems, "WorkSpacesMenuHeader");
                WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(childMenu);

                // Clicking Save runs the "Save WorkSpaces" command handler OnSaveWorkSpaces, and
                // Manage runs "Load WorkSpace", handled by OnLoadWorkSpaces.
                WorkItem.Commands["Save WorkSpaces"].AddInvoker(m_SaveMenuItem, "Click");
                WorkItem.Commands["Load WorkSpace"].AddInvoker(m_ManageMenuItem, "Click");
            }

            NGToolStripMenuItem showToolBarMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Show Tile Toolbar"), null, Shortcut.F4, null);
            // Shows the current state, which starts true; ToogleTileToolbar flips this item's
            // check on each click.
            showToolBarMenuItem.Checked = m_ShowToolBars;
            WorkItem.Commands["ToogleTileToolbar"].AddInvoker(showToolBarMenuItem, "Click");

            NGToolStripMenuItem closeAllTiles = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Close All Tiles"), SkinManager.Instance.GetImage("CloseAllTiles.png") as Bitmap, Shortcut.F7, null);
            WorkItem.Commands["CloseAllTiles"].AddInvoker(closeAllTiles, "Click");
            NGToolStripMenuItemCollection viewMenudropDownItemsCollection = new NGToolStripMenuItemCollection();
            viewMenudropDownItemsCollection.Add(closeAllTiles);
            viewMenudropDownItemsCollection.Add(showToolBarMenuItem);

            ExtendedToolBarMenuItemWrapper viewChildMenu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(viewMenudropDownItemsCollection, "ViewMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(viewChildMenu);






            NGToolStripMenuItemCollection LayoutMenuItemCollection = new NGToolStripMenuItemCollection();
            NGToolStripMenuItem layoutmanagementMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Layout Management"), null, Shortcut.None, null);
            WorkItem.Commands["LayoutEditorCommand"].AddInvoker(layoutmanagementMenuItem, "Click");


            NGToolStripMenuItem customLayoutMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Custom Layouts"), null, Shortcut.None, null);
            // Starts disabled; AddCustomLayout enables it when the first custom layout is
            // attached.
            customLayoutMenuItem.Enabled = false;

            // A copy of the custom-layouts item goes into the thumbnail context menu;
            // AddCustomLayout and RemoveCustomLayout find it there by its localized text.
            NGToolStripMenuItem thumbnailSlaveCustomLayoutMenuItem = new NGToolStripMenuItem(customLayoutMenuItem);
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("MonitorsThumbnailContext"))
            {
                WorkItem.RootWorkItem.UIExtensionSites["MonitorsThumbnailContext"].Add(thumbnailSlaveCustomLayoutMenuItem);
            }


            LayoutMenuItemCollection.Add(layoutmanagementMenuItem);
            LayoutMenuItemCollection.Add(customLayoutMenuItem);
            ExtendedToolBarMenuItemWrapper layoutChildMenu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(LayoutMenuItemCollection, "LeayoutOptionsMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(layoutChildMenu);

            // Adds the built-in layout items and attaches saved custom layouts without saving them
            // again; it needs the "Custom Layouts" submenu above to exist already.
            CreateLayoutMenuItems();
        }

        /// <summary>
        /// Adds an "Add New Workspace" item with shortcut F6 to the layout menu and binds it to the
        /// "TestAddNewWorkspace" command.
        /// </summary>
        private void CreateTestItem()
        {
            NGToolStripMenuItem m_addWorkspaece = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Add New Workspace"), null, Shortcut.F6, null);

            NGToolStripMenuItemCollection menuItemes = new NGToolStripMenuItemCollection();
            menuItemes.Add(m_addWorkspaece);

            ExtendedToolBarMenuItemWrapper tmtChildMenu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(menuItemes, "LeayoutOptionsMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(tmtChildMenu);

            WorkItem.Commands["TestAddNewWorkspace"].AddInvoker(m_addWorkspaece, "Click");
        }

        /// <summary>
        /// Closes every open tile whose serialized content belongs to the removed site; the call is
        /// first moved onto the UI thread with a blocking Invoke so the site's removal waits for
        /// the tiles to close.
        /// </summary>
        [EventSubscription("BeforeSiteRemoved", ThreadOption.UserInterface)]
        public void OnSiteRemovedEvent(object sender, EventArgs<string> args)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, EventArgs<string>> handler = this.OnSiteRemovedEvent;
                ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { sender, args });
                return;
            }
            try
            {
                string siteID = args.Data;

                IWorkSpaceService tst = WorkItem.Services.Get<IWorkSpaceService>();
                // A new List copy is iterated so that closing tiles cannot change the collection
                // during the loop.
                List<IWorkspaceTile> list = new List<IWorkspaceTile>(tst.GetOpenedTiles<IWorkspaceTile>());
 

                foreach (IWorkspaceTile tile in list)
                {
                    //close the tile if tile exist and tile site id is equal to the deleted site 
                    if (tile.SerializedTilecontent != null && tile.SerializedTilecontent.SiteID == siteID)
                    {
                        tile.Close();
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            
        }

        /// <summary>
        /// Shows a new layout view named "New1" in its own maximized, top-most window at the left
        /// edge of the second entry in Screen.AllScreens, then marks it selected.
        /// </summary>
        [CommandHandler("TestAddNewWorkspace")]
        public void OnTestAddNewWorkspace(object sender, EventArgs e)
        {
            WorkSpaceService service = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
            ExtendedWindowWorkSpace content = new ExtendedWindowWorkSpace();

            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();

            System.Drawing.Rectangle secondMonitor = Screen.AllScreens[1].Bounds;

            info.Location = new Point(Screen.AllScreens[1].Bounds.X, 0);
            info.DockStyle = DockStyle.Fill;
            info.FormWindowState = FormWindowState.Maximized;
            info.ShowInnerBorder = false;
            info.TopMost = true;

            WorkSpaceLayoutView layoutView = WorkItem.SmartParts.AddNew<WorkSpaceLayoutView>();
            layoutView.Size = new Size(300, 300);
            layoutView.LayoutView = "New1";

            IPlayerSynchronizationManagerService playerSynchronizationManagerService = WorkItem.RootWorkItem.Services.Get<IPlayerSynchronizationManagerService>();

            service.ShowNewWorkspace(layoutView, content, info);

            layoutView.Presenter.Selected = true;

        }

        /// <summary>
        /// Opens the layout editor as a modal, fixed dialog in the auto-disposing modal window
        /// workspace; the view's closing handler is attached to that workspace before Show so it
        /// runs when the dialog closes.
        /// </summary>
        [CommandHandler("LayoutEditorCommand")]
        public void CreateNewLayout(object sender, EventArgs e)
        {
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.MaximizeBox = false;
            info.FormBorderStyle = FormBorderStyle.FixedDialog;
            info.DockStyle = DockStyle.Fill;
            info.FormStartPosition = FormStartPosition.CenterScreen;
            info.Modal = true;
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Layout Management");
            info.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            LayoutEditorView view = WorkItem.SmartParts.AddNew<LayoutEditorView>("CreateNewLayout");
            ExtendedWindowWorkSpace modalWindow = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

            if (modalWindow != null)
            {
                modalWindow.SmartPartClosing += view.SmartPartClosingHandler;
                modalWindow.Show(view, info);
            }

        }

        /// <summary>
        /// Flips the toolbar flag, stores it in root state for tiles created later, updates the
        /// menu check and fires "ToogleTileToolBarEvent" with the new value for tiles already open.
        /// The command data must be the clicked menu item.
        /// </summary>
        [CommandHandler("ToogleTileToolbar")]
        public void ToogleTileToolbar(object sender, EventArgs e)
        {
            CommandEventArgs<object> args = e as CommandEventArgs<object>;
            NGToolStripMenuItem menuItem = args.Data as NGToolStripMenuItem;
            m_ShowToolBars = !m_ShowToolBars;

            WorkItem.RootWorkItem.State["ShowTileToolBar"] = m_ShowToolBars;
            menuItem.Checked = m_ShowToolBars;
            WorkItem.EventTopics["ToogleTileToolBarEvent"].Fire(this, new Infrastructure.Interface.EventArgs<bool>(m_ShowToolBars), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Closes tiles through the service's parameterless CloseAllTiles when "CloseAllTilesEvent"
        /// is published.
        /// </summary>
        [EventSubscription("CloseAllTilesEvent", ThreadOption.UserInterface)]
        public void OnCloseTileEvent(object sender, EventArgs e)
        {
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            workSpaceService.CloseAllTiles();
        }

        /// <summary>
        /// Walks the ring of workspaces linked by NextWorkspace, starting from the active one, and
        /// closes tiles only where a tile was opened since the last clear. For a ring A→B→C→A it
        /// visits A, B and C, then stops when the walk returns to A's name or reaches null.
        /// </summary>
        [CommandHandler("CloseAllTiles")]
        public void CloseAllVideos(object sender, EventArgs e)
        {
            try
            {
                IWorkSpaceService service = WorkItem.Services.Get<IWorkSpaceService>();
                if (service != null && service.ActiveWorkSpace != null)
                {
                    IReviewWorkSpace workSpace = service.ActiveWorkSpace;
                    string firstWorkSpace = workSpace.Name;

                    while (workSpace != null)
                    {
                        if (GetWorkSpaceOpenTilesIndicator(workSpace.Name))
                        {
                            SetWorkSpaceOpenTilesIndicator(workSpace.Name, false);
                            service.CloseAllTiles(workSpace.Name);
                        }

                        // Every workspace in the ring is assumed to be a WorkSpaceLayoutView;
                        // another type makes the cast throw, and the exception is logged.
                        workSpace = ((WorkSpaceLayoutView)workSpace).NextWorkspace;
                        if (workSpace != null && workSpace.Name == firstWorkSpace)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Flags the host workspace of any newly opened tile, so CloseAllVideos knows to close it;
        /// tiles without a host are ignored.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnPlayerOpened(object sender, EventArgs<ITile> e)
        {
            try
            {
                IWorkSpaceService service = WorkItem.Services.Get<IWorkSpaceService>();
                IWorkspaceTile tile = e.Data as IWorkspaceTile;
                if (tile != null && tile.WorkSpaceHost != null)
                {
                    SetWorkSpaceOpenTilesIndicator(tile.WorkSpaceHost.Name, true);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Closes tiles only in the current workspace's layout view, unlike CloseAllVideos, which
        /// covers the whole ring.
        /// </summary>
        [CommandHandler("CloseAllMonitorTiles")]
        public void CloseAllMonitorVideos(object sender, EventArgs e)
        {
            WorkSpaceService service = WorkItem.Services.Get<IWorkSpaceService>() as WorkSpaceService;

            service.CloseAllTiles(service.CurrentWorkSpace.LayoutView);
        }



        /// <summary>
        /// Creates m_MaxRecentWorspaces hidden placeholder items wired to "RecentWorkspaceClick";
        /// with a setting of 0 none are created. OnRecentWorkspaceRequest uses the clicked item's
        /// text as the workspace name.
        /// </summary>
        private void CreateRecentWorspacesMenuItems()
        {
            for (int i = 0; i < m_MaxRecentWorspaces; i++)
            {
                NGToolStripMenuItem menuItem = new NGToolStripMenuItem(ToolBarLocalization.NoWorkspaceMenuItemName);
                menuItem.Visible = false;
                m_RecentWorkSpacesMenuItem.DropDownItems.Add(menuItem);

                WorkItem.Commands["RecentWorkspaceClick"].AddInvoker(menuItem, "Click");
            }
        }

        /// <summary>
        /// Localized texts, with "-" entries, in the order the Workspaces menu should show; each
        /// must equal the localized text of an item in that menu.
        /// </summary>
        private string[] GetWorkspaceOrderedList()
        {
            return new string[] { ReviewLocalizationManager.Instance.LocalizeString("Save workspace"),
                                 ReviewLocalizationManager.Instance.LocalizeString("Manage Workspaces"),
                                 "-",
                                 ReviewLocalizationManager.Instance.LocalizeString("Recent Workspaces"),
                                 "-",
                                 ReviewLocalizationManager.Instance.LocalizeString("Guard Tours"),};
        }

        /// <summary>
        /// Adds a menu item per built-in layout, plus a thumbnail-menu copy when that site exists,
        /// and collects custom layouts to attach afterwards through AddCustomLayout(layout, false)
        /// so they land in the Custom Layouts submenu without rewriting the file.
        /// </summary>
        private void CreateLayoutMenuItems()
        {
            NGToolStripMenuItemCollection menuItems = new NGToolStripMenuItemCollection();
            List<WorkSpaceConfig> customLayouts = new List<WorkSpaceConfig>();

            foreach (WorkSpaceConfig layout in this.LayoutConfigManager.Layouts)
            {
                if (layout.IsCustomLayout)
                {
                    customLayouts.Add(layout);
                    continue;
                }
                NGToolStripMenuItem menuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString(layout.LayoutName), layout.Image, Shortcut.None, null);
                // AccessibleName and Name keep the unlocalized layout name, while the text shown
                // is localized.
                menuItem.AccessibleName = layout.LayoutName;
                menuItem.Name = layout.LayoutName;
                menuItems.Add(menuItem);

                WorkItem.Commands["LayoutWorkSpaceChanged"].AddInvoker(menuItem, "Click");

                if (WorkItem.RootWorkItem.UIExtensionSites.Contains("MonitorsThumbnailContext"))
                {
                    NGToolStripMenuItem clonedMenuItemForSlaveContextMenu = new NGToolStripMenuItem(menuItem);
                    WorkItem.RootWorkItem.UIExtensionSites["MonitorsThumbnailContext"].Add(clonedMenuItemForSlaveContextMenu);
                    WorkItem.Commands["SlaveLayoutWorkSpaceChanged"].AddInvoker(clonedMenuItemForSlaveContextMenu, "Click");

                }
            }
            foreach (WorkSpaceConfig layout in customLayouts)
            {
                AddCustomLayout(layout, false);
            }
            ExtendedToolBarMenuItemWrapper layoutChildMenu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(menuItems, "LeayoutOptionsMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(layoutChildMenu);

        }

        #endregion

        #region Workspace Methods

        #region WorkspaceMonitors Interface
        /// <summary>
        /// Shows the manage dialog modally; registering the view under "ManageWorkSpaceView" lets
        /// DeleteWorkpsace find it through the ManageWorkSpaceView property while it is open.
        /// </summary>
        [CommandHandler("Load WorkSpace")]
        public void OnLoadWorkSpaces(object sender, EventArgs e)
        {
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.MaximizeBox = false;
            info.MinimizeBox = false;
            info.FormBorderStyle = FormBorderStyle.FixedDialog;
            info.DockStyle = DockStyle.Fill;
            info.FormStartPosition = FormStartPosition.CenterScreen;
            info.Modal = true;
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Manage Workspaces");
            info.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            info.AccessibiltyName = "sm_ManageWorkspace";
            ManageWorkSpaceView view = WorkItem.SmartParts.AddNew<ManageWorkSpaceView>("ManageWorkSpaceView");
            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, info);
        }

        [CommandHandler("Save WorkSpaces")]
        public void OnSaveWorkSpaces(object sender, EventArgs e)
        {
            // Saving is refused while any tile is maximized, with an information message instead
            // of the dialog.
            WorkSpaceService service = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
            if (service.IsMaximazedWorkspaceExist)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Save workspace action is disabled while video is maximized"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.FormStartPosition = FormStartPosition.CenterScreen;
            info.MaximizeBox = false;
            info.MinimizeBox = false;
            info.FormBorderStyle = FormBorderStyle.FixedDialog;
            info.DockStyle = DockStyle.Fill;
            info.Modal = true;
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Add to workspace");
            info.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            info.ShowInTaskbar = false;
            info.AccessibiltyName = "sm_SaveWorkspace";
            ExtendedWindowWorkSpace windowWorkSpace = WorkItem.RootWorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

            // The id "SaveWorkSpaceView" is what SaveWorkSpaceAsync uses to close this dialog once
            // the name is accepted.
            SaveWorkSpaceView view = WorkItem.SmartParts.AddNew<SaveWorkSpaceView>("SaveWorkSpaceView");

            windowWorkSpace.ShowDialog(view, info);
        }

        void ExtendToolStrip()
        {
        }
        #endregion

        /// <summary>
        /// Creates the "Default" tab and makes it active; failures are logged and start-up
        /// continues without a default tab.
        /// </summary>
        private void AddViews()
        {
            try
            {
                AddTab("Default");

                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                workSpaceService.SetActiveWorkspace("Default");
            }
            catch (Exception ex)
            {                
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Creates the preview button once, stores it in m_previewBtn for title and enable updates,
        /// and wraps it in a fixed-size 119 by 37 transparent host for the status strip.
        /// </summary>
        private ToolStripControlHost CreateNewMonitorPreview()
        {
            m_previewBtn = WorkItem.SmartParts.AddNew<MonitorPreview>();
            m_previewBtn.Size = new System.Drawing.Size(119, 37);
            return new ToolStripControlHost(m_previewBtn, "TabPreview") { Text = "TabPreview", Margin = new Padding(1, 0, 1, 0), BackColor = Color.Transparent, AutoSize = false };
        }

        private void AddTab(string tabID)
        {
            IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
            workSpaceService.CreateTabWorkspce(tabID, false);
        }

        #region SaveAndLoad
        /// <summary>
        /// Replaces m_WorkSpaces with the list stored in WorkSpaces.xml and relabels the recent
        /// menu without writing the file back; a missing file leaves the current list, and a null
        /// list is replaced by an empty one.
        /// </summary>
        public void LoadWorkSpaces()
        {            
            string workSpaceFileName = ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaces.xml";
            if (File.Exists(workSpaceFileName))
            {
                FileStream workSpaceReader = null;
                try
                {
                    workSpaceReader = new FileStream(workSpaceFileName, FileMode.Open);
                    ArrayOfWorkSpaceData list = m_WorkSpaceDataSerializer.Deserialize(workSpaceReader) as ArrayOfWorkSpaceData;
                    m_WorkSpaces = list.Workspaces;
                    UpdateRecentWorkspaceList(false);

                }
                catch (Exception ex)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                finally
                {
                    if (workSpaceReader != null)
                        workSpaceReader.Close();
                }
            }
            if (m_WorkSpaces == null)
            {
                m_WorkSpaces = new ExtendedList<WorkSpaceData>();
            }
        }

        /// <summary>
        /// Removes the existing entry with this name from the list, the index and the name order,
        /// then saves the current state under the same name on a pool thread so it returns to
        /// position 0. The name must be present in the index.
        /// </summary>
        [Action("OverrideWorkSpaceAction")]
        public void OverrideWorkSpace(object caller, object sender)
        {
            string workpsaceName = sender.ToString();
            WorkSpaceData workspaceData = m_IndexedWorkspaces[workpsaceName];
            int workspaceIndex = m_WorkSpaces.IndexOf(workspaceData);
            m_WorkSpaces.RemoveAt(workspaceIndex);
            m_IndexedWorkspaces.Remove(workpsaceName);
            ReorderedWorkSpacesNames.Remove(workpsaceName);

            GenericEventHandler<string> handler = new GenericEventHandler<string>(SaveWorkSpace);
            handler.BeginInvoke(workpsaceName, null, null);
        }

        /// <summary>
        /// Called with the name typed in the save dialog. An existing name asks for confirmation:
        /// Yes closes the dialog and replaces the entry through "OverrideWorkSpaceAction"; No
        /// returns and leaves the dialog open. A new name closes the dialog and saves on a pool
        /// thread.
        /// </summary>
        public void SaveWorkSpaceAsync(string workspaceName)
        {
            if (m_IndexedWorkspaces.ContainsKey(workspaceName))
            {
                DialogResult dialogResult = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("A workspace with this name already exist, do you want to replace it?"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (dialogResult == DialogResult.Yes)
                {
                    ExtendedWindowWorkSpace windowWorkSpace = WorkItem.RootWorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
                    windowWorkSpace.Close(WorkItem.SmartParts["SaveWorkSpaceView"]);

                    ActionCatalogService.Execute("OverrideWorkSpaceAction", WorkItem, this, workspaceName);

                }
                return;
            }

            ExtendedWindowWorkSpace w = WorkItem.RootWorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
            w.Close(WorkItem.SmartParts["SaveWorkSpaceView"]);

            GenericEventHandler<string> handler = new GenericEventHandler<string>(SaveWorkSpace);
            handler.BeginInvoke(workspaceName, null, null);
        }

        /// <summary>
        /// Snapshots every workspace except "Tracking" as a WorkspaceMonitor holding its tiles,
        /// last layout name, that layout's ID and, for non-Default monitors, the physical monitor
        /// id, all wrapped in a WorkSpaceData carrying the given name.
        /// </summary>
        private WorkSpaceData GenerateWorkspaceDataOject(string workspaceName)
        {
            IWorkSpaceService workspaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
            WorkSpaceData data = new WorkSpaceData();
            WorkSpaceService service = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
            List<WorkspaceMonitor> connerctedMonitors = new List<WorkspaceMonitor>();
            IPCMonitorsManagerService monitorsManagerService = WorkItem.RootWorkItem.Services.Get<IPCMonitorsManagerService>();

            foreach (IReviewWorkSpace ws in workspaceService.WorkSpaces)
            {
                if (ws.Name == "Tracking")
                    continue;

                IList<IWorkspaceTile> tilesInWorkspace =
                    workspaceService.GetOpenedTileItems<IWorkspaceTile>(ws.Name);
                List<SerializedContent> serializedTilesList = new List<SerializedContent>();
                
                WorkspaceMonitor monitor = new WorkspaceMonitor(ws.Name);
                foreach (IWorkspaceTile tile in tilesInWorkspace)
                {
                    try
                    {
                        // Players showing ReviewFileMediaContent are left out of the snapshot and
                        // are not restored later.
                        if (tile is IPlayer && (tile as IPlayer).PlayingItem != null && (tile as IPlayer).PlayingItem is ReviewFileMediaContent)
                            continue;

                        Cell tileLocation = workspaceService.GetTileLocation(tile);
                        // The tile's current cell and pinned state are written into its serialized
                        // content before cloning, so the stored copy records where the tile sat at
                        // save time.
                        tile.SerializedTilecontent.X = tileLocation.X;
                        tile.SerializedTilecontent.Y = tileLocation.Y;
                        tile.SerializedTilecontent.Pinned = tile.Pinned;
                        serializedTilesList.Add(tile.SerializedTilecontent.Clone());
                    }
                    catch (NotImplementedException)
                    {
                        continue;
                    }

                    
                }

                monitor.TilesContent = serializedTilesList;
                monitor.LayoutName = this.WorkSpaceManager.GetLastLayout(ws.Name);
                // The layout ID is stored so ApplyWorkpsace can tell whether the layout definition
                // changed after saving; a mismatch switches restore to filling cells in order.
                monitor.ID = service.CurrentWorkSpace.GetLayout(monitor.LayoutName).ID;

                if (monitorsManagerService != null)
                {
                    if (ws.Name != "Default")
                    {
                        IPCMonitor pcMonitor = monitorsManagerService.GetPCMonitor(ws);
                        if (pcMonitor != null)
                            monitor.PhysicalID = pcMonitor.PhysicalID;
                    }
                }
                
                if (ws.Name != "Tracking")
                {
                    connerctedMonitors.Add(monitor);
                }
            }

            data.WorkspaceMonitors = connerctedMonitors;
            data.WorkSpaceName = workspaceName;
            if (service != null)
                data.UpdateID();
            return data;
        }

        /// <summary>
        /// Puts the name at the front of the manage view's order, then builds and stores the
        /// snapshot; it runs on a pool thread when started from the save dialog.
        /// </summary>
        public void SaveWorkSpace(string workspaceName)
        {
            ReorderedWorkSpacesNames.Insert(0, workspaceName);
            WorkSpaceData workspaceData = GenerateWorkspaceDataOject(workspaceName);

            SaveWorkSpace(workspaceData);
        }

        public void SaveWorkSpace(WorkSpaceData workSpaceData)
        {
            lock (this)
            {
                // New entries go to index 0, making them the most recent;
                // UpdateRecentWorkspaceList then shows them first in the recent menu.
                m_WorkSpaces.Insert(0, workSpaceData);
                m_IndexedWorkspaces[workSpaceData.WorkSpaceName] = workSpaceData;
                SaveWorkSpaceToFile();
                UpdateRecentWorkspaceList();
            }
        }

        /// <summary>
        /// Writes the whole m_WorkSpaces list to WorkSpaces.xml in the order held, replacing the
        /// file. The lock on this instance is re-entrant, so calling it while SaveWorkSpace holds
        /// the same lock is allowed.
        /// </summary>
        void SaveWorkSpaceToFile()
        {
            lock (this)
            {
                FileStream workspaceWriter = null;
                try
                {
                    workspaceWriter = new FileStream(ReviewHelper.Instance.ReviewFilesFolder + "\\WorkSpaces.xml", FileMode.Create);
                    base.WorkItem.Services.Get<ISitesManagerService>();

                    ArrayOfWorkSpaceData list = new ArrayOfWorkSpaceData(m_WorkSpaces);

                    m_WorkSpaceDataSerializer.Serialize(workspaceWriter, list);
                }
                catch (Exception ex)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                finally
                {
                    if (workspaceWriter != null)
                    {
                        workspaceWriter.Close();
                        workspaceWriter.Dispose();
                    }
                }
            }
        }
        #endregion

        private void UpdateRecentWorkspaceList()
        {
            UpdateRecentWorkspaceList(true);
        }

        /// <summary>
        /// Sets text and visibility on the UI thread; off that thread it posts itself with
        /// BeginInvoke and returns without waiting.
        /// </summary>
        void UpdateRectentWorkspaceMenuItem(ToolStripItem item, string name, bool visible)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<ToolStripItem, string, bool> handler = this.UpdateRectentWorkspaceMenuItem;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, new object[] { item, name, visible });
                return;
            }

            item.Text = name;
            item.Visible = visible;
        }

        /// <summary>
        /// Labels the first m_MaxRecentWorspaces entries from m_WorkSpaces and hides the remaining
        /// placeholders. With 5 slots and 3 saved workspaces, items 0 to 2 are shown and 3 and 4
        /// hidden; with 7 saved, items 0 to 4 show the first five and none is hidden. An empty list
        /// disables the parent instead.
        /// </summary>
        private void UpdateRecentWorkspaceList(bool saveToFile)
        {
            if (m_WorkSpaces.Count == 0)
            {
                ChangeItemState(m_RecentWorkSpacesMenuItem, false);
            }
            else
            {
                int itemCount = 0;
                ChangeItemState(m_RecentWorkSpacesMenuItem, true);

                foreach (WorkSpaceData data in m_WorkSpaces)
                {
                    if (itemCount < m_MaxRecentWorspaces)
                    {
                        UpdateRectentWorkspaceMenuItem(m_RecentWorkSpacesMenuItem.DropDownItems[itemCount], data.WorkSpaceName, true);
                    }
                    itemCount++;
                }

                if (itemCount <= m_MaxRecentWorspaces - 1)
                {
                    for (int i = itemCount; i < m_MaxRecentWorspaces; i++)
                    {
                        ChangeItemVisibilityState(m_RecentWorkSpacesMenuItem.DropDownItems[i], false);
                    }
                }
            }
            if (saveToFile)
                SaveWorkSpaceToFile();
        }

        //state change for menu items that are not NGToolStripMenuItem
        void ChangeItemVisibilityState(ToolStripItem item, bool state)
        {
            if (item.Owner.InvokeRequired)
            {
                GenericEventHandler<ToolStripItem, bool> handler = this.ChangeItemVisibilityState;
                item.Owner.BeginInvoke(handler, new object[] { item, state });
                return;
            }

            item.Visible = state;
        }

        /// <summary>
        /// Enables or disables on the thread owning the item's parent strip; like the visibility
        /// helper, the posted call runs later without the caller waiting.
        /// </summary>
        void ChangeItemState(NGToolStripMenuItem item, bool state)
        {
            if (item.Owner.InvokeRequired)
            {
                GenericEventHandler<NGToolStripMenuItem, bool> handler = this.ChangeItemState;
                item.Owner.BeginInvoke(handler, new object[] { item, state });
                return;
            }

            item.Enabled = state;
        }

        /// <summary>
        /// The recent entry's text is the workspace name, so the clicked item's text is applied
        /// directly and the recent list is reordered.
        /// </summary>
        [CommandHandler("RecentWorkspaceClick")]
        public void OnRecentWorkspaceRequest(object sender, EventArgs e)
        {
            CommandEventArgs<object> args = e as CommandEventArgs<object>;
            NGToolStripMenuItem target = args.Data as NGToolStripMenuItem;
            ApplyWorkpsace(target.Text, true);
        }

        /// <summary>
        /// Applies the workspace using the current workspace's layout view as the mode name.
        /// </summary>
        public void ApplyWorkpsace(string workSpaceName, bool updateRecentWorkSpacesList)
        {
            WorkSpaceService service = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
            ApplyWorkpsace(workSpaceName, updateRecentWorkSpacesList, service.CurrentWorkSpace.LayoutView);
        }

        /// <summary>
        /// Restores a saved workspace: clears the Default view, moves the entry to the front,
        /// optionally connects missing sites, closes monitors the workspace does not use, opens or
        /// resets each monitor with its saved layout, then re-displays the saved tiles. The name
        /// must be indexed; failures are logged and reported in a message box.
        /// </summary>
        public void ApplyWorkpsace(string workSpaceName, bool updateRecentWorkSpacesList, string workSpaceModeName)
        {
            try
            {
                if (m_IsOnApplyWorkspace)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "m_IsOnApplyWorkspace=true exiting apply workspace");
                    return;
                }

                WorkSpaceService service = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
                WorkSpaceLayoutView view = service.GetWorkSpaceByName("Default") as WorkSpaceLayoutView;
                IPCMonitorsManagerService monitorManagerService = WorkItem.Services.Get(typeof(IPCMonitorsManagerService)) as IPCMonitorsManagerService;

                // Off the UI thread the whole call is re-run on the UI thread with a blocking
                // Invoke; the guard below then runs only there.
                if (view.InvokeRequired)
                {
                    GenericEventHandler<string, bool, string> handler = new GenericEventHandler<string, bool, string>(ApplyWorkpsace);
                    ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { workSpaceName, updateRecentWorkSpacesList, workSpaceModeName });

                }
                else if (!m_IsOnApplyWorkspace)
                {
                    // The flag is checked again inside the lock, so of two requests that passed
                    // the first check only one proceeds.
                    lock (m_ApplyWorkpsace)
                    {
                        if (m_IsOnApplyWorkspace)
                        {
                            return;
                        }
                        m_IsOnApplyWorkspace = true;

                        ISitesManagerService manager = WorkItem.RootWorkItem.Services.Get<ISitesManagerService>();
                        IExtendedTraceService extendedTraceService = this.WorkItem.Services.Get<IExtendedTraceService>();
                        extendedTraceService.Trace(string.Format("OpenWorkspaceRequested {0}", workSpaceName));


                        view = service.GetWorkSpaceByName("Default") as WorkSpaceLayoutView;
                        IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();

                        //close all tiles
                        workSpaceService.CloseAllTiles("Default");
                        // Lets the message loop process the tile closes before monitors and
                        // layouts are changed.
                        System.Windows.Forms.Application.DoEvents();

                        WorkSpaceData data = m_IndexedWorkspaces[workSpaceName];
                        // Moves the applied entry to index 0, making it the most recent for the
                        // recent menu.
                        m_WorkSpaces.Remove(data);
                        m_WorkSpaces.Insert(0, data);

                        #region Sites and Tiles
                        List<string> monitors = new List<string>();
                        if (manager.IsMultiStoreSupported)
                        {
                            // Only monitors whose layout ID still matches are scanned, so tiles
                            // from changed layouts never trigger the connect prompt.
                            List<string> unLoggedSitesEndpoints = GetUnLoggedSitesForWorkspace(data);


                            if (unLoggedSitesEndpoints.Count > 0)
                            {
                                DialogResult dialogResult = ExtendedMessageBox.ShowMessage(ReviewHelper.Instance.UISyncContextControl, ReviewLocalizationManager.Instance.LocalizeString("The requested workspace includes resources from sites you aren’t logged into.") +
                                                                                                                 Environment.NewLine + ReviewLocalizationManager.Instance.LocalizeString("Click Yes to add the sites, or No to continue loading the workspace with the current resources."),
                                                                                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                                if (dialogResult == DialogResult.Yes)
                                {
                                    ConnectingSites connectingSitesView = null;
                                    try
                                    {
                                        connectingSitesView = new ConnectingSites();
                                        connectingSitesView.Presenter.Endpoints = unLoggedSitesEndpoints;
                                        connectingSitesView.Presenter.WorkItem = WorkItem;
                                        connectingSitesView.StartPosition = FormStartPosition.CenterScreen;

                                        connectingSitesView.BringToFront();

                                        // Blocks until the user finishes connecting sites, so the
                                        // tiles below are checked against the updated site list.
                                        connectingSitesView.ShowDialog(ReviewHelper.Instance.UISyncContextControl);
                                        connectingSitesView = null;

                                    }
                                    catch (Exception ex)
                                    {
                                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

                                        if (connectingSitesView != null)
                                        {
                                            connectingSitesView.Close();
                                            connectingSitesView = null;
                                        }
                                    }
                                }
                            }
                        }
                        foreach (WorkspaceMonitor monitor in data.WorkspaceMonitors)
                        {
                            string sMonitorID = string.Empty;
                            // "ViewWorkSpace" in saved data stands for the main "Default"
                            // workspace, so both passes map it to that name.
                            if (monitor.MonitorID == "ViewWorkSpace")
                                sMonitorID = "Default";
                            else
                                sMonitorID = monitor.MonitorID;

                            monitors.Add(sMonitorID);
                        }

                        if (monitorManagerService != null)
                            monitorManagerService.CloseMonitorsExcept(monitors);

                        WorkSpaceLayoutView layout = null;

                        bool boolHaveSerializedTileImageToDisplay = false;
                        foreach (WorkspaceMonitor monitor in data.WorkspaceMonitors)
                        {

                            string monitorID = string.Empty;
                            if (monitor.MonitorID == "ViewWorkSpace")
                            {
                                monitorID = "Default";
                                layout = workSpaceService.GetWorkSpaceByName("Default") as WorkSpaceLayoutView;
                            }
                            else
                            {
                                monitorID = monitor.MonitorID;
                                layout = workSpaceService.GetWorkSpaceByName(monitor.MonitorID) as WorkSpaceLayoutView;
                            }
                            // The monitor is not open yet: it is opened with the saved layout and
                            // skipped if that fails. An existing monitor instead has its tiles
                            // cleared, is maximized if needed, and has its layout changed only
                            // when it differs.
                            if (layout == null && monitorManagerService != null)
                            {
                                if (!monitorManagerService.OpenMonitor(monitorID, monitor.LayoutName))
                                {
                                    //if PC is not supported any more
                                    continue;
                                }
                                System.Windows.Forms.Application.DoEvents();
                                layout = workSpaceService.GetWorkSpaceByName(monitorID) as WorkSpaceLayoutView;


                            }
                            else
                            {
                                workSpaceService.CloseAllTiles(monitorID);
                                if (monitorManagerService != null)
                                    monitorManagerService.MaximizeIfNeeded(monitorID);

                                IReviewWorkSpace targetMonitor = workSpaceService.GetWorkSpaceByName(monitor.LayoutName);
                                if (layout != null && monitor.LayoutName != null && layout.CurrentWorkSpaceLayout != monitor.LayoutName)
                                {
                                    layout.ChangeLayout(monitor.LayoutName);
                                }
                            }

                            // A matching ID means the layout definition is unchanged since saving,
                            // so each tile returns to its saved cell and pin state; otherwise
                            // tiles fill the new layout in order.
                            if (monitor.ID == m_LayoutConfigManager.GetLayoutByName(monitor.LayoutName).ID)
                            {
                                foreach (SerializedContent tileContent in monitor.TilesContent)
                                {
                                    if (tileContent.SiteID != null)
                                    {
                                        if (manager.ContainsSiteID(tileContent.SiteID))
                                        {
                                            DisplaybleExtendedData displaybleData = new DisplaybleExtendedData();
                                            Cell tileLocation = new Cell(tileContent.X, tileContent.Y, monitorID);
                                            displaybleData["CellExtension"] = tileLocation;
                                            displaybleData["WorkSpaceModeNameExtenstion"] = monitorID;

                                            // The display is posted to the UI thread, not run
                                            // inline, so GetTileByCell below may not yet find the
                                            // new tile and the pin may not be restored for it.
                                            ReviewHelper.Instance.UISyncContextControl.BeginInvoke(new GenericEventHandler<DisplaybleExtendedData, Infrastructure.Interface.BusinessEntities.SerializedContent>((x, y) => y.Display(x)), displaybleData, tileContent);

                                            IWorkspaceTile tile = workSpaceService.GetTileByCell(tileLocation, monitorID);
                                            if (tile != null)
                                            {
                                                ILayoutPanel panel = tile.LayoutParent;
                                                // Pinned state is restored only when the tile's
                                                // layout panel is marked.
                                                if (panel != null && panel.Marked && tileContent.Pinned)
                                                {
                                                    tile.Pinned = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The tile's site is not connected; the tile is
                                            // skipped and counted so a permission message can
                                            // follow.
                                            boolHaveSerializedTileImageToDisplay = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Counts only displayed tiles. For a layout with 4 cells and 6
                                // saved tiles from connected sites, four are displayed and the
                                // fifth stops the loop; tiles from unconnected sites are skipped
                                // without using a cell.
                                int i = 0;
                                foreach (SerializedContent tileContent in monitor.TilesContent)
                                {
                                    if (i >= m_LayoutConfigManager.GetLayoutByName(monitor.LayoutName).TotalCellCount)
                                        break;

                                    if (manager.ContainsSiteID(tileContent.SiteID))
                                    {
                                        DisplaybleExtendedData displaybleData = new DisplaybleExtendedData();
                                        displaybleData["WorkSpaceModeNameExtenstion"] = monitorID;
                                        tileContent.Display(displaybleData);
                                        i++;
                                    }
                                    else
                                    {
                                        boolHaveSerializedTileImageToDisplay = true;
                                    }
                                }

                                view.WorkSpaceControlView.Refresh();
                            }
                        }

                        // The permission message is shown only without multi-store support, where
                        // no connect prompt was offered.
                        if (!manager.IsMultiStoreSupported)
                        {
                            if (boolHaveSerializedTileImageToDisplay)
                            {
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("this user account does not have permission to access some remote resources included in this workspace. these tiles will not be displayed."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }

                        #region update Recent workspaces
                        if (updateRecentWorkSpacesList)
                            UpdateRecentWorkspaceList();
                        #endregion

                        #endregion

                        extendedTraceService.Trace(string.Format("WorkspaceOpened {0}", workSpaceName));
                    }
                }

                // Cleared after the UI-thread pass, and again in the catch, so a failure does not
                // block later applies.
                m_IsOnApplyWorkspace = false;
            }
            catch (Exception e)
            {
                m_IsOnApplyWorkspace = false;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while loading workspace."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "End apply workspace");
            }
        }

        /// <summary>
        /// Looks up the workspace by name, which must be indexed, and returns the endpoints of
        /// sites its tiles need but that are not logged in.
        /// </summary>
        internal List<string> GetUnLoggedSitesForWorkspace(string workspaceName)
        {
            WorkSpaceData data = m_IndexedWorkspaces[workspaceName];
            return GetUnLoggedSitesForWorkspace(data);
        }

        /// <summary>
        /// Collects distinct endpoints of sites referenced by tiles on monitors whose layout ID
        /// still matches and absent from the sites manager; tiles without a site id are ignored. On
        /// an exception the endpoints found so far are returned.
        /// </summary>
        private List<string> GetUnLoggedSitesForWorkspace(WorkSpaceData wData)
        {
            ISitesManagerService manager = WorkItem.RootWorkItem.Services.Get<ISitesManagerService>();
            List<string> unConnectedSitesEndpoints = new List<string>();
            try
            {
                foreach (var monitor in wData.WorkspaceMonitors)
                {
                    if (monitor.ID == m_LayoutConfigManager.GetLayoutByName(monitor.LayoutName).ID)
                    {

                        foreach (var tileContent in monitor.TilesContent)
                        {
                            if (tileContent.SiteID != null)
                            {
                                if (!manager.ContainsSiteID(tileContent.SiteID))
                                {
                                    if (!unConnectedSitesEndpoints.Contains(tileContent.SiteEndpoint))
                                        unConnectedSitesEndpoints.Add(tileContent.SiteEndpoint);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
            return unConnectedSitesEndpoints;
        }

        /// <summary>
        /// Settings for a fixed 315 by 324 modal "Connect to sites" window centered on screen.
        /// </summary>
        private ExtendedWindowSmartPartInfo InitSmartPartInfo()
        {
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();

            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Connect to sites");
            info.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            info.Modal = true;
            info.MaximizeBox = false;
            info.MinimizeBox = false;
            info.FormBorderStyle = FormBorderStyle.Fixed3D;
            info.Width = 315;
            info.Height = 324;
            info.DockStyle = DockStyle.Fill;
            info.FormStartPosition = FormStartPosition.CenterScreen;

            return info;
        }

        /// <summary>
        /// Opens the items as tiles in the current workspace, passing Cell.Empty as the target
        /// cell; any exception is logged rather than passed to the publisher.
        /// </summary>
        private void DisplayItems(IList<IDisplayable> list, bool openFileAttachments)
        {
            try
            {
                WorkSpaceService service = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
                if (service.CurrentWorkSpace == null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QC#26202: CurrentWorkSpace is null");

                }
                service.CurrentWorkSpace.OpenTiles(list, Cell.Empty, openFileAttachments);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Deletes on a pool thread through the delegate's BeginInvoke, using the target's string
        /// form as the workspace name.
        /// </summary>
        [Action("DeleteWorkSpaceAction")]
        public void DeleteWorkpsaceAsync(object caller, object target)
        {
            GenericEventHandler<string> handler = new GenericEventHandler<string>(DeleteWorkpsace);
            handler.BeginInvoke(target.ToString(), null, null);
        }

        /// <summary>
        /// Removes the entry from the list, name order and index, relabels the recent menu and
        /// writes the file, then updates the manage dialog if it is open. The name must be indexed.
        /// </summary>
        public void DeleteWorkpsace(string workspaceName)
        {
            WorkSpaceData workSpaceData = m_IndexedWorkspaces[workspaceName];
            m_WorkSpaces.Remove(workSpaceData);
            ReorderedWorkSpacesNames.Remove(workspaceName);
            m_IndexedWorkspaces.Remove(workspaceName);
            UpdateRecentWorkspaceList();
            if (ManageWorkSpaceView != null)
                ManageWorkSpaceView.DeleteWorkSpace(workspaceName);
        }

        #region Display Method
        /// <summary>
        /// Group displays open without file attachments; single items open with them.
        /// </summary>
        [EventSubscription("DisplayGroup", ThreadOption.UserInterface)]
        public void OnDisplayGroup(object sender, EventArgs<IList<IDisplayable>> eArgs)
        {
            if (eArgs != null)
            {
                DisplayItems(eArgs.Data, false);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QC#26202: eArgs is null");

            }
        }

        [EventSubscription("DisplayItem", ThreadOption.UserInterface)]
        public void OnDisplayItem(object sender, EventArgs<IDisplayable> eArgs)
        {
            if (eArgs != null)
            {
                List<IDisplayable> list = new List<IDisplayable>();
                list.Add(eArgs.Data);

                DisplayItems(list, true);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QC#26202: eArgs is null");

            }
        }
        #endregion

        #region Tile Iteam
        /// <summary>
        /// Adds the tear-off and close entries to the opened tile's context menu, moving to the UI
        /// thread with a blocking Invoke when needed.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnTileOpened(object sender, EventArgs<ITile> eArgs)
        {
            IWorkspaceTile tile = eArgs.Data as IWorkspaceTile;
            if (tile != null)
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<IWorkspaceTile> handler = this.AddTileContextMenuItems;
                    ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { tile });
                    return;
                }
                AddTileContextMenuItems(tile);
            }
        }

        /// <summary>
        /// Menu items are kept in the root's LightItems under "Tear Off Tile" or "Close Tile" plus
        /// the tile id, so a second open event reuses them and the Contains checks stop duplicates
        /// in the tile's context menu.
        /// </summary>
        private void AddTileContextMenuItems(IWorkspaceTile tile)
        {
            try
            {
                ExtendedToolStripMenuItem tearOffMenuItem = null;
                ExtendedToolStripMenuItem closeMenuItem = null;

                if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Tear Off Tile" + tile.TileID))
                {
                    tearOffMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Tear Off Tile"));
                    tearOffMenuItem.Image = SkinManager.Instance.GetImage("TearOffMenuItem.png");
                    tearOffMenuItem.EventName = "TearOffTileEvent";
                    tearOffMenuItem.ShortcutKeys = ShortCutHelper.GetShortcutKeyForContextMenu("TearOff");

                    WorkItem.RootWorkItem.LightItems.Add("Tear Off Tile" + tile.TileID, tearOffMenuItem);

                    IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                    // Tear-off is enabled only when the action catalog allows it and the tile is
                    // not already torn off.
                    bool IsEnable = actionCatalogService.CanExecute("EnableTearOffMenuItems", WorkItem, null, null);
                    if (!IsEnable)
                    {
                        tearOffMenuItem.Enabled = false;
                    }
                    else
                    {                        
                        tearOffMenuItem.Enabled = !tile.IsTearOff;
                    }
                }
                else
                {
                    tearOffMenuItem = WorkItem.RootWorkItem.LightItems["Tear Off Tile" + tile.TileID] as ExtendedToolStripMenuItem;
                }

                if (tearOffMenuItem != null && !WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].Contains(tearOffMenuItem))
                    WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].Add(tearOffMenuItem);

                if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Close Tile" + tile.TileID))
                {
                    closeMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Close Tile"));
                    closeMenuItem.Image = SkinManager.Instance.GetImage("CloseMenuItem.png");
                    closeMenuItem.EventName = "CloseTileEvent";
                    WorkItem.RootWorkItem.LightItems.Add("Close Tile" + tile.TileID, closeMenuItem);
                }
                else
                {
                    closeMenuItem = WorkItem.RootWorkItem.LightItems["Close Tile" + tile.TileID] as ExtendedToolStripMenuItem;
                }
                if (closeMenuItem != null && !WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].Contains(closeMenuItem))
                    WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].Add(closeMenuItem);


                // Tiles without a host workspace get both entries disabled.
                if (tile.WorkSpaceHost == null)
                    closeMenuItem.Enabled = tearOffMenuItem.Enabled = false;
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Runs on a background thread and only drops the per-tile entries from LightItems, so a
        /// tile reopened with the same id gets fresh menu items.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.Background)]
        public void OnTileClosed(object sender, EventArgs<ITile> e)
        {
            IWorkspaceTile tile = e.Data as IWorkspaceTile;
            if (tile != null)
            {
                RemoveTileContextMenuItems(tile);
            }
        }

        private void RemoveTileContextMenuItems(IWorkspaceTile tile)
        {
            if (WorkItem.RootWorkItem.LightItems.ContainsKey("Tear Off Tile" + tile.TileID))
            {
                WorkItem.RootWorkItem.LightItems.Remove("Tear Off Tile" + tile.TileID);
            }
            if (WorkItem.RootWorkItem.LightItems.ContainsKey("Close Tile" + tile.TileID))
            {
                WorkItem.RootWorkItem.LightItems.Remove("Close Tile" + tile.TileID);
            }
        }
         
        /// <summary>
        /// Disables the tile's tear-off entry while torn off; the returned handler below enables it
        /// again.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        public void OnTileTearOff(object sender, EventArgs<IWorkspaceTile> eArgs)
        {
            try
            {
                IWorkspaceTile tile = eArgs.Data;
                if (tile != null)
                {
                    if (WorkItem.RootWorkItem.LightItems.ContainsKey("Tear Off Tile" + tile.TileID))
                    {
                        ToolStripMenuItem menu = WorkItem.RootWorkItem.LightItems["Tear Off Tile" + tile.TileID] as ToolStripMenuItem;
                        if (menu != null)
                            menu.Enabled = false;
                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        public void OnTileTearOffReturned(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IWorkspaceTile tile = args.Data;
                if (tile != null)
                {
                    if (WorkItem.RootWorkItem.LightItems.ContainsKey("Tear Off Tile" + tile.TileID))
                    {
                        ToolStripMenuItem menu = WorkItem.RootWorkItem.LightItems["Tear Off Tile" + tile.TileID] as ToolStripMenuItem;
                        if (menu != null)
                            menu.Enabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both the command and the event reach here: event arguments carrying a tile name it
        /// directly, and anything else falls back to the selected tile.
        /// </summary>
        [CommandHandler("CloseTile")]
        [EventSubscription("CloseTileEvent", ThreadOption.UserInterface)]
        public void OnCloseTileCommand(object sender, EventArgs e)
        {
            IWorkspaceTile tile = null;

            if (e is EventArgs<ITile>)
            {
                tile = (e as EventArgs<ITile>).Data as IWorkspaceTile;
            }
            else
                tile = GetSelectedTile();

            if (tile != null)
                tile.Close();
        }

        [EventSubscription("TearOffTileEvent", ThreadOption.UserInterface)]
        [CommandHandler("TearOff")]
        public void OnTearOffCommand(object sender, EventArgs e)
        {
            IWorkspaceTile tile = null;

            if (e is EventArgs<ITile>)
            {
                tile = (e as EventArgs<ITile>).Data as IWorkspaceTile;
            }
            else
                tile = GetSelectedTile();

            if (tile != null)
                tile.TearOff();
        }

        private IWorkspaceTile GetSelectedTile()
        {
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            if (workSpaceService != null)
                return workSpaceService.SelectedTile;

            return null;
        }
        #endregion

        #region Hotkey Responce
        /// <summary>
        /// The tear-off hotkey acts on the selected tile and obeys the same action-catalog rule as
        /// the context-menu entry.
        /// </summary>
        [EventSubscription("HotKeyRequestedEvent", ThreadOption.UserInterface)]
        public void OnHotKeyRequested(object sender, EventArgs<Shortcut> e)
        {
            Shortcut code = e.Data;
            try
            {
                if (code == ShortCutHelper.GetShortcut("TearOff"))
                {
                    IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                    IWorkspaceTile tile = workSpaceService.SelectedTile;
                    IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                    bool IsEnable = actionCatalogService.CanExecute("EnableTearOffMenuItems", WorkItem, null, null);
                    if (!IsEnable)
                        return;

                    if (tile != null)
                        tile.TearOff();
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        #region Designated Workspace
        /// <summary>
        /// Records the active tab name before switching, so onHideDesignatedWorkspace can return to
        /// it.
        /// </summary>
        [EventSubscription("ShowDesignatedWorkspace", ThreadOption.UserInterface)]
        public void onDesignaitedWorkspace(object sender, EventArgs e)
        {
            try
            {
                EventArgs<string> eArgs = e as EventArgs<string>;
                string workspaceName = eArgs.Data;
                IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                m_lastActiveWorkspace = workSpaceService.ActiveWorkSpace.TabName;

                workSpaceService.ShowDesignatedWorkspace(workspaceName, true);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        [EventSubscription("HideDesignatedWorkspace", ThreadOption.UserInterface)]
        public void onHideDesignatedWorkspace(object sender, EventArgs e)
        {
            try
            {
                IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                workSpaceService.SetActiveWorkspace(m_lastActiveWorkspace);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        #region Preview Images
        /// <summary>
        /// Captures the control's on-screen area and returns a 300 by 300 copy; the full-size
        /// capture is disposed when the using blocks end, after the copy is made. Returns null for
        /// a non-control workspace or on failure.
        /// </summary>
        private Image getPreviewImage(IReviewWorkSpace rWorkspace)
        {
            try
            {
                Control view = rWorkspace as Control;
                if (view != null)
                {
                    using (Image image = new Bitmap(view.Width, view.Height))
                    {
                        using (Graphics g = Graphics.FromImage(image))
                        {
                            Point selectedPoint = view.PointToScreen(view.Location);

                            g.CopyFromScreen(selectedPoint, new Point(0, 0), view.Size);

                            return ResizeImage(image, 300, 300);
                        }

                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Stretches the image to exactly the given size without keeping its aspect ratio; if
        /// drawing fails the blank bitmap is still returned.
        /// </summary>
        private Image ResizeImage(Image image, int width, int height)
        {
            Bitmap destImage = new Bitmap(width, height);
            try
            {
                using (Graphics graph = Graphics.FromImage(destImage))
                {
                    graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graph.DrawImage(image, 0, 0, destImage.Width, destImage.Height);
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }

            return destImage;
        }

        private IReviewWorkSpace GetActiveTabWorkspace()
        {
            IWorkSpaceService workSpaceServicer = WorkItem.Services.Get<IWorkSpaceService>();
            return workSpaceServicer.GetWorkSpaceByName(workSpaceServicer.ActiveWorkSpace.TabName);
        }

        /// <summary>
        /// Rebuilds all preview images when the preview is not initialized or the tab set changed;
        /// otherwise only the active tab's image is refreshed.
        /// </summary>
        [EventSubscription("WorkspaceViewChanging", ThreadOption.UserInterface)]
        public void OnWorkspaceViewChanging(object sender, EventArgs e)
        {
            try
            {
                IWorkspacePreviewService preview = WorkItem.Services.Get<IWorkspacePreviewService>();
                if (preview != null)
                {
                    if (!preview.IsInitialize || m_NeedPreviewUpdate)
                    {
                        m_NeedPreviewUpdate = false;
                        initTabsPreview();
                    }
                    else
                    {
                        UpdatePreviewImages();
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Refreshes only the active tab's image, and only when the active workspace is the master
        /// one and the preview is hidden, so an open preview is not changed under the user.
        /// </summary>
        public void UpdatePreviewImages()
        {
            try
            {
                if (!WorkItem.Services.Get<IWorkSpaceService>().ActiveWorkSpace.IsMasterWorkspace)
                    return;

                IWorkspacePreviewService service = WorkItem.Services.Get<IWorkspacePreviewService>();
                if (service != null && !service.IsVisible)
                {
                    IWorkSpaceService workSpaceServicew = WorkItem.Services.Get<IWorkSpaceService>();
                    Image image = getPreviewImage(GetActiveTabWorkspace());
                    service.SwitchImage(image, workSpaceServicew.ActiveWorkSpace.TabName);
                    image = null;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        [EventSubscription("WorkspaceViewChanged", ThreadOption.UserInterface)]
        public void OnWorkspaceViewChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_previewBtn != null)
                {
                    IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                    m_previewBtn.TabTitle = workSpaceService.ActiveWorkSpace.TabName;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Ignored with fewer than two tabs; for the tested key combination the preview is shown
        /// centered on the active view.
        /// </summary>
        [EventSubscription("KeyRequestedEvent", ThreadOption.UserInterface)]
        public void onShowTabPreview(object sender, EventArgs e)
        {
            try
            {
                if (m_workspaceTabs.Count < 2)
                    return;

                EventArgs<Keys> eventArgs = e as EventArgs<Keys>;
                if (eventArgs.Data == (Keys.LButton | Keys.Back | Keys.Control))
                {
                    Control view = GetActiveTabWorkspace() as Control;
                    if (view != null)
                        ShowTabPreview(view.PointToScreen(new Point(view.Width / 2, view.Height / 2)), true);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Builds one image per tab in m_workspaceTabs order: a live capture for the active tab
        /// once the shell has loaded, and the placeholder image for the rest. Each image's Tag
        /// carries the tab name and title, which onPreviewSelected reads back.
        /// </summary>
        private void initTabsPreview()
        {
            try
            {
                IWorkspacePreviewService preview = WorkItem.Services.Get<IWorkspacePreviewService>();
                IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                if (m_workspaceTabs.Count >= 1 && workSpaceService.ActiveWorkSpace != null)
                {
                    string selectedWorkspace = workSpaceService.ActiveWorkSpace.TabName;

                    Image[] images = new Image[m_workspaceTabs.Count];
                    int index = 0;
                    foreach (WorkspaceTab tab in m_workspaceTabs)
                    {
                        if (tab.Name == selectedWorkspace && ReviewHelper.Instance.ShellLoaded)
                        {
                            images[index] = getPreviewImage(GetActiveTabWorkspace());
                        }
                        else
                        {
                            images[index] = Properties.Resources.noPreview;
                        }

                        images[index].Tag = new BusinessEntities.ImageInfo(tab.Name, tab.Title);
                        index++;
                    }
                    preview.initializeTab(images);
                }
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Brings the images up to date, positions the preview, selects the active tab and shows
        /// it; only the master workspace can show it.
        /// </summary>
        public void ShowTabPreview(Point location, bool center)
        {
            try
            {
                IWorkSpaceService workSpaceServicer = WorkItem.Services.Get<IWorkSpaceService>();
                if (!workSpaceServicer.ActiveWorkSpace.IsMasterWorkspace)
                    return;

                IWorkspacePreviewService preview = WorkItem.Services.Get<IWorkspacePreviewService>();
                if (!preview.IsInitialize || m_NeedPreviewUpdate)
                {
                    m_NeedPreviewUpdate = false;
                    initTabsPreview();
                }
                else
                {
                    UpdatePreviewImages();
                }

                preview.SetLocation(location, center);
                preview.SetSelected(workSpaceServicer.ActiveWorkSpace.TabName);
                preview.ShowPreview();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Adds an unknown tab and marks the images dirty; the preview button is created once, when
        /// the second tab appears.
        /// </summary>
        public void AddToPreviewImage(string workspaceName)
        {
            try
            {
                WorkspaceTab tab = m_workspaceTabs.Find(tab2 => tab2.Name == workspaceName);
                if (tab == null)
                {
                    m_workspaceTabs.Add(new WorkspaceTab(workspaceName, workspaceName));
                    m_NeedPreviewUpdate = true;
                }

                if(m_previewBtn == null && m_workspaceTabs.Count > 1)
                    WorkItem.UIExtensionSites["LeftStatus"].Add(CreateNewMonitorPreview());
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Removing a tab rebuilds the images immediately rather than waiting for the next preview
        /// request.
        /// </summary>
        public void RemoveFromPreviewImage(string workspaceName)
        {
            WorkspaceTab tab = m_workspaceTabs.Find(tab2 => tab2.Name == workspaceName);
            if (tab != null)
            {
                m_workspaceTabs.Remove(tab);
                m_NeedPreviewUpdate = true;
                initTabsPreview();
            }
        }

        public void UpdateWorkspaceTabTitle(string workspaceName, string title)
        {
            WorkspaceTab tab = m_workspaceTabs.Find(tab2 => tab2.Name == workspaceName);
            if (tab != null)
            {
                tab.Title = title;
                initTabsPreview();
            }
        }

        /// <summary>
        /// Like the single-argument overload, but an existing tab gets the new title, and the
        /// images are refreshed at once through OnWorkspaceViewChanging.
        /// </summary>
        public void AddToPreviewImage(string workspaceName, string title)
        {
            try
            {
                WorkspaceTab tab = m_workspaceTabs.Find(tab2 => tab2.Name == workspaceName);
                if (tab == null)
                {
                    m_workspaceTabs.Add(new WorkspaceTab(workspaceName, title));
                    m_NeedPreviewUpdate = true;
                }
                else
                {
                    tab.Title = title;
                }

                if (m_previewBtn == null && m_workspaceTabs.Count > 1)
                    WorkItem.UIExtensionSites["LeftStatus"].Add(CreateNewMonitorPreview());
                OnWorkspaceViewChanging(null, null);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Switches to the workspace named in the clicked image's ImageInfo tag, only if it is not
        /// already active.
        /// </summary>
        [EventSubscription("PreviewSeletionChange", ThreadOption.UserInterface)]
        public void onPreviewSelected(object sender, EventArgs e)
        {
            try
            {
                EventArgs<object> eArgs = e as EventArgs<object>;
                object data = eArgs.Data;

                BusinessEntities.ImageInfo info = data as BusinessEntities.ImageInfo;
                if (info != null)
                {
                    IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                    if (workSpaceService.ActiveWorkSpace.TabName != info.WorkspaceName)
                        workSpaceService.SetActiveWorkspace(info.WorkspaceName);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        #endregion

        #region Select Tile
        [EventSubscription("SelectNextTile", ThreadOption.UserInterface)]
        public void SelectNextTileRequest(object sender, EventArgs eArgs)
        {
            SetSelectedTile(true);
        }

        [EventSubscription("SelectPreviousTile", ThreadOption.UserInterface)]
        public void SelectPreviousTileRequest(object sender, EventArgs eArgs)
        {
            SetSelectedTile(false);
        }
        #endregion

        #region UsbKeyboard Tiles ID
        /// <summary>
        /// Passes null to the service when the event carries no bool, otherwise the requested
        /// value.
        /// </summary>
        [EventSubscription("ShowTilesId", ThreadOption.UserInterface)]
        public void ShowTilesIdRequest(object sender, EventArgs eArgs)
        {
            bool? show = null;
            EventArgs<bool> evenetArg = eArgs as EventArgs<bool>;
            if (evenetArg != null)
                show = evenetArg.Data;

            ShowTilesId(show);
        }
        #endregion

        #region New Select/Show Methods
        /// <summary>
        /// Moves selection cyclically through the open tiles, starting from the first when none is
        /// selected. With 3 tiles, previous from index 0 gives (3 − 1) % 3 = 2 and next from index
        /// 2 gives (3 + 3) % 3 = 0. The chosen tile is selected only if it is a player with
        /// content.
        /// </summary>
        private void SetSelectedTile(bool isNextTileRequested)
        {
            IWorkSpaceService service = WorkItem.Services.Get<IWorkSpaceService>();
            IList<IWorkspaceTile> tiles = service.GetOpenedTileItems<IWorkspaceTile>();

            if (service != null && tiles != null && tiles.Count > 0)
            {
                int tileIndex = tiles.IndexOf(service.SelectedTile);
                IWorkspaceTile nextTile = null;

                if (tileIndex < 0)
                    nextTile = tiles[0];
                else
                {
                    if (isNextTileRequested)
                        tileIndex++;
                    else
                        tileIndex--;

                    nextTile = tiles[(tiles.Count + tileIndex) % tiles.Count];
                }

                IPlayer player = nextTile as IPlayer;

                if (player != null && player.PlayingItem != null && player.PlayingItem.ContentItem != null)
                    nextTile.Select();
            }
        }

        /// <summary>
        /// Hands the nullable show request straight to the workspace service.
        /// </summary>
        private void ShowTilesId(bool? show)
        {
            IWorkSpaceService service = WorkItem.Services.Get<IWorkSpaceService>();
            service.ShowTilesId(show);
        }
        #endregion
    }
}
