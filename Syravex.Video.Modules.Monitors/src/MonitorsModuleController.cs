/*
 * Controls the monitors part of a Composite UI client. Run registers the monitor and stream
 * services, image resources, a search view and a keyboard command, and the rest of the class
 * reacts to event-broker topics and commands. Expanding a site asks for its monitor count. A
 * positive count adds a group node under the site, and selecting that group loads the full list
 * into the tree node and its paired list view. Drops, context menus, the keyboard and the monitor
 * chooser dialog end in IntelliStreamManagerService calls that switch a camera, play content or
 * start a tour on a monitor. Two synchronized maps tie each pending request context to the tree it
 * must update, and work that arrives off the UI thread is posted back through
 * UISyncContextControl.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Monitors.BusinessEntities;
using Syravex.Video.Modules.Monitors.Interfaces;
using Syravex.Video.Modules.Monitors.Services;
using Syravex.Video.Modules.Monitors.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;


namespace Syravex.Video.Modules.Monitors
{
    public partial class MonitorsModuleController : WorkItemController
    {
        #region members
        /// <summary>
        /// Created in the root WorkItem by AddServices and registered there under two contracts, so
        /// other modules reach the same instance. It carries the monitor requests made through
        /// MonitorService and holds the per-site monitor cache that ClearCache empties and
        /// GetCachedMonitors reads.
        /// </summary>
        private MonitorManagerService m_MonitorManagerService;
        /// <summary>
        /// Builds group and monitor nodes and maps a site id to its group node key. It is set
        /// through the TreeBuilderService property in AddServices. Some handlers read this field
        /// directly and others read the property, and both return the same object.
        /// </summary>
        private IMonitorTreeBuilderService m_MonitorBuilderService;
        /// <summary>
        /// Set through the IntelliStreamManagerService property in AddServices. Every switch, tour
        /// start and monitor clear in this class goes through it.
        /// </summary>
        private IIntelliStreamManagerService m_IntelliStreamManagerService;
        /// <summary>
        /// The four view services are fetched once in AddServices and may be null when the shell
        /// has not registered them. GetListViewServiceByTree and GetTreeViewServiceByList pair the
        /// live tree with the live list and the recorded tree with the recorded list.
        /// </summary>
        private ILiveTreeViewService m_LiveTreeService;
        private IRecordedTreeViewService m_RecordedTreeService;
        private ILiveListViewService m_LiveListService;
        private IRecordedListViewService m_RecordedListService;
        /// <summary>
        /// Indices returned by the live tree for the four monitor images.
        /// AddMonitorsGroupErrorNode, AddMonitorGroupNode and UpdateMonitorsList format group nodes
        /// in either tree with them.
        /// </summary>
        private MonitorImagesIndex m_TreeImagesIdx;
        /// <summary>
        /// Indices from the live list. They are used when monitor nodes and a site's group entry
        /// are built for a list view, whether live or recorded.
        /// </summary>
        private MonitorImagesIndex m_ListImagesIdx;
        /// <summary>
        /// Holds only the monitor and upgrade indices. The group fields keep whatever
        /// MonitorImagesIndex.Empty gives them.
        /// </summary>
        private MonitorImagesIndex m_SearchListImagesIdx;
        /// <summary>
        /// Maps each running monitor-list request to the tree it should update. The completion
        /// handler removes the entry.
        /// </summary>
        private SynchronizedDictionary<IMultiSiteOperationContext, ITreeViewService> MonitorsTreeViewContext = new SynchronizedDictionary<IMultiSiteOperationContext, ITreeViewService>();
        /// <summary>
        /// Same as above for monitor-count requests, which decide whether a site gets a group node
        /// at all.
        /// </summary>
        private SynchronizedDictionary<IMultiSiteOperationContext, ITreeViewService> MonitorsGroupTreeViewContext = new SynchronizedDictionary<IMultiSiteOperationContext, ITreeViewService>();
        /// <summary>
        /// Created in AddViews only when a live search view service exists, and added to that
        /// service under the name Monitors.
        /// </summary>
        private MonitorSearchView m_MonitorSearchView;
        /// <summary>
        /// The search in progress. OnMonitorSearchCommand detaches and replaces it, and
        /// OnMonitorSearchCancelledCommand cancels it.
        /// </summary>
        private IMultiSiteOperationContext m_MonitorSearchOperationContext;
        #endregion members

        #region Public Methods
        /// <summary>
        /// Run/Initializes the Monitor Module and all of its services.
        /// </summary>
        public override void Run()
        {
            // Services must be added first because AddViews and the handlers read the service
            // properties that AddServices fills.
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            // Keyboard registration comes last, after services and views exist. The command is
            // built from this WorkItem.
            RegisterKeyboardCommands();
        }

        void RegisterKeyboardCommands()
        {
            // Services.Get gives null when no keyboard manager is registered. In that case the
            // command object is built but not registered, and monitors cannot be reached from the
            // keyboard.
            IKeyboardManagerService manager = WorkItem.Services.Get<IKeyboardManagerService>();
            MonitorKeyboardCommand addCamera = new MonitorKeyboardCommand(WorkItem);
            if (manager != null)
            {
                manager.RegisterKeyboardCommand(addCamera);
            }
        }
        #endregion Public Methods

        #region Event Handlers
        /// <summary>
        /// Raised by the Refresh item that OnLiveTreeContextMenuOpening adds for group nodes. The
        /// group key is rebuilt from the clicked node's site, so the same site's group is found in
        /// both the live and the recorded tree. Each tree that has the group is reloaded on its
        /// own.
        /// </summary>
        [EventSubscription("RefreshMonitors", ThreadOption.UserInterface)]
        public void OnRefreshMonitorsCommand(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                // Only group nodes start a reload. Any other node type falls through and nothing
                // happens.
                MonitorGroupTreeNode treeNode = args.Data as MonitorGroupTreeNode;

                if (treeNode != null)
                {
                    // Example: a click on the recorded tree's group for site S still reloads the
                    // live tree's group for S, because the lookup goes by key and not by the
                    // clicked node.
                    string id = m_MonitorBuilderService.GetMonitorGroupID(treeNode.SiteID);

                    if (LiveTreeService != null)
                    {
                        MonitorGroupTreeNode liveTreeNode = LiveTreeService.GetNodeByKey(id) as MonitorGroupTreeNode;

                        if (liveTreeNode != null)
                        {
                            m_MonitorManagerService.ClearCache(liveTreeNode.SiteID);
                            // Setting NotLoaded, after clearing the cache, makes the selection
                            // call below start a fresh load.
                            liveTreeNode.LoadingStatus = NodeLoadingStatus.NotLoaded;
                            // The node is re-selected through the normal selection handler so the
                            // list view follows the reload.
                            OnTreeNodeSelected(LiveTreeService, new EventArgs<NGTreeNode>(liveTreeNode));
                        }
                    }
                    // The recorded tree goes through the same clear, reset and reselect steps. A
                    // tree without this site's group is skipped.
                    if (RecordedTreeService != null)
                    {
                        MonitorGroupTreeNode recordedTreeNode = RecordedTreeService.GetNodeByKey(id) as MonitorGroupTreeNode;

                        if (recordedTreeNode != null)
                        {
                            m_MonitorManagerService.ClearCache(recordedTreeNode.SiteID);
                            recordedTreeNode.LoadingStatus = NodeLoadingStatus.NotLoaded;
                            OnTreeNodeSelected(RecordedTreeService, new EventArgs<NGTreeNode>(recordedTreeNode));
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
        /// Dropping the cached monitors makes the next player or list context menu for the site
        /// start a new load instead of showing old entries. A null or empty site id does nothing.
        /// </summary>
        [EventSubscription("OnInitSiteRefresh", ThreadOption.UserInterface)]
        public void OnInitSiteRefreshed(object sender, EventArgs<string> args)
        {
            try
            {
                string siteId = args.Data;
                if (!string.IsNullOrEmpty(siteId))
                {
                    m_MonitorManagerService.ClearCache(siteId);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Clears the removed site's cache. Tree loads still running for the site are dropped when
        /// they complete, because IsSiteConnected no longer finds it.
        /// </summary>
        [EventSubscription("SiteRemoved", ThreadOption.UserInterface)]
        public void OnSiteRemoved(object sender, EventArgs<string> args)
        {
            try
            {
                string siteID = args.Data;
                if (!string.IsNullOrEmpty(siteID))
                {
                    m_MonitorManagerService.ClearCache(siteID);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Adds a Refresh item to the tree's context menu when a monitor group node is
        /// right-clicked; other nodes get nothing from this handler. The item's EventName ties it
        /// to the RefreshMonitors topic that OnRefreshMonitorsCommand subscribes to.
        /// </summary>
        [EventSubscription("LiveTreeContextMenuOpening", ThreadOption.UserInterface)]
        public void OnLiveTreeContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                MonitorGroupTreeNode monitorGroup = args.Data as MonitorGroupTreeNode;
                ExtendedToolStripMenuItem item;
                // The sender must be the tree view service. When it is not, the Add below throws
                // and the exception is only logged.
                ITreeViewService treeViewService = sender as ITreeViewService;
                if (monitorGroup != null)
                {
                    item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    item.CheckOnClick = true;
                    item.EventName = "RefreshMonitors";
                    item.Image = SkinManager.Instance.GetImage("Refresh.png");
                    treeViewService.ContextMenu.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Called from both completion handlers when a request for the site fails. It marks the
        /// site's group node as failed in the given tree and creates that node when the tree has
        /// none yet.
        /// </summary>
        private void AddMonitorsGroupErrorNode(string siteID, ITreeViewService treeViewService)
        {
            try
            {
                string id = TreeBuilderService.GetMonitorGroupID(siteID);
                MonitorGroupTreeNode monitorGroupNode = treeViewService.GetNodeByKey(id) as MonitorGroupTreeNode;
                // When the tree has no site node for this id, reading its status throws. The
                // exception is logged and no error node is added.
                SiteTreeNode siteNode = GetSiteNode(siteID, treeViewService);

                // While the site is connecting no error node is shown; the connecting state is
                // expected to end in a later load.
                if (siteNode.ConnectionStatus == SiteConnectionStatus.Connecting)
                {
                    // if site connecting - don't show error node
                    return;
                }

                // Error is set before FormatMonitorGroupNodeAppearance so the node is formatted in
                // its new state. UpdateNodeImage then refreshes an existing node's image in the
                // view.
                if (monitorGroupNode != null)
                {
                    monitorGroupNode.LoadingStatus = NodeLoadingStatus.Error;
                    TreeBuilderService.FormatMonitorGroupNodeAppearance(monitorGroupNode, m_TreeImagesIdx);
                    treeViewService.UpdateNodeImage(monitorGroupNode);
                }
                else
                {
                    // When no group node exists yet, one is created in the error state and added
                    // under the site node.
                    monitorGroupNode = TreeBuilderService.GetMonitorGroupNode(siteID, m_TreeImagesIdx) as MonitorGroupTreeNode;
                    if (monitorGroupNode != null)
                    {
                        monitorGroupNode.LoadingStatus = NodeLoadingStatus.Error;
                        TreeBuilderService.FormatMonitorGroupNodeAppearance(monitorGroupNode, m_TreeImagesIdx);
                        treeViewService.Add(siteNode, monitorGroupNode);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Used when a site's full monitor list comes back empty. Nothing happens when the tree has
        /// no group node for the site.
        /// </summary>
        private void RemoveMonitorsGroupNode(string siteID, ITreeViewService treeViewService)
        {
            string id = TreeBuilderService.GetMonitorGroupID(siteID);
            MonitorGroupTreeNode monitorGroupNode = treeViewService.GetNodeByKey(id) as MonitorGroupTreeNode;

            if (monitorGroupNode != null)
            {
                treeViewService.Remove(monitorGroupNode);
            }
        }

        /// <summary>
        /// First step after a site is expanded. Only the monitor count is requested, using a fresh
        /// filter from MonitorService, and GetMonitorsCountOperationCompleted decides whether a
        /// group node appears.
        /// </summary>
        private void LoadMonitorsToTree(string siteID, ITreeViewService treeViewService)
        {
            IMultiSiteOperationContext operationContext = ReviewMultiSiteHelper.CreateOperationContext(siteID);
            // The completion handler and the map entry are both set before the request starts, so
            // a completion raised during GetMonitorsCount still finds them.
            operationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(GetMonitorsCountOperationCompleted);
            IReviewMonitorFilter filter = MonitorService.NewMonitorFilter();

            // A context is registered once; the completion looks the tree up by context.
            if (MonitorsGroupTreeViewContext.ContainsKey(operationContext) == false)
            {
                MonitorsGroupTreeViewContext.Add(operationContext, treeViewService);
            }

            MonitorService.GetMonitorsCount(operationContext, filter);
        }

        /// <summary>
        /// The monitor manager and the stream manager are created in the root WorkItem and
        /// registered a second time under their contract interfaces, so code asking for either
        /// interface gets the same instance. The tree builder lives in this module's WorkItem. The
        /// view services are only fetched, and any of them may be null.
        /// </summary>
        private void AddServices()
        {
            m_MonitorManagerService = WorkItem.RootWorkItem.Services.AddNew<MonitorManagerService, IMonitorManagerService>();
            WorkItem.RootWorkItem.Services.Add<IMonitorServiceContract>(m_MonitorManagerService);
            TreeBuilderService = WorkItem.Services.AddNew<MonitorTreeBuilderService, IMonitorTreeBuilderService>();
            LiveTreeService = WorkItem.Services.Get<ILiveTreeViewService>();
            RecordedTreeService = WorkItem.Services.Get<IRecordedTreeViewService>();
            LiveListService = WorkItem.Services.Get<ILiveListViewService>();
            RecordedListService = WorkItem.Services.Get<IRecordedListViewService>();
            LiveSearchViewService = WorkItem.Services.Get<ILiveSearchViewService>();
            IntelliStreamManagerService = WorkItem.RootWorkItem.Services.AddNew<IntelliStreamManagerService, IIntelliStreamManagerService>();
            WorkItem.RootWorkItem.Services.Add<IIntelliStreamServiceContract>(IntelliStreamManagerService);
        }

        private void ExtendMenu()
        {
            ExtendLiveFilterMenu();
        }

        private void ExtendLiveFilterMenu()
        {
           
        }

        private void ExtendToolStrip()
        {
        }

        /// <summary>
        /// Registers the monitor images with each view service that exists and keeps the returned
        /// indices for node formatting, then hosts the search view.
        /// </summary>
        private void AddViews()
        {
            if (LiveTreeService != null)
            {
                // Only the live tree and list keep their image indices. The recorded services
                // receive the same four images in the same order, and the stored indices are also
                // used for recorded nodes, so the order must stay the same in both.
                m_TreeImagesIdx = MonitorImagesIndex.Empty;
                m_TreeImagesIdx.MonitorGroupIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_TreeImagesIdx.MonitorGroupErrorIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_TreeImagesIdx.MonitorIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("monitor.png"), "monitor.png");
                m_TreeImagesIdx.MonitorUpgradeIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("monitor_upgrade.png"), "monitor_upgrade.png");
            }
            if (RecordedTreeService != null)
            {
                RecordedTreeService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                RecordedTreeService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                RecordedTreeService.AddResource(SkinManager.Instance.GetImage("monitor.png"), "monitor.png");
                RecordedTreeService.AddResource(SkinManager.Instance.GetImage("monitor_upgrade.png"), "monitor_upgrade.png");
            }

            if (LiveListService != null)
            {
                m_ListImagesIdx = MonitorImagesIndex.Empty;
                m_ListImagesIdx.MonitorGroupIndex = LiveListService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_ListImagesIdx.MonitorGroupErrorIndex = LiveListService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_ListImagesIdx.MonitorIndex = LiveListService.AddResource(SkinManager.Instance.GetImage("monitor.png"), "monitor.png");
                m_ListImagesIdx.MonitorUpgradeIndex = LiveListService.AddResource(SkinManager.Instance.GetImage("monitor_upgrade.png"), "monitor_upgrade.png");
            }
            if (RecordedListService != null)
            {
                RecordedListService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                RecordedListService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                RecordedListService.AddResource(SkinManager.Instance.GetImage("monitor.png"), "monitor.png");
                RecordedListService.AddResource(SkinManager.Instance.GetImage("monitor_upgrade.png"), "monitor_upgrade.png");
            }

            if (LiveSearchViewService != null)
            {
                // The search view is created as a smart part named MonitorSearchView and added to
                // the search view service under the name Monitors. Without that service there is
                // no monitor search view.
                m_MonitorSearchView = WorkItem.SmartParts.AddNew<MonitorSearchView>("MonitorSearchView");
                LiveSearchViewService.Add("Monitors", m_MonitorSearchView);
            }
            // LiveSearchListService is looked up on each access. When it is absent here,
            // m_SearchListImagesIdx keeps its initial value, and UpdateSearchResultsList still
            // passes that value to the tree builder.
            if (LiveSearchListService != null)
            {
                // Search results use only monitor images, not group folders.
                m_SearchListImagesIdx = MonitorImagesIndex.Empty;
                m_SearchListImagesIdx.MonitorIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("monitor.png"), "monitor.png");
                m_SearchListImagesIdx.MonitorUpgradeIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("monitor_upgrade.png"), "monitor_upgrade.png");
            }
        }

        /// <summary>
        /// Site nodes are keyed by the raw site id, while group nodes use the key from
        /// GetMonitorGroupID. Returns null when the key is absent or the node is not a
        /// SiteTreeNode.
        /// </summary>
        private SiteTreeNode GetSiteNode(string siteID, ITreeViewService treeViewService)
        {
            return treeViewService.GetNodeByKey(siteID) as SiteTreeNode;
        }

        /// <summary>
        /// Shows the localized loading placeholder in the list. A later Clear, such as the one in
        /// AddMonitorsToList, replaces it.
        /// </summary>
        private void StartLoadingList(ITreeViewService treeViewService)
        {
            treeViewService.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
        }

        /// <summary>
        /// Runs when a player tile opens. It gives the tile a Send to Monitor item and stores it in
        /// the root WorkItem, so RemovePlayerContextMenuItems can find and dispose it when the tile
        /// closes. It also wires the item's drop-down so the monitor list is built when the
        /// drop-down opens.
        /// </summary>
        private void AddPlayerContextMenuItems(IPlayerTile player)
        {
            MonitorToolStripMenuItem<string> item;
            string siteID = null;

            // The site id is captured only for live, tour and recorded playback; in other modes
            // the item holds a null site.
            if ((player.PlayMode == ContentType.Live) || (player.PlayMode == ContentType.Tour) || player.PlayMode == ContentType.RecordedMedia)
            {
                siteID = player.PlayingItem.ContentItem.SiteID;
            }

            // One "Send to Monitor" item is stored per tile in the root LightItems, keyed by tile
            // id. Reopening a tile reuses the stored item instead of making a second one.
            if (WorkItem.RootWorkItem.LightItems.ContainsKey("Send to Monitor" + player.TileID) == false)
            {
                // The site id is stored as the item's payload, and PlayerConextMenuDropDownOpening
                // reads it back to pick the site's cached monitors. A reused item keeps the site
                // id it was created with. Example: tile 7 uses the key Send to Monitor7 in
                // LightItems and the extension site ContextMenuTile7.
                item = new MonitorToolStripMenuItem<string>(ReviewLocalizationManager.Instance.LocalizeString("Send to Monitor"), siteID);
                WorkItem.RootWorkItem.LightItems.Add("Send to Monitor" + player.TileID, item);
            }
            else
            {
                item = WorkItem.RootWorkItem.LightItems["Send to Monitor" + player.TileID] as MonitorToolStripMenuItem<string>;
            }

            // The Contains check keeps the item from appearing twice in the tile's menu when the
            // tile is opened again.
            if (item != null && WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + player.TileID].Contains(item) == false)
            {
                WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + player.TileID].Add(item);
            }

            // The item is enabled only for live and tour tiles. Recorded tiles show it disabled.
            if (player.PlayMode == ContentType.Live || player.PlayMode == ContentType.Tour)
            {
                if (item != null)
                {
                    item.Enabled = true;
                    // A WinForms menu item only shows a submenu arrow and raises DropDownOpening
                    // when it already has drop-down items. This placeholder makes that happen, and
                    // PlayerConextMenuDropDownOpening replaces it with the real monitor list each
                    // time the menu opens.
                    item.DropDown.Items.Add("Dummy");
                    item.DropDownOpening += PlayerConextMenuDropDownOpening;
                }
            }
            else
            {
                if (item != null)
                {
                    // Recorded tiles and tiles in other modes get the item disabled. No
                    // placeholder or drop-down handler is attached here.
                    item.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Runs on tile close. The item is looked up under the same key that
        /// AddPlayerContextMenuItems used. A missing key is logged as a warning and nothing else is
        /// done.
        /// </summary>
        private void RemovePlayerContextMenuItems(IPlayerTile player)
        {
            ExtendedToolStripMenuItem item;
            if (WorkItem.RootWorkItem.LightItems.ContainsKey("Send to Monitor" + player.TileID))
            {
                // The stored item is read as an ExtendedToolStripMenuItem. If it is not one, item
                // stays null and the LightItems entry is left in place.
                item = WorkItem.RootWorkItem.LightItems["Send to Monitor" + player.TileID] as ExtendedToolStripMenuItem;
            }
            else
            {
                item = null;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Monitors - RemovePlayerContextMenuItems couldnt find {0}", "Send to Monitor" + player.TileID);
            }
            if (item != null)
            {
                // The handler is detached before disposal so the disposed item no longer points
                // back to this controller.
                item.DropDownOpening -= PlayerConextMenuDropDownOpening;
                WorkItem.RootWorkItem.LightItems.Remove("Send to Monitor" + player.TileID);
                item.Dispose();
            }
        }

        /// <summary>
        /// Runs each time a tile's Send to Monitor drop-down opens. The monitors come from the
        /// cache for the site stored on the item, but the target player is whichever tile is
        /// selected in the workspace at that moment.
        /// </summary>
        private void PlayerConextMenuDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                MonitorToolStripMenuItem<string> monitorMenuItem = sender as MonitorToolStripMenuItem<string>;
                if (monitorMenuItem != null)
                {
                    // FillMonitorContextMenu subscribes this handler every time it fills the menu.
                    // Removing it before refilling keeps exactly one subscription, so a click
                    // switches the monitor only once.
                    monitorMenuItem.DropDown.ItemClicked -= TreeDropDownContextMenuItemClicked;
                    // The drop-down is rebuilt on every open, so the monitor list follows the
                    // cache as it is at that moment.
                    monitorMenuItem.DropDown.Items.Clear();
                    string siteID = monitorMenuItem.Item;
                    // A null result means the site's monitors are not cached yet. A load is
                    // started, and the user is asked to open the menu again.
                    IList<IReviewMonitor> list = m_MonitorManagerService.GetCachedMonitors(siteID);

                    if (list != null)
                    {
                        // Live tiles pass their playing item, so a click goes through the
                        // IReviewContent branch of HandelTreeDropDownContextMenuItemClicked and
                        // the monitor plays what the tile plays. Tour tiles pass the tour. Any
                        // other mode, or no selected player, leaves the drop-down empty.
                        IPlayer player = GetSelectedPlayerFromTile();
                        if (player != null)
                        {
                            if (player.PlayMode == ContentType.Live)
                            {
                                IReviewCamera cam = player.PlayingItem.ContentItem as IReviewCamera;
                                FillMonitorContextMenu(player.PlayingItem, list, monitorMenuItem);
                            }
                            else if (player.PlayMode == ContentType.Tour)
                            {
                                IReviewTour tour = player.PlayingItem.ContentItem as IReviewTour;
                                FillMonitorContextMenu(tour, list, monitorMenuItem);
                            }
                        }
                    }
                    else
                    {
                        monitorMenuItem.DropDown.Items.Clear();
                        monitorMenuItem.DropDown.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading monitors, please try again in a moment ..."));
                        // The loading line stays until the menu is opened again after the cache
                        // has been filled.
                        LoadMonitorsToPlayerContextMenu(siteID);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                // The exception message is passed through localization and shown to the user,
                // besides being logged.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The loaded monitors only fill the cache. This menu is not refreshed by the completion,
        /// and the next opening reads the cache.
        /// </summary>
        private void LoadMonitorsToPlayerContextMenu(string siteID)
        {
            if (siteID == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Inside LoadMonitors. SiteID is null");
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            IMultiSiteOperationContext operationContext = ReviewMultiSiteHelper.CreateOperationContext(siteID);
            operationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(LoadMonitorsToPlayerContextMenuOperationCompleted);
            MonitorService.GetAllMonitors(operationContext);
        }

        /// <summary>
        /// Completion for LoadMonitorsToPlayerContextMenu. Only the first result is read, because
        /// the context was created for a single site, and the context is disposed once that result
        /// has been taken.
        /// </summary>
        private void LoadMonitorsToPlayerContextMenuOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteOperationContext operationContext = sender as IMultiSiteOperationContext;
                if (operationContext != null && operationContext.ResultsCount > 0)
                {
                    IMultiSiteExecutionResult result = operationContext.GetResult(0);
                    operationContext.OnOperationCompleted -= LoadMonitorsToCotextMenuOperationCompleted;
                    operationContext.Dispose();

                    // Nothing is done on success. A failed load is logged and reported in a
                    // message box.
                    if ((result != null) && (result.Exception != null))
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns null when no workspace service is registered, no tile is selected, or the
        /// selected tile is not a player.
        /// </summary>
        private IPlayer GetSelectedPlayerFromTile()
        {
            IWorkSpaceService service = WorkItem.Services.Get<IWorkSpaceService>();
            if (service != null && service.SelectedTile != null)
            {
                return service.SelectedTile as IPlayer;
            }
            return null;
        }

        /// <summary>
        /// Runs on the UI thread for each opened tile. Tiles that are not player tiles are ignored.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnPlayerOpened(object sender, EventArgs<ITile> e)
        {
            try
            {
                IPlayerTile playerTile = e.Data as IPlayerTile;
                if (playerTile != null)
                {
                    AddPlayerContextMenuItems(playerTile);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Unlike TileOpened, this subscription uses ThreadOption.Background, so the menu item
        /// removal runs on a background thread rather than the UI thread.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.Background)]
        public void OnPlayerClosed(object sender, EventArgs<ITile> e)
        {
            try
            {
                IPlayerTile playerTile = e.Data as IPlayerTile;
                if (playerTile != null)
                {
                    RemovePlayerContextMenuItems(playerTile);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Maps a tree to the list that shows its selected group, and gives null for any other
        /// service. Example: the recorded tree maps to RecordedListService, so selecting a group
        /// there fills the recorded list.
        /// </summary>
        private ITreeViewService GetListViewServiceByTree(ITreeViewService tree)
        {
            if (tree is ILiveTreeViewService)
            {
                return LiveListService;
            }
            if (tree is IRecordedTreeViewService)
            {
                return RecordedListService;
            }
            return null;
        }

        /// <summary>
        /// The reverse of GetListViewServiceByTree. It is used when an action starts in a list but
        /// the state lives on the tree node.
        /// </summary>
        private ITreeViewService GetTreeViewServiceByList(ITreeViewService list)
        {
            if (list is ILiveListViewService)
            {
                return LiveTreeService;
            }
            if (list is IRecordedListViewService)
            {
                return RecordedTreeService;
            }
            return null;
        }

        /// <summary>
        /// Double-clicking a monitor group entry in a list acts like selecting the group in the
        /// paired tree. The status is read from the list entry, which copied the tree group's
        /// status and monitors when the site was selected. groupNode is the tree's own node for the
        /// same key.
        /// </summary>
        [EventSubscription("LiveContentListGroupItemDoubleClicked", ThreadOption.UserInterface)]
        public void OnDisplayLiveListViewGroupItem(object sender, EventArgs<ReviewGroupTreeNode> args)
        {
            try
            {
                MonitorGroupTreeNode groupTreeNode = args.Data as MonitorGroupTreeNode;
                if (groupTreeNode != null)
                {
                    ITreeViewService listViewer = sender as ITreeViewService;
                    ITreeViewService tree = GetTreeViewServiceByList(listViewer);
                    string id = TreeBuilderService.GetMonitorGroupID(groupTreeNode.SiteID);
                    NGTreeNode groupNode = tree.GetNodeByKey(id);
                    
                    // Double-clicking a group in the list mirrors tree selection. NotLoaded here
                    // starts a load but leaves the status unchanged, unlike the tree selection
                    // handler.
                    switch (groupTreeNode.LoadingStatus)
                    {
                        case NodeLoadingStatus.Loaded:
                            listViewer.Clear();
                            // The monitors shown come from the list entry. That entry holds
                            // monitors only if the tree group was Loaded at the time the site was
                            // selected.
                            AddMonitorsToList(groupTreeNode, groupTreeNode.Monitors, listViewer);
                            tree.Select(groupNode);
                            break;
                        case NodeLoadingStatus.Loading:
                            StartLoadingList(listViewer);
                            break;
                        case NodeLoadingStatus.Error:
                            listViewer.Clear();
                            tree.Select(groupNode);
                            break;
                        case NodeLoadingStatus.NotLoaded:
                            StartLoadingList(listViewer);
                            // LoadMonitors registers the tree, not the list, so the completion
                            // updates the tree group and then fills the list paired with that
                            // tree.
                            LoadMonitors(groupTreeNode.SiteID, tree);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Handles a drop onto a monitor node in the live list. The sender is that node, and its
        /// Data is the target monitor. Drops here call IntelliStreamManagerService directly, so SDK
        /// errors land in this method's own catch blocks rather than in the private
        /// SwitchCameraOnMonitor wrapper.
        /// </summary>
        [EventSubscription("LiveListDragDrop", ThreadOption.UserInterface)]
        public void OnObjectDroppedToLiveList(object sender, EventArgs<DragEventArgs> args)
        {
            try
            {
                // Drops can arrive off the UI thread. In that case the handler queues itself onto
                // the UI thread and returns, so the rest of the method always runs on the UI
                // thread.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, EventArgs<DragEventArgs>> invoker = new GenericEventHandler<object, EventArgs<DragEventArgs>>(OnObjectDroppedToLiveList);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invoker, new object[] { sender, args });
                    return;
                }

                MonitorTreeNode monitor = sender as MonitorTreeNode;
                DragEventArgs e = args.Data;

                if (monitor != null && e != null)
                {
                    // Four payload shapes are tried in a fixed order: a tile playing a camera, a
                    // tile playing a tour, a dragged camera, then a dragged tour. The first match
                    // does the work and returns.
                    IWorkspaceTile workspaceTile = GetType<IWorkspaceTile>(e);
                    if (workspaceTile != null && monitor != null)
                    {
                        IPlayer player = workspaceTile.Content as IPlayer;
                        if (player != null)
                        {

                            // An item that is not a camera falls through to the tour check below,
                            // which uses the same tile.
                            IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                            if (camera != null)
                            {
                                // An offline camera is refused before any switch is attempted, and
                                // the operator is told why.
                                if (camera.ConnectionState == ConnectionState.Disconnected)
                                {
                                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                // The tile's playing item goes along as the content, so the
                                // monitor shows what the tile is playing rather than just the
                                // camera.
                                IntelliStreamManagerService.SwitchCameraOnMonitor(camera, monitor.Data, player.PlayingItem);
                                return;
                            }

                        }

                    }
                }

                // Second shape: a tile playing a tour. The tile is read again from the drag data.
                // Tours have no offline check.
                if (monitor != null && e != null)
                {
                    IWorkspaceTile workspaceTile = GetType<IWorkspaceTile>(e);

                    if (workspaceTile != null && monitor != null)
                    {

                        IPlayer player = workspaceTile.Content as IPlayer;

                        if (player != null)
                        {
                            IReviewTour tour = player.PlayingItem.ContentItem as IReviewTour;
                            if (tour != null)
                            {
                                IntelliStreamManagerService.StartTourOnMonitor(tour, monitor.Data);
                                return;
                            }
                        }
                    }
                }

                if (monitor != null && e != null)
                {
                    // Only the first element of a dragged list is used. The drag-over check
                    // accepts only lists of exactly one camera or tour.
                    IList<IDisplayable> idata = GetType<IList<IDisplayable>>(e);
                    if (idata != null)
                    {
                        IReviewCamera camera = idata[0] as IReviewCamera;
                        if (camera != null)
                        {
                            if (camera.ConnectionState == ConnectionState.Disconnected)
                            {
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                return;
                            }
                            // No content is given, so the monitor gets the camera by itself rather
                            // than a tile's playing item.
                            IntelliStreamManagerService.SwitchCameraOnMonitor(camera, monitor.Data);
                            return;
                        }
                    }
                }

                // Last shape: a dragged tour. A payload that matches none of the four shapes ends
                // the drop with no switch and no message.
                if (monitor != null && e != null)
                {
                    IList<IDisplayable> idata = GetType<IList<IDisplayable>>(e);
                    if (idata != null)
                    {
                        IReviewTour tour = idata[0] as IReviewTour;
                        if (tour != null)
                        {
                            IntelliStreamManagerService.StartTourOnMonitor(tour, monitor.Data);
                            return;
                        }
                    }
                }
            }
            catch (ClientSDKException mclex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, mclex.ToString());
                // The SDK error code is checked first, then the message prefix, and anything else
                // gets a generic message. Changing SDK message text breaks the cross-site case.
                if (mclex.HResult == ClientSDKErrors.IntelliStreamCameraNotConfigured)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use a camera that is not configured for the Virtual Matrix"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else if (mclex.Message.StartsWith("Attempting to use an object from one site within the context of another site"))
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use an object from one site within the context of another site"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any failure that is not a ClientSDKException, including one raised while reading
                // the drag data, ends with this generic message.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while displaying video in monitor."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Raised while a drag passes over a node in the live tree, and the sender is that node.
        /// Over a monitor group, an accepted payload gets the Copy effect and the group is selected
        /// through the live tree service read from the root WorkItem. Over other nodes the effect
        /// is left as it was.
        /// </summary>
        [EventSubscription("LiveTreeDragOver", ThreadOption.UserInterface)]
        public void OnObjectDraggedToLiveTree(object sender, EventArgs<DragEventArgs> args)
        {
            try
            {
                MonitorGroupTreeNode monitorGroupTreeNode = sender as MonitorGroupTreeNode;
                DragEventArgs e = args.Data;
                // Both payload kinds are read up front, and either one is enough for the group to
                // accept the drag.
                IPlayerTile sourceTile = GetType<IPlayerTile>(e);
                IList<IDisplayable> treeNodeData = GetType<IList<IDisplayable>>(e);

                if (monitorGroupTreeNode != null)
                {
                    if (IsDraggableObject(sourceTile) || IsDraggableObjectFromTree(treeNodeData))
                    {
                        if (monitorGroupTreeNode != null)
                        {
                            e.Effect = DragDropEffects.Copy;
                            LiveTreeViewManagerService.Select(monitorGroupTreeNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private bool IsDraggableObject(IPlayerTile sourceTile)
        {
            // Only tiles playing live video or a tour can be dropped. Recorded playback is
            // excluded.
            return sourceTile != null && (sourceTile.PlayMode == ContentType.Live || sourceTile.PlayMode == ContentType.Tour);
        }

        private bool IsDraggableObjectFromTree(IList<IDisplayable> treeObject)
        {
            // Exactly one item is accepted; empty lists and multi-selections are rejected.
            return (treeObject != null) && treeObject.Count == 1 && (treeObject[0] is IReviewCamera || treeObject[0] is IReviewTour);
        }

        /// <summary>
        /// Raised while a drag passes over a node in the live list. Only monitor nodes get the Copy
        /// effect, and only for a tile or for a single camera or tour.
        /// </summary>
        [EventSubscription("LiveListDragOver", ThreadOption.UserInterface)]
        public void OnObjectDraggedToLiveList(object sender, EventArgs<DragEventArgs> args)
        {
            try
            {
                NGTreeNode liveListNode = sender as NGTreeNode;
                DragEventArgs e = args.Data;

                IPlayerTile sourceTile = GetType<IPlayerTile>(e);
                IList<IDisplayable> treeNodeData = GetType<IList<IDisplayable>>(e);

                // A tile dragged over the list starts a new drag that carries only its content
                // item, wrapped in a one-element list. The drop handler then sees the same shape
                // as a drag from the tree. sourceTile is cleared so only the list check below
                // applies.
                if (sourceTile != null)
                {
                    IList<IDisplayable> di = new List<IDisplayable>();
                    di.Add(sourceTile.PlayingItem.ContentItem as IDisplayable);
                    treeNodeData = di;
                    sourceTile = null;
                    if (liveListNode != null)
                    {
                        // DoDragDrop does not return until the new drag operation ends. The code
                        // below therefore runs after it, with the one-element list as the payload.
                        liveListNode.TreeView.DoDragDrop(di, DragDropEffects.Copy);
                    }
                }

                if (liveListNode != null)
                {
                    if (e != null)
                    {
                        if (IsDraggableObject(sourceTile) || IsDraggableObjectFromTree(treeNodeData))
                        {
                            if (liveListNode is MonitorTreeNode)
                            {
                                e.Effect = DragDropEffects.Copy;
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
        /// Returns the data of the first drag format that can be cast to T, or null when no format
        /// matches. The order of formats decides which payload wins.
        /// </summary>
        private T GetType<T>(DragEventArgs e) where T : class
        {
            // Formats are tried in the order the data object reports them. A format whose data is
            // not a T gives null, and the loop goes on to the next one. Example: a drag carrying
            // only a one-camera list returns null for IWorkspaceTile and the list for
            // IList<IDisplayable>. With no formats, the initial null is returned.
            string[] dragedFormats = e.Data.GetFormats();
            T item = default(T);
            foreach (string format in dragedFormats)
            {
                item = e.Data.GetData(format) as T;
                if (item != null)
                    break;
            }
            return item;
        }

        /// <summary>
        /// Another path for a tile dragged onto a monitor node: the sender is the monitor node and
        /// the event data is the player. The offline check comes before the node check, so an
        /// offline camera is refused even when no monitor node was given. A missing node sends
        /// nothing.
        /// </summary>
        [EventSubscription("CameraDraggedToMonitor", ThreadOption.UserInterface)]
        public void OnCameraDraggedToMonitor(object sender, EventArgs<IPlayer> args)
        {
            try
            {
                MonitorTreeNode node = sender as MonitorTreeNode;
                IPlayer player = args.Data;
                IReviewCamera cam = player.PlayingItem.ContentItem as IReviewCamera;

                if (cam.ConnectionState == ConnectionState.Disconnected)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                if (node != null)
                {
                    IntelliStreamManagerService.SwitchCameraOnMonitor(cam, node.Data);
                }
            }
            catch (ClientSDKException mclex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, mclex.ToString());
                if (mclex.HResult == ClientSDKErrors.IntelliStreamCameraNotConfigured)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use a camera that is not configured for the Virtual Matrix"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else if (mclex.Message.StartsWith("Attempting to use an object from one site within the context of another site"))
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use an object from one site within the context of another site"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Receives the chosen monitors from a MonitorListViewPresenter; its view's VideoObject is
        /// the item that ShowAllMonitorsView stored. Three kinds are handled: playing content from
        /// a tile, a camera from a tree or list, and a tour. The item is sent to the chosen
        /// monitors one by one.
        /// </summary>
        [EventSubscription("AddCameraToMonitor", ThreadOption.UserInterface)]
        public void OnAddCameraToMonitor(object sender, EventArgs<IList<IReviewMonitor>> args)
        {
            try
            {
                // The event data is read as a List<IReviewMonitor>. Any other IList implementation
                // gives null, and nothing is sent.
                List<IReviewMonitor> monitors = args.Data as List<IReviewMonitor>;
                MonitorListViewPresenter presenter = sender as MonitorListViewPresenter;

                if (presenter != null)
                {
                    object vo = presenter.View.VideoObject;

                    if (vo is IReviewContent)
                    {
                        IReviewContent reviewContent = vo as IReviewContent;
                        if (monitors != null)
                        {
                            // When the camera is offline, the whole batch is abandoned before any
                            // monitor is switched.
                            if ((reviewContent.ContentItem is IReviewCamera) && (reviewContent.ContentItem as IReviewCamera).ConnectionState == ConnectionState.Disconnected)
                            {
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                return;
                            }

                            // The catch blocks sit outside the loop, so an SDK error on one
                            // monitor stops the switches to the monitors after it.
                            foreach (IReviewMonitor monitor in monitors)
                            {
                                IntelliStreamManagerService.SwitchCameraOnMonitor(reviewContent.ContentItem as IReviewCamera, monitor, reviewContent);
                            }
                        }
                    }
                    else if (vo is IReviewCamera)
                    {
                        if (monitors != null)
                        {
                            IReviewCamera cam = vo as IReviewCamera;

                            // Recorded cameras open the time-range dialog instead of switching
                            // right away. The monitors go along with it.
                            if (IsRecorded(cam))
                            {
                                ShowRecordedDialog(cam, monitors);
                            }
                            else
                            {
                                if ((vo is IReviewCamera) && (vo as IReviewCamera).ConnectionState == ConnectionState.Disconnected)
                                {
                                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                // Same loop without content, so each monitor gets the camera
                                // itself.
                                foreach (IReviewMonitor monitor in monitors)
                                {
                                    IntelliStreamManagerService.SwitchCameraOnMonitor(vo as IReviewCamera, monitor);
                                }
                            }
                        }
                    }
                    else if (vo is IReviewTour)
                    {
                        if (monitors != null)
                        {
                            // Tours are started on each monitor without an offline check.
                            foreach (IReviewMonitor monitor in monitors)
                            {
                                IntelliStreamManagerService.StartTourOnMonitor(vo as IReviewTour, monitor);
                            }
                        }
                    }
                }
            }
            catch (ClientSDKException mclex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, mclex.ToString());
                if (mclex.HResult == ClientSDKErrors.IntelliStreamCameraNotConfigured)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use a camera that is not configured for the Virtual Matrix"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else if (mclex.Message.StartsWith("Attempting to use an object from one site within the context of another site"))
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use an object from one site within the context of another site"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The camera arrives as the sender and the target monitor as the event data. A
        /// Disconnected camera is refused; otherwise the two-argument switch sends the camera by
        /// itself.
        /// </summary>
        [EventSubscription("AddCameraToMonitorViaKeyboard", ThreadOption.UserInterface)]
        public void OnAddCameraToMonitorViaKeyboard(object sender, EventArgs<IReviewMonitor> args)
        {
            try
            {
                IReviewMonitor monitor = args.Data;
                IReviewCamera reviewContent = sender as IReviewCamera;
                if (reviewContent != null && reviewContent.ConnectionState == ConnectionState.Disconnected)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                IntelliStreamManagerService.SwitchCameraOnMonitor(reviewContent, monitor);
            }
            catch (ClientSDKException mclex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, mclex.ToString());
                if (mclex.HResult == ClientSDKErrors.IntelliStreamCameraNotConfigured)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use a camera that is not configured for the Virtual Matrix"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else if (mclex.Message.StartsWith("Attempting to use an object from one site within the context of another site"))
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use an object from one site within the context of another site"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error displaying camera in monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles selection in a tree, and is also called directly by the refresh handler and by
        /// AddMonitorGroupNode. For a group node, the group's loading state decides what the paired
        /// list shows. For a site node, the site's group is put into the list as one entry.
        /// Example: the first selection of a NotLoaded group shows Loading... and starts
        /// LoadMonitors; the completion sets Loaded and fills the list through UpdateMonitorsList;
        /// a later selection lists node.Monitors with no new request.
        /// </summary>
        [EventSubscription("LiveTreeNodeSelected", ThreadOption.UserInterface)]
        public void OnTreeNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                MonitorGroupTreeNode monitorGroupTreeNode = args.Data as MonitorGroupTreeNode;
                ITreeViewService treeViewService = sender as ITreeViewService;
                // The list is null when the sender is neither known tree. The list calls below
                // then throw, and the exception is logged.
                ITreeViewService listViewService = GetListViewServiceByTree(treeViewService);

                if (monitorGroupTreeNode != null)
                {
                    switch (monitorGroupTreeNode.LoadingStatus)
                    {
                        case NodeLoadingStatus.Loaded:
                            listViewService.Clear();
                            AddMonitorsToList(monitorGroupTreeNode, monitorGroupTreeNode.Monitors, listViewService);
                            break;
                        case NodeLoadingStatus.Loading:
                            StartLoadingList(listViewService);
                            break;
                        case NodeLoadingStatus.Error:
                            // A failed group shows an empty list. The failure stays visible on the
                            // tree's group node, which AddMonitorsGroupErrorNode formatted.
                            listViewService.Clear();
                            break;
                        case NodeLoadingStatus.NotLoaded:
                            StartLoadingList(listViewService);
                            // The status is set to Loading before the request starts. Selecting
                            // the node again while the load is running then shows the loading item
                            // instead of starting a second request.
                            monitorGroupTreeNode.LoadingStatus = NodeLoadingStatus.Loading;
                            LoadMonitors(monitorGroupTreeNode.SiteID, treeViewService);
                            break;
                    }
                }
                else
                {
                    // When a site node is selected, the list shows that site's monitor group as a
                    // single entry. The entry is built with list images and copies the tree
                    // group's loading state.
                    IReviewItem<IReviewSiteInformation> siteNode = args.Data as IReviewItem<IReviewSiteInformation>;
                    if (siteNode != null)
                    {
                        string idToSynch = m_MonitorBuilderService.GetMonitorGroupID(siteNode.Data.SiteID);
                        MonitorGroupTreeNode groupNode = treeViewService.GetNodeByKey(idToSynch) as MonitorGroupTreeNode;
                        if (groupNode != null)
                        {
                            // A new node is built for the list on each selection and formatted
                            // with list images. Its key is compared with the keys already in the
                            // list below.
                            MonitorGroupTreeNode monitorNode = TreeBuilderService.GetMonitorGroupNode(siteNode.Data.SiteID, m_ListImagesIdx) as MonitorGroupTreeNode;
                            if (monitorNode != null)
                            {
                                monitorNode.LoadingStatus = groupNode.LoadingStatus;
                                if (groupNode.LoadingStatus == NodeLoadingStatus.Error)
                                {
                                    TreeBuilderService.FormatMonitorGroupNodeAppearance(monitorNode, m_ListImagesIdx);
                                }
                                if (groupNode.LoadingStatus == NodeLoadingStatus.Loaded)
                                {
                                    // Monitors are copied only when the tree group has finished
                                    // loading. In other states the list entry holds no monitors.
                                    monitorNode.Monitors = groupNode.Monitors;
                                }
                                // Skip the add when the key is already present so re-selecting the
                                // site does not add the entry twice.
                                if (!listViewService.ContainsIndex(monitorNode.Key))
                                {
                                    // A null parent puts the entry at the top level of the list.
                                    listViewService.Add(null, monitorNode);
                                }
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
        /// The topic name LiveSiteExpaned is kept exactly as it is published. The sender must be a
        /// tree service; otherwise the expansion is ignored.
        /// </summary>
        [EventSubscription("LiveSiteExpaned", ThreadOption.UserInterface)]
        public void OnLiveSiteExpandingEvent(object sender, EventArgs<string> args)
        {
            try
            {
                string siteID = args.Data;
                ITreeViewService treeViewService = sender as ITreeViewService;

                if (treeViewService != null)
                {
                    // The cache is cleared on every expansion so the count and later lists come
                    // fresh from the site.
                    m_MonitorManagerService.ClearCache(siteID);
                    // LoadMonitorsToTree asks for the count with this tree registered for the
                    // completion.
                    LoadMonitorsToTree(siteID, treeViewService);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Puts a monitor group under the site node, or refreshes the group already there. The
        /// count completion calls it with null monitors, which adds a NotLoaded group and starts a
        /// cache load. Example: expanding site S with a count of 4 gives S a NotLoaded group. With
        /// a count of 0, the count completion does not call this method.
        /// </summary>
        public void AddMonitorGroupNode(string siteID, IList<IReviewMonitor> monitors, ITreeViewService treeViewService)
        {
            try
            {
                // Completion callbacks may run on a worker thread. The call is then posted to the
                // UI thread and returns at once.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    // BeginInvoke queues the same call with the same arguments and returns at
                    // once, so the tree changes later on the UI thread.
                    GenericEventHandler<string, IList<IReviewMonitor>, ITreeViewService> invoker = new GenericEventHandler<string, IList<IReviewMonitor>, ITreeViewService>(AddMonitorGroupNode);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invoker, new object[] { siteID, monitors, treeViewService });
                }
                else
                {
                    string id = TreeBuilderService.GetMonitorGroupID(siteID);
                    MonitorGroupTreeNode monitorGroupNode = treeViewService.GetNodeByKey(id) as MonitorGroupTreeNode;
                    SiteTreeNode siteNode = GetSiteNode(siteID, treeViewService);

                    if (monitorGroupNode == null)
                    {
                        monitorGroupNode = TreeBuilderService.GetMonitorGroupNode(siteID, m_TreeImagesIdx) as MonitorGroupTreeNode;
                        if (monitorGroupNode != null)
                        {
                            monitorGroupNode.Monitors = monitors;
                            // A new group starts as NotLoaded with the monitors it was given; in
                            // the count path that value is null. The monitor list itself is
                            // fetched into the cache next.
                            monitorGroupNode.LoadingStatus = NodeLoadingStatus.NotLoaded;
                            treeViewService.Add(siteNode, monitorGroupNode);
                            // LoadMonitorsToCache registers this tree only while a monitor node is
                            // selected. Otherwise the group stays NotLoaded, and its list is
                            // fetched when the group itself is selected.
                            LoadMonitorsToCache(monitorGroupNode.SiteID, treeViewService);
                        }
                    }
                    else
                    {
                        // An existing node is marked Loaded when monitors were given, otherwise
                        // NotLoaded, and its appearance and image are refreshed.
                        monitorGroupNode.Monitors = monitors;
                        monitorGroupNode.LoadingStatus = monitors != null ? NodeLoadingStatus.Loaded : NodeLoadingStatus.NotLoaded;
                        TreeBuilderService.FormatMonitorGroupNodeAppearance(monitorGroupNode, m_TreeImagesIdx);
                        treeViewService.UpdateNodeImage(monitorGroupNode);
                    }

                    // When the site node is selected, the selection handler runs again so the list
                    // picks up the new or changed group.
                    if (siteNode.IsSelected)
                    {
                        // The site node is passed as the selection, so OnTreeNodeSelected takes
                        // its site branch and adds the group entry to the list.
                        OnTreeNodeSelected(treeViewService, new EventArgs<NGTreeNode>(siteNode));
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Connected here means the sites manager still knows the site id. When no sites manager
        /// service is registered this throws, and the calling completion handler logs it.
        /// </summary>
        private bool IsSiteConnected(string siteId)
        {
            ISitesManagerService sitesManagerService = WorkItem.Services.Get<ISitesManagerService>();
            return sitesManagerService.ContainsSiteID(siteId);
        }

        /// <summary>
        /// Completion for LoadMonitorsToTree. Only the first result is used, because the context
        /// covers one site.
        /// </summary>
        private void GetMonitorsCountOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteOperationContext operationContext = sender as IMultiSiteOperationContext;
                ITreeViewService treeViewService = null;

                // The tree service is taken out of the map whether or not results exist, so each
                // context is looked up only once. When no service was registered, the results are
                // ignored.
                if (MonitorsGroupTreeViewContext.ContainsKey(operationContext))
                {
                    treeViewService = MonitorsGroupTreeViewContext[operationContext];
                    MonitorsGroupTreeViewContext.Remove(operationContext);
                }

                if (operationContext != null && operationContext.ResultsCount > 0)
                {
                    IMultiSiteExecutionResult result = operationContext.GetResult(0);
                    // The handler is detached and the context disposed before the result is acted
                    // on; the result object was taken first.
                    operationContext.OnOperationCompleted -= GetMonitorsCountOperationCompleted;
                    operationContext.Dispose();

                    // Results are dropped for sites that are no longer in the site manager, for
                    // example after the site was removed during the request.
                    if ((result != null) && (treeViewService != null) && IsSiteConnected(result.SiteID))
                    {
                        if (result.Exception != null)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());

                            SiteTreeNode siteNode = treeViewService.GetNodeByKey(result.SiteID) as SiteTreeNode;

                            // No error is reported while the site is still connecting. Otherwise
                            // the error is shown only when a monitor group is selected.
                            if (siteNode == null || siteNode.ConnectionStatus != SiteConnectionStatus.Connecting)
                            {
                                // dont show error message if site in connecting state
                                if (treeViewService.SelectedNode is MonitorGroupTreeNode)
                                {
                                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    AddMonitorsGroupErrorNode(result.SiteID, treeViewService);
                                }
                            }
                        }
                        else
                        {
                            // The result is cast directly to int; a result of any other type
                            // throws and is logged below.
                            int count = (int)result.Result;

                            // A site with zero monitors gets no group node.
                            if (count > 0)
                            {
                                // Null monitors mark the group as present but not yet listed.
                                AddMonitorGroupNode(result.SiteID, null, treeViewService);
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
        /// Starts a full monitor list load. Its completion, GetMonitorsOperationCompleted, updates
        /// the given tree's group and the paired list. Unlike LoadMonitorsToCache, this method
        /// registers the tree whatever node is selected.
        /// </summary>
        private void LoadMonitors(string siteID, ITreeViewService treeViewService)
        {
            if (siteID == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Inside LoadMonitors. SiteID is null");
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            IMultiSiteOperationContext operationContext = ReviewMultiSiteHelper.CreateOperationContext(siteID);
            operationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(GetMonitorsOperationCompleted);

            if (MonitorsTreeViewContext.ContainsKey(operationContext) == false)
            {
                MonitorsTreeViewContext.Add(operationContext, treeViewService);
            }
            MonitorService.GetAllMonitors(operationContext);
        }

        private void LoadMonitorsToCache(string siteID, ITreeViewService treeViewService)
        {
            try
            {
                if (siteID == null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Inside LoadMonitors. SiteID is null");
                }
                IMultiSiteOperationContext operationContext = ReviewMultiSiteHelper.CreateOperationContext(siteID);
                operationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(GetMonitorsOperationCompleted);

                // The tree service is registered only while a monitor node is selected. Otherwise
                // the completion handler finds no service and ignores the result, and the load
                // only fills the cache.
                if (MonitorsTreeViewContext.ContainsKey(operationContext) == false && treeViewService.SelectedNode is MonitorTreeNode)
                {
                    MonitorsTreeViewContext.Add(operationContext, treeViewService);
                }

                MonitorService.GetAllMonitors(operationContext);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Completion shared by LoadMonitors and LoadMonitorsToCache, and only the first result is
        /// read. With a registered tree and a site that is still known, a failure marks the group
        /// as failed, an empty list removes the group, and a non-empty list fills it.
        /// </summary>
        private void GetMonitorsOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteOperationContext operationContext = sender as IMultiSiteOperationContext;

                if (operationContext != null && operationContext.ResultsCount > 0)
                {
                    IMultiSiteExecutionResult result = operationContext.GetResult(0);
                    ITreeViewService treeViewService = null;

                    if (MonitorsTreeViewContext.ContainsKey(operationContext))
                    {
                        treeViewService = MonitorsTreeViewContext[operationContext];
                        MonitorsTreeViewContext.Remove(operationContext);
                    }
                    operationContext.OnOperationCompleted -= GetMonitorsOperationCompleted;
                    operationContext.Dispose();

                    // Results are handled only when a tree service was registered for this context
                    // and the site is still connected.
                    if ((result != null) && (treeViewService != null) && IsSiteConnected(result.SiteID))
                    {
                        if (result.Exception != null)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());

                            SiteTreeNode siteNode = treeViewService.GetNodeByKey(result.SiteID) as SiteTreeNode;

                            // Unlike the count completion, this error message does not depend on
                            // which node is selected.
                            if (siteNode == null || siteNode.ConnectionStatus != SiteConnectionStatus.Connecting)
                            {
                                // dont show error message if site in connecting state
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                AddMonitorsGroupErrorNode(result.SiteID, treeViewService);
                            }
                        }
                        else
                        {
                            IList<IReviewMonitor> list = result.Result as IList<IReviewMonitor>;

                            // A null or empty list means the site has no monitors, so its group
                            // node is removed.
                            if (list == null || list.Count == 0)
                            {
                                // site is empty
                                RemoveMonitorsGroupNode(result.SiteID, treeViewService);
                            }
                            else
                            {
                                UpdateMonitorsList(list, result.SiteID, treeViewService);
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
        /// Used by the camera and tour context menus in the lists when a site's monitors are not
        /// cached. Its completion only reports failures, and the next opening of the menu reads the
        /// cache.
        /// </summary>
        private void LoadMonitorsToTreeContextMenu(string siteID)
        {
            if (siteID == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Inside LoadMonitors. SiteID is null");
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            IMultiSiteOperationContext operationContext = ReviewMultiSiteHelper.CreateOperationContext(siteID);
            operationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(LoadMonitorsToCotextMenuOperationCompleted);
            MonitorService.GetAllMonitors(operationContext);
        }

        /// <summary>
        /// Completion for LoadMonitorsToTreeContextMenu. It reads the first result, detaches
        /// itself, disposes the context and reports a failed load.
        /// </summary>
        private void LoadMonitorsToCotextMenuOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteOperationContext operationContext = sender as IMultiSiteOperationContext;

                if (operationContext != null && operationContext.ResultsCount > 0)
                {
                    IMultiSiteExecutionResult result = operationContext.GetResult(0);
                    operationContext.OnOperationCompleted -= LoadMonitorsToCotextMenuOperationCompleted;
                    operationContext.Dispose();

                    if ((result != null) && (result.Exception != null))
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The item can be a camera, a playing content item or a tour. It is attached to every
        /// entry so the click handler knows what to send.
        /// </summary>
        private void FillMonitorContextMenu(object item, IList<IReviewMonitor> monitors, ToolStripMenuItem menuItem)
        {
            try
            {
                // Off the UI thread, the call is queued with BeginInvoke and returns before the
                // menu is filled.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, IList<IReviewMonitor>, ToolStripMenuItem> invoker = new GenericEventHandler<object, IList<IReviewMonitor>, ToolStripMenuItem>(FillMonitorContextMenu);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invoker, new object[] { item, monitors, menuItem });
                }
                else
                {
                    // Sorting is off unless the setting is true. Names are compared with
                    // string.CompareTo, so Cam 10 sorts before Cam 2.
                    if (ReviewHelper.Instance.Settings.GetBoolean("SortMonitorsListByAlphabeticalOrder", false))
                    {
                        (monitors as List<IReviewMonitor>).Sort((IReviewMonitor m1, IReviewMonitor m2) => { return m1.Name.CompareTo(m2.Name); });
                    }

                    foreach (IReviewMonitor v in monitors)
                    {
                        // Each entry carries its monitor and the shared item, which the click
                        // handler uses to decide what to send and where.
                        MonitorToolStripMenuItem<Object> item1 = new MonitorToolStripMenuItem<Object>(v.Name, v, item);
                        menuItem.DropDown.Items.Add(item1);
                    }
                    menuItem.DropDown.ItemClicked += new ToolStripItemClickedEventHandler(TreeDropDownContextMenuItemClicked);
                    // The separator is added only when there are other entries, so an empty list
                    // shows just "Monitors..." with no separator.
                    if (menuItem.DropDown.Items.Count > 0)
                    {
                        // Example: three monitors give three entries, this separator and
                        // Monitors..., five items in all.
                        menuItem.DropDown.Items.Add(new ToolStripSeparator());
                    }
                    // This entry has no monitor; a click on it opens the full monitor chooser for
                    // the item.
                    MonitorToolStripMenuItem<Object> menuItem1 = new MonitorToolStripMenuItem<Object>(ReviewLocalizationManager.Instance.LocalizeString("Monitors..."), item);
                    menuItem.DropDown.Items.Add(menuItem1);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs from GetMonitorsOperationCompleted after a successful, non-empty load. The tree
        /// group gets the list and the Loaded state, and the paired list is refilled if the group
        /// is still selected.
        /// </summary>
        private void UpdateMonitorsList(IList<IReviewMonitor> monitors, string siteID, ITreeViewService treeViewService)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<IList<IReviewMonitor>, string, ITreeViewService> invoker = new GenericEventHandler<IList<IReviewMonitor>, string, ITreeViewService>(UpdateMonitorsList);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invoker, new object[] { monitors, siteID, treeViewService });
                }
                else
                {
                    // The group node is expected to exist; when it is missing, the null node
                    // throws and the exception is logged.
                    MonitorGroupTreeNode node = GetMonitorGroup(siteID, treeViewService);
                    TreeBuilderService.FormatMonitorGroupNodeAppearance(node, m_TreeImagesIdx);
                    node.Monitors = monitors;
                    node.LoadingStatus = NodeLoadingStatus.Loaded;
                    treeViewService.UpdateNodeImage(node);
                    ITreeViewService listViewService = GetListViewServiceByTree(treeViewService);
                    AddMonitorsToList(node, monitors, listViewService);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns null when the tree has no group for the site or the node is of another type.
        /// </summary>
        private MonitorGroupTreeNode GetMonitorGroup(string siteID, ITreeViewService treeViewService)
        {
            string id = TreeBuilderService.GetMonitorGroupID(siteID);
            return treeViewService.GetNodeByKey(id) as MonitorGroupTreeNode;
        }
        
        private void AddMonitorsToList(MonitorGroupTreeNode node, IList<IReviewMonitor> monitors, ITreeViewService service)
        {
            // The list is refilled only while the group node is selected. A load that finishes
            // after the user moved on does not overwrite what the list shows.
            if (node != null && node.IsSelected)
            {
                NGTreeNode[] monitorNodes = TreeBuilderService.GetMonitorNodes(monitors, m_ListImagesIdx);
                service.Clear();
                service.Add(null, monitorNodes);
            }
        }

        /// <summary>
        /// Raised by the Clear video item, whose Tag is the clicked monitor node. When more than
        /// one node is selected in that node's tree view, each selected node is cleared; otherwise
        /// only the clicked node is.
        /// </summary>
        [EventSubscription("ClearMonitor", ThreadOption.UserInterface)]
        public void OnClearMonitorCommand(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                // Check if multi select nodes was sent
                if (args.Data.TreeView != null && args.Data.TreeView.SelectedNodes != null && args.Data.TreeView.SelectedNodes.Count > 1)
                {
                    // foreach casts each selected node to MonitorTreeNode. A selected node of
                    // another type throws and ends the loop, and the exception is logged.
                    foreach (MonitorTreeNode selectedNode in args.Data.TreeView.SelectedNodes)
                    {
                        ClearMonitor(selectedNode.Data);
                    }
                }
                else
                {
                    // Clear one node
                    MonitorTreeNode node = args.Data as MonitorTreeNode;
                    if (node != null)
                    {
                        ClearMonitor(node.Data);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Each monitor reports its own error, so one failure does not stop the other clears.
        /// </summary>
        private void ClearMonitor(IReviewMonitor monitor)
        {
            try
            {
                IntelliStreamManagerService.ClearMonitor(monitor);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error clearing monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a monitor search for the sites and filter carried by MonitorSearchEventArgs.
        /// Results are appended to the live search list as each site answers.
        /// </summary>
        [CommandHandler("MonitorSearchCommand")]
        public void OnMonitorSearchCommand(object sender, EventArgs args)
        {
            try
            {
                // Only one search runs at a time. The previous context is detached and disposed
                // before a new one starts.
                if (m_MonitorSearchOperationContext != null)
                {
                    // Removing a newly created delegate detaches the existing handler, because
                    // delegates compare equal by target and method.
                    m_MonitorSearchOperationContext.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(MonitorSearchCompleted);
                    m_MonitorSearchOperationContext.OnResultAvailable -= new MultiSiteResultAvailableEventHandler(MonitorSearchResultAvailable);
                    m_MonitorSearchOperationContext.Dispose();
                    m_MonitorSearchOperationContext = null;
                }
                // The list is cleared and the placeholder is shown before the arguments are
                // checked.
                LiveSearchListService.Clear();
                LiveSearchListService.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Searching..."));
                
                MonitorSearchEventArgs monitorArgs = args as MonitorSearchEventArgs;
                if (monitorArgs != null)
                {
                    // A search can span several sites. Results arrive per site through
                    // OnResultAvailable and are appended as they come.
                    m_MonitorSearchOperationContext = ReviewMultiSiteHelper.CreateOperationContext(monitorArgs.Sites);
                    m_MonitorSearchOperationContext.OnResultAvailable += new MultiSiteResultAvailableEventHandler(MonitorSearchResultAvailable);
                    m_MonitorSearchOperationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(MonitorSearchCompleted);

                    MonitorService.GetMonitors(m_MonitorSearchOperationContext, monitorArgs.Filter);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Called once per site result. A failing site is logged and reported in its own message
        /// box. A successful site adds its monitors to the search list whatever the other sites
        /// return.
        /// </summary>
        private void MonitorSearchResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            try
            {
                IMultiSiteExecutionResult result = e.Result;
                if (result != null)
                {
                    if (result.Exception != null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        IList<IReviewMonitor> monitors = result.Result as IList<IReviewMonitor>;
                        if (monitors != null)
                        {
                            // Per-site results may come from worker threads, so list updates are
                            // posted to the UI thread.
                            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                            {
                                GenericEventHandler<IList<IReviewMonitor>> invoker = new GenericEventHandler<IList<IReviewMonitor>>(UpdateSearchResultsList);
                                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invoker, new object[] { monitors });
                            }
                            else
                            {
                                UpdateSearchResultsList(monitors);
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
        /// Replaces the list's content with a single No matching data found node, and posts itself
        /// to the UI thread when needed.
        /// </summary>
        private void AddDataNotFound(ITreeViewService service)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<ITreeViewService> invoker = new GenericEventHandler<ITreeViewService>(AddDataNotFound);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(invoker, new object[] { service });
                }
                else
                {
                    service.Clear();
                    NGDataNATreeNode notFoundNode = new NGDataNATreeNode("No matching data found");
                    service.Add(null, notFoundNode);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Cancels the running search if there is one. Without one nothing happens, and the search
        /// view is not notified.
        /// </summary>
        [CommandHandler("MonitorSearchCancelledCommand")]
        public void OnMonitorSearchCancelledCommand(object sender, EventArgs args)
        {
            try
            {
                if (m_MonitorSearchOperationContext != null)
                {
                    // Cancelling also ends the search view's busy state and removes the
                    // "Searching..." item if it is still first.
                    m_MonitorSearchOperationContext.Cancel();
                    LiveSearchViewService.NotifySearchCompleted();
                    RemoveLoadingNode(LiveSearchListService);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void RemoveLoadingNode(ITreeViewService service)
        {
            // Clears the list only when it still starts with a loading node, so results already
            // shown stay.
            if (service.Nodes.Count > 0 && service.Nodes[0] is NGLoadingTreeNode)
            {
                service.Clear();
            }
        }

        /// <summary>
        /// Adds the nodes without clearing the list, so results from several sites accumulate in
        /// arrival order. The nodes are built as column nodes with the search image indices.
        /// </summary>
        private void UpdateSearchResultsList(IList<IReviewMonitor> monitors)
        {
            NGTreeNode[] monitorNodes = TreeBuilderService.GetMonitorColumnNodes(monitors, m_SearchListImagesIdx);
            LiveSearchListService.Add(null, monitorNodes);
        }

        /// <summary>
        /// Builds context menu items for the live and recorded lists. A monitor node gets Clear
        /// video, wired to the ClearMonitor topic with the node as its Tag. A camera or tour node
        /// gets Send to Monitor, filled from the site's cached monitors; when nothing is cached, it
        /// gets a loading line and a background load instead.
        /// </summary>
        [EventSubscription("LiveListContextMenuOpening", ThreadOption.UserInterface)]
        public void onContextMenuOpenning(object sender, EventArgs<NGTreeNode> args)
        {
            // The sender is the list view service whose menu is being built, and items are added
            // to that service's ContextMenu.
            ITreeViewService treeViewService = sender as ITreeViewService;
            try
            {
                MonitorTreeNode monitorNode = args.Data as MonitorTreeNode;
                if (monitorNode != null)
                {
                    ExtendedToolStripMenuItem item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Clear video"));
                    item.CheckOnClick = true;
                    item.EventName = "ClearMonitor";
                    item.Tag = monitorNode;
                    treeViewService.ContextMenu.Items.Add(item);
                }
                else
                {
                    ReviewTreeNode<IReviewCamera> cameraNode = args.Data as ReviewTreeNode<IReviewCamera>;
                    if (cameraNode != null)
                    {
                        ExtendedToolStripMenuItem item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Send to Monitor"));
                        IList<IReviewMonitor> monitorList = m_MonitorManagerService.GetCachedMonitors(cameraNode.Data.SiteID);
                        if (monitorList != null)
                        {
                            if (cameraNode.Data.ExtensionData != null)
                            {
                                // Marks the camera with whether the menu came from the recorded
                                // list. IsRecorded later reads the flag to send the click through
                                // the recorded-time dialog.
                                cameraNode.Data.ExtensionData["isRecorded"] = treeViewService is IRecordedListViewService;
                            }
                            // The camera itself is the menu payload, so a click goes through the
                            // camera branch of HandelTreeDropDownContextMenuItemClicked, which
                            // checks the recorded flag.
                            FillMonitorContextMenu(cameraNode.Data, monitorList, item);
                        }
                        else
                        {
                            item.DropDown.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading monitors, please try again in a moment ..."));
                            LoadMonitorsToTreeContextMenu(cameraNode.Data.SiteID);
                        }
                        treeViewService.ContextMenu.Items.Add(item);
                    }
                    else
                    {
                        if (args.Data is ReviewTreeNode<IReviewTour>)
                        {
                            ReviewTreeNode<IReviewTour> tourNode = args.Data as ReviewTreeNode<IReviewTour>;
                            ExtendedToolStripMenuItem item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Send to Monitor"));
                            IList<IReviewMonitor> monitorList = m_MonitorManagerService.GetCachedMonitors(tourNode.Data.SiteID);
                            if (monitorList != null)
                            {
                                // Tours get the same menu without the recorded flag.
                                FillMonitorContextMenu(tourNode.Data, monitorList, item);
                            }
                            else
                            {
                                item.DropDown.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading monitors, please try again in a moment ..."));
                                LoadMonitorsToTreeContextMenu(tourNode.Data.SiteID);
                            }
                            treeViewService.ContextMenu.Items.Add(item);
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
        /// Builds the same menu for the search result list, except that camera nodes get no
        /// recorded flag. Items always go on LiveSearchListService's menu, whichever service sent
        /// the event.
        /// </summary>
        [EventSubscription("LiveListResultsContextMenuOpening", ThreadOption.UserInterface)]
        public void OnLiveSearchListContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                MonitorTreeNode monitorNode = args.Data as MonitorTreeNode;
                if (monitorNode != null)
                {
                    ExtendedToolStripMenuItem item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Clear video"));
                    item.CheckOnClick = true;
                    item.EventName = "ClearMonitor";
                    item.Tag = monitorNode;
                    LiveSearchListService.ContextMenu.Items.Add(item);
                }
                else
                {
                    ReviewTreeNode<IReviewCamera> cameraNode = args.Data as ReviewTreeNode<IReviewCamera>;
                    if (cameraNode != null)
                    {
                        ExtendedToolStripMenuItem item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Send to Monitor"));
                        IList<IReviewMonitor> monitorList = m_MonitorManagerService.GetCachedMonitors(cameraNode.Data.SiteID);
                        if (monitorList != null)
                        {
                            FillMonitorContextMenu(cameraNode.Data, monitorList, item);
                        }
                        else
                        {
                            item.DropDown.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading monitors, please try again in a moment ..."));
                            LoadMonitorsToTreeContextMenu(cameraNode.Data.SiteID);
                        }
                        LiveSearchListService.ContextMenu.Items.Add(item);
                    }
                    else
                    {
                        if (args.Data is ReviewTreeNode<IReviewTour>)
                        {
                            ReviewTreeNode<IReviewTour> tourNode = args.Data as ReviewTreeNode<IReviewTour>;
                            ExtendedToolStripMenuItem item = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Send to Monitor"));
                            IList<IReviewMonitor> monitorList = m_MonitorManagerService.GetCachedMonitors(tourNode.Data.SiteID);
                            if (monitorList != null)
                            {
                                FillMonitorContextMenu(tourNode.Data, monitorList, item);
                            }
                            else
                            {
                                item.DropDown.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading monitors, please try again in a moment ..."));
                                LoadMonitorsToTreeContextMenu(tourNode.Data.SiteID);
                            }
                            LiveSearchListService.ContextMenu.Items.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private bool IsRecorded(IReviewCamera camera)
        {
            // The flag must hold a bool; it is cleared to false when the dialog is shown, and the
            // cast would throw on null. A missing key counts as live.
            return camera.ExtensionData != null && camera.ExtensionData.ContainsKey("isRecorded") && (bool)camera.ExtensionData["isRecorded"];
        }

        /// <summary>
        /// Used for cameras whose menu came from the recorded list. The camera and its target
        /// monitors are handed to the recorded-time dialog through the global ShowRecordedDialog
        /// topic. When reached from a menu click, this runs on the thread-pool thread that handles
        /// the click.
        /// </summary>
        private void ShowRecordedDialog(IReviewCamera camera, List<IReviewMonitor> monitors)
        {
            try
            {
                // The flag is reset and the target monitors are kept on the camera.
                // OnRecordedDialogClosing reads them back when the dialog is confirmed.
                camera.ExtensionData["isRecorded"] = false;
                List<IReviewCamera> cameraList = new List<IReviewCamera>();
                cameraList.Add(camera);
                camera.ExtensionData["Monitors"] = monitors;
                WorkItem.EventTopics["ShowRecordedDialog"].Fire(this, new EventArgs<IList<IReviewCamera>>(cameraList), WorkItem, PublicationScope.Global);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void TreeDropDownContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The click is handed to a thread-pool thread so the menu can close at once.
                // HandelTreeDropDownContextMenuItemClicked and everything it calls therefore
                // starts off the UI thread.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(HandelTreeDropDownContextMenuItemClicked), e);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Cameras and tile content either open the monitor chooser
        /// or switch to the clicked entry's monitor, and recorded cameras go through the dialog
        /// instead. Tours either open the chooser or start on the monitor.
        /// </summary>
        private void HandelTreeDropDownContextMenuItemClicked(object o)
        {
            try
            {
                ToolStripItemClickedEventArgs e = o as ToolStripItemClickedEventArgs;
                if (e == null)
                {
                    return;
                }
                MonitorToolStripMenuItem<Object> menuItem = e.ClickedItem as MonitorToolStripMenuItem<Object>;
                if (menuItem != null)
                {
                    if (menuItem.Item is IReviewContent || menuItem.Item is IReviewCamera)
                    {
                        // The "Monitors..." entry is found by its localized text. This string must
                        // stay identical to the one used when the entry is created in
                        // FillMonitorContextMenu.
                        if (menuItem.Text == ReviewLocalizationManager.Instance.LocalizeString("Monitors..."))
                        {
                            // The chooser is requested through the SendToMonitorTreeContextMenu
                            // topic. Its subscriber uses the UI thread option, so the dialog is
                            // not opened from this worker thread.
                            WorkItem.EventTopics["SendToMonitorTreeContextMenu"].Fire(this, new EventArgs<Object>(menuItem.Item), WorkItem, PublicationScope.WorkItem);
                        }
                        else if (menuItem.Item is IReviewContent)
                        {
                            IReviewContent reviewContent = menuItem.Item as IReviewContent;
                            // Tile content is switched with the content attached, so the monitor
                            // shows what the tile was playing.
                            SwitchCameraOnMonitor(reviewContent.ContentItem as IReviewCamera, menuItem.Monitor, reviewContent);
                        }
                        else if (menuItem.Item is IReviewCamera)
                        {
                            IReviewCamera cam = menuItem.Item as IReviewCamera;
                            if (IsRecorded(cam))
                            {
                                List<IReviewMonitor> monitors = new List<IReviewMonitor>();
                                monitors.Add(menuItem.Monitor);
                                // A one-monitor list sends the menu click down the same dialog
                                // path as the chooser's multi-monitor case.
                                ShowRecordedDialog(cam, monitors);
                            }
                            else
                            {
                                SwitchCameraOnMonitor(cam, menuItem.Monitor);
                            }
                        }
                    }
                    else
                    {
                        MonitorToolStripMenuItem<Object> menuItemTour = e.ClickedItem as MonitorToolStripMenuItem<Object>;
                        if (menuItemTour != null)
                        {
                            if (menuItemTour.Item is IReviewTour)
                            {
                                if (menuItemTour.Text == ReviewLocalizationManager.Instance.LocalizeString("Monitors..."))
                                {
                                    WorkItem.EventTopics["SendToMonitorTreeContextMenu"].Fire(this, new EventArgs<Object>(menuItemTour.Item), WorkItem, PublicationScope.WorkItem);
                                }
                                else
                                {
                                    StartTourOnMonitor(menuItemTour.Item as IReviewTour, menuItemTour.Monitor);
                                }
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
        /// Acts only when the recorded-time dialog closes with OK. The camera comes from the root
        /// state entry Cameras, and its target monitors come from the ExtensionData that
        /// ShowRecordedDialog filled. Recorded content covering the chosen start and end times is
        /// then sent to each monitor.
        /// </summary>
        public void OnRecordedDialogClosing(object sender, ModalWorkspaceCancelEventArgs e)
        {
            try
            {
                if (e.DialogResult == DialogResult.OK)
                {
                    // Only the first camera in the list is used.
                    List<IReviewCamera> camList = WorkItem.RootWorkItem.State["Cameras"] as List<IReviewCamera>;
                    if (camList != null && camList.Count > 0)
                    {
                        IReviewCamera cam = camList[0];
                        List<IReviewMonitor> monitors = cam.ExtensionData["Monitors"] as List<IReviewMonitor>;
                        if (monitors != null)
                        {
                            // Monitors are cleared before switching so a later dialog on the same
                            // camera does not reuse them.
                            cam.ExtensionData["Monitors"] = null;
                            // Start and end times are read from root state. A missing value throws
                            // on the cast and is logged below, and nothing is switched.
                            DateTime start = (DateTime)WorkItem.RootWorkItem.State["RecordedStartTime"];
                            DateTime end = (DateTime)WorkItem.RootWorkItem.State["RecordedEndTime"];
                            // The start time is also passed as the initial playback position.
                            ReviewRecordedMediaContent archiveContent = new ReviewRecordedMediaContent(cam, start, end, start, (string[])null, (string[])null, false);

                            foreach (IReviewMonitor monitor in monitors)
                            {
                                SwitchCameraOnMonitor(cam, monitor, archiveContent);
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
        /// Starts a tour from a menu click. The not-configured case gets its own message, and any
        /// other failure, SDK or not, gets the generic one.
        /// </summary>
        private void StartTourOnMonitor(IReviewTour tour, IReviewMonitor mon)
        {
            try
            {
                IntelliStreamManagerService.StartTourOnMonitor(tour, mon);
            }
            catch (IntelliStreamCameraNotConfiguredException notConfiguredEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, notConfiguredEx.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use a camera that is not configured for the Virtual Matrix"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while displaying video in monitor."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Wrapper used by menu clicks and by the recorded dialog. Not-configured errors, other SDK
        /// errors and all other failures get three different messages, and failures are reported
        /// here instead of reaching the caller.
        /// </summary>
        private void SwitchCameraOnMonitor(IReviewCamera cam, IReviewMonitor mon, IReviewContent content)
        {
            try
            {
                // Every path that switches from a menu click checks for an offline camera here.
                if (cam.ConnectionState == ConnectionState.Disconnected)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot send offline camera to monitor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                IntelliStreamManagerService.SwitchCameraOnMonitor(cam, mon, content);
            }
            catch (IntelliStreamCameraNotConfiguredException notConfiguredEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, notConfiguredEx.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Attempting to use a camera that is not configured for the Virtual Matrix"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (ClientSDKException mclex)
            {
                // SDK errors are shown with text localized by their error code, with the SDK
                // message as the fallback.
                string mclexMessage = ReviewLocalizationManager.Instance.LocalizeCode(mclex.HResult, mclex.Message);
                ExtendedMessageBox.ShowMessage(mclexMessage, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, mclex.ToString());
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while displaying video in monitor."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Sends the camera by itself, with no content attached.
        /// </summary>
        private void SwitchCameraOnMonitor(IReviewCamera cam, IReviewMonitor mon)
        {
            SwitchCameraOnMonitor(cam, mon, null);
        }

        /// <summary>
        /// Opens the monitor chooser for whatever the menu item carried: a camera, tile content or
        /// a tour.
        /// </summary>
        [EventSubscription("SendToMonitorTreeContextMenu", ThreadOption.UserInterface)]
        public void OnSendToMonitor(object sender, EventArgs<object> args)
        {
            try
            {
                ShowAllMonitorsView(args.Data);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Opens the chooser for the tile's content item rather than its playing item. A camera
        /// from this path is therefore switched without content attached.
        /// </summary>
        [EventSubscription("SendToMonitorPlayerContextMenu", ThreadOption.UserInterface)]
        public void OnSendToMonitorFromTile(object sender, EventArgs<ITile> args)
        {
            try
            {
                IPlayerTile tile = args.Data as IPlayerTile;
                if (tile != null)
                {
                    ShowAllMonitorsView(tile.PlayingItem.ContentItem);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Shows a modal chooser whose view carries the item. OnAddCameraToMonitor later reads that
        /// item back from the view's VideoObject together with the chosen monitors.
        /// </summary>
        private void ShowAllMonitorsView(object item)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    // Unlike the other thread hops, this one uses Invoke, which waits until the
                    // dialog code has run on the UI thread.
                    ReviewHelper.Instance.UISyncContextControl.Invoke(new MethodInvoker(() => ShowAllMonitorsView(item)));
                    return;
                }

                ExtendedWindowSmartPartInfo dialogInfo = new ExtendedWindowSmartPartInfo();
                dialogInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("Choose monitor(s)");
                dialogInfo.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialogInfo.FormStartPosition = FormStartPosition.CenterScreen;
                dialogInfo.Modal = true;
                dialogInfo.MaximizeBox = false;
                dialogInfo.ControlBox = true;
                dialogInfo.DockStyle = DockStyle.Fill;

                // The previous chooser is removed first so the fixed smart-part name can be used
                // again.
                if (WorkItem.SmartParts.Contains("MonitorListView"))
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["MonitorListView"]);

                MonitorListView monitorView = WorkItem.SmartParts.AddNew<MonitorListView>("MonitorListView");
                monitorView.VideoObject = item;

                ExtendedWindowWorkSpace uiPopUpWorkSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

                if (uiPopUpWorkSpace != null)
                {
                    // When the auto-dispose modal workspace is missing, the view is created but
                    // never shown.
                    uiPopUpWorkSpace.ShowDialog(monitorView, dialogInfo);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion Event Handlers

        #region properties

        /// <summary>
        /// Read from the root WorkItem on each access, not from the cached LiveTreeService field.
        /// </summary>
        private ILiveTreeViewService LiveTreeViewManagerService
        {
            get
            {
                return WorkItem.RootWorkItem.Services.Get<ILiveTreeViewService>();
            }
        }

        /// <summary>
        /// Null when root state holds no Site entry or holds one of another type.
        /// </summary>
        public IReviewSite LoginSite
        {
            get { return WorkItem.RootWorkItem.State["Site"] as IReviewSite; }
        }

        /// <summary>
        /// Looked up from the root WorkItem on each access.
        /// </summary>
        public ICamerasManagerService CamerasManagerService
        {
            get { return WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>(); }
        }

        public IIntelliStreamManagerService IntelliStreamManagerService
        {
            get { return m_IntelliStreamManagerService; }
            set { m_IntelliStreamManagerService = value; }
        }

        /// <summary>
        /// Read-only access to the monitor manager field through its interface.
        /// </summary>
        public IMonitorManagerService MonitorService
        {
            get { return m_MonitorManagerService; }
        }

        public IMonitorTreeBuilderService TreeBuilderService
        {
            get { return m_MonitorBuilderService; }
            set { m_MonitorBuilderService = value; }
        }

        private ILiveTreeViewService LiveTreeService
        {
            get { return m_LiveTreeService; }
            set { m_LiveTreeService = value; }
        }

        private IRecordedTreeViewService RecordedTreeService
        {
            get { return m_RecordedTreeService; }
            set { m_RecordedTreeService = value; }
        }

        private IRecordedListViewService RecordedListService
        {
            get
            {
                return m_RecordedListService;
            }
            set
            {
                m_RecordedListService = value;
            }
        }

        private ILiveListViewService LiveListService
        {
            get
            {
                return m_LiveListService;
            }
            set
            {
                m_LiveListService = value;
            }
        }

        /// <summary>
        /// Looked up from this WorkItem on each access.
        /// </summary>
        public ITourManagerService TourService
        {
            get { return WorkItem.Services.Get<ITourManagerService>(); }
        }

        private ILiveSearchViewService LiveSearchViewService
        {
            get { return WorkItem.Services.Get<ILiveSearchViewService>(); }
            // The setter does nothing, so the assignment in AddServices has no effect. The getter
            // always asks the WorkItem.
            set { }
        }
        /// <summary>
        /// Has no setter. Each read asks this WorkItem for the search list service, which may give
        /// null.
        /// </summary>
        private ILiveListSearchService LiveSearchListService
        {
            get { return WorkItem.Services.Get<ILiveListSearchService>(); }
        }
        #endregion properties
    }
}
