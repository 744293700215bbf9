/*
 * Builds and runs the Live mode of the shell on top of the Composite UI Application Block. Run
 * creates the panes and workspaces, then the menus and toolbar, then the on-demand services, a
 * preference, an action condition and keyboard commands, in that order. After start-up,
 * event-broker subscriptions drive the site tree. Sites are loaded at ApplicationStart and then
 * added, removed, logged in or out and refreshed, and each node's loading status moves between
 * Completed and HasUnloadedNodes so that a later selection starts a fresh load. Tree selection
 * fills the list view and sets the toolbar buttons. Tile events keep per-tile Play Live menu items
 * under keys built from the tile ID, and display events open live cameras in player tiles in two
 * phases. Many handlers re-post themselves to the UI thread through UISyncContextControl before
 * touching controls.
 */
#region Usings...

using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Diagnostics.CodeAnalysis;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Live.BusinessEntities;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syncfusion.Windows.Forms.Tools;
using ExtendedToolStripMenuItem = Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem;

#endregion Usings...
namespace Syravex.Video.Modules.Live
{
    /// <summary>
    /// As a WorkItemController, the class reaches everything through WorkItem or its RootWorkItem:
    /// services, commands, event topics, UI extension sites and workspaces. Site-wide items such as
    /// tool strips, LightItems and the "ApplicationMode" state live on the root, so other modules
    /// see them as well.
    /// </summary>
    public class LiveModuleController : WorkItemController
    {
        #region Data Members...

        #region Views...
        /// <summary>
        /// Created in ExtendMenu under the smart part ID "LiveTabView". It is pressed there only
        /// when this module is the first to set the application mode.
        /// </summary>
        private LiveTabView m_LiveTabView;

        /// <summary>
        /// SwitchToLiveView compares the left workspace's active smart part against this reference.
        /// It must therefore stay the same instance that AddViews shows in LeftMainWorkSpace.
        /// </summary>
        private LivePaneView m_LivePaneView;
        /// <summary>
        /// This pane and m_LiveSearchPaneView are both shown in LiveMainCenter. ShowLivePane and
        /// ShowSearchPane switch between them by reference comparison.
        /// </summary>
        private LiveViewPaneView m_LiveViewPaneView;
        private LiveSearchPaneView m_LiveSearchPaneView;
        readonly List<IReviewItem<IReviewSiteInformation>> m_Sites = new List<IReviewItem<IReviewSiteInformation>>();
        /// <summary>
        /// Filled lazily by LiveTreeViewServiceProp. Several handlers use the property and a few
        /// read this field directly, so the field is null until the property has been read once.
        /// </summary>
        private ILiveTreeViewService m_LiveTreeViewService;
        private ILiveListViewService m_LiveListViewService;
        /// <summary>
        /// The docked Play Live item in the Tools menu. ExtendMenu creates it, and
        /// OnSeletectedTileChangedEvent turns it on or off as the selected tile changes.
        /// </summary>
        private NGToolStripMenuItem m_PlayLiveMenuItem;
        /// <summary>
        /// Set in AddPreferencesValues. Before that it is null.
        /// </summary>
        private IPropertyService m_PropertyService;

        /// <summary>
        /// Every node-building and node-formatting call in this class passes this index to the
        /// sites builder. It is assigned only through the TreeSiteImages setter.
        /// </summary>
        private SiteImageIndex m_TreeSiteImages;
        private SiteImageIndex m_ListSiteImages;

        /// <summary>
        /// Replayed by OnApplicationStateChanged when Live becomes active again. It starts false,
        /// so if no visibility change was recorded in Live mode, the bottom main workspace is
        /// hidden on return.
        /// </summary>
        private bool m_LastStateMainBottomWorkspace;
        /// <summary>
        /// Kept empty until a tab change is seen in Live mode. While it is empty, the tab restore
        /// in OnApplicationStateChanged is skipped.
        /// </summary>
        private string m_LastSelectedTabName = string.Empty;

        /// <summary>
        /// Exists only when multi-store support is on, because only then does ExtendMenu call
        /// InitLiveToolBarStrip. Otherwise GetUIExtentionStripBar returns null.
        /// </summary>
        private ExtendedToolBarStrip m_ExtendedToolBarStrip;
        /// <summary>
        /// Created only in multi-store mode with manual adding enabled. Remove and Remove All need
        /// only multi-store mode.
        /// </summary>
        private NGImageButton m_ToolbarItemAddSite;
        private NGImageButton m_ToolbarItemRemoveSite;
        private NGImageButton m_ToolbarItemRemoveAllSites;

        /// <summary>
        /// A one-way gate. It becomes true either on the first call to
        /// OnLiveTreeNodeExpandingEvent, which that call then ignores, or in ExpandLoginSite when
        /// the login node is missing. Nothing in this class sets it back to false.
        /// </summary>
        private bool init;
        #endregion Views...
        #endregion Data Members...

        #region Services(interfaces usage should be preferred)

        /// <summary>
        /// Looked up from the work item's services on every read, so it returns whatever is
        /// registered at that moment, or null when nothing is.
        /// </summary>
        public IPlayerSynchronizationManagerService SynchronizationManagerService
        {
            get
            {
                return WorkItem.Services.Get<IPlayerSynchronizationManagerService>();
            }
        }



        /// <summary>
        /// Read on every access. It supplies the multi-store and manual-add flags, the site count,
        /// the connected sites and the login site used across this class.
        /// </summary>
        public ISitesManagerService SitesService
        { get { return WorkItem.Services.Get<ISitesManagerService>(); } }

        /// <summary>
        /// Builds tree nodes and node keys from site information. The key it returns from
        /// GetSiteNodeID is what GetNodeByKey searches for in ExpandLoginSite and
        /// OnBeforeSiteLogout.
        /// </summary>
        private ISitesTreeBuilderService SitesBuilder
        { get { return WorkItem.Services.Get<ISitesTreeBuilderService>(); } }

        public SiteImageIndex TreeSiteImages
        {
            get { return m_TreeSiteImages; }
            set { m_TreeSiteImages = value; }
        }

        public SiteImageIndex ListSiteImages
        {
            get { return m_ListSiteImages; }
            set { m_ListSiteImages = value; }
        }

        /// <summary>
        /// Used for the LiveVideo privilege list in LoadSites and for the two permission checks in
        /// AddNewSite.
        /// </summary>
        private IAuthorizationManagerService AuthorizationService
        { get { return WorkItem.Services.Get<IAuthorizationManagerService>(); } }


        /// <summary>
        /// Reads the root "Site" state with an as-cast, so any value that is not an IReviewSite
        /// comes back as null. Its SiteID is what keeps the login site out of removal in the
        /// context menu and on the toolbar.
        /// </summary>
        private IReviewSite LoginSite
        { get { return WorkItem.RootWorkItem.State["Site"] as IReviewSite; } }

        #endregion Services(interfaces usage should be preferred)

        #region Delegates...
        /// <summary>
        /// A delegate type for a parameterless call that returns a list of site information.
        /// </summary>
        public delegate IList<IReviewSiteInformation> GetSitesHandler();
        #endregion Delegates...

        #region Module Initializations...

        /// <summary>
        /// Order matters here. Views and workspaces must exist before the menus and toolbars are
        /// added to them, and services register on demand after that.
        /// </summary>
        public override void Run()
        {
            AddViews();
            // The progress values sum to 80 on the way: 5 six times in AddViews, 50 here, and so
            // on. They are steps toward the shell's load indicator.
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(50), WorkItem.RootWorkItem, PublicationScope.Global);
            // ExtendMenu reads the SitesService flags, so the sites manager service must already
            // be registered when Run is called. It may also set the root "ApplicationMode" state.
            ExtendMenu();
            ExtendToolStrip();
            // The tree, list, search and live services are registered only here, after the menus.
            // A lookup made earlier gets whatever the container holds, and the lazy getters keep
            // retrying while their field is null.
            AddServices();
            AddPreferencesValues();
            RegisterActionConditions();
            // Registered last, once the work item's commands and services are in place for the
            // command objects to use.
            RegisterKeyboardCommands();
        }

        /// <summary>
        /// Both command objects are built even when a service is missing. Each registration is
        /// skipped on its own when its service lookup returns null.
        /// </summary>
        private void RegisterKeyboardCommands()
        {
            IKeyboardManagerService keyboardService = WorkItem.Services.Get<IKeyboardManagerService>();
            Syravex.Video.Modules.Live.BusinessEntities.PlayLiveKeyboardCommand playlivecmd = new Syravex.Video.Modules.Live.BusinessEntities.PlayLiveKeyboardCommand(WorkItem);
            
            if (keyboardService != null)
                keyboardService.RegisterKeyboardCommand(playlivecmd);

            IUsbKeyboardManagerService usbKeyboardService = WorkItem.Services.Get<IUsbKeyboardManagerService>();
            PlayLiveUsbKeyboardCommand playliveusbcmd = new PlayLiveUsbKeyboardCommand(WorkItem);
            
            if(usbKeyboardService != null)
                usbKeyboardService.RegisterKeyboardCommand(playliveusbcmd);
        }

        #region Services...

        /// <summary>
        /// Caches the first non-null result. A null lookup is stored but changes nothing, because
        /// the field stays null and the next read asks the container again. AddServices registers
        /// the implementation on the root work item, and a CAB service lookup on a child work item
        /// also searches its parents.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        private ILiveTreeViewService LiveTreeViewServiceProp
        {
            get
            {
                if (m_LiveTreeViewService == null)
                {
                    m_LiveTreeViewService = WorkItem.Services.Get<ILiveTreeViewService>();
                }
                return m_LiveTreeViewService;
            }
        }

        /// <summary>
        /// Same lazy pattern as LiveTreeViewServiceProp. It is the list that tree selection and the
        /// context-menu and display handlers fill, clear and mark.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        private ILiveListViewService LiveListViewServiceProp
        {
            get
            {
                if (m_LiveListViewService == null)
                {
                    m_LiveListViewService = WorkItem.Services.Get<ILiveListViewService>();
                }
                return m_LiveListViewService;
            }
        }

        /// <summary>
        /// AddOnDemand registers a type mapping only. Each service object is created by the
        /// container the first time it is requested, not here. The shell events are hooked only
        /// when the layout service exists, so without it the remembered tab and workspace state
        /// keep their defaults.
        /// </summary>
        private void AddServices()
        {
            WorkItem.RootWorkItem.Services.AddOnDemand<Syravex.Video.Modules.Live.Services.LiveTreeViewService, ILiveTreeViewService>();
            WorkItem.RootWorkItem.Services.AddOnDemand<Syravex.Video.Modules.Live.Services.LiveListViewService, ILiveListViewService>();
            WorkItem.RootWorkItem.Services.AddOnDemand<Syravex.Video.Modules.Live.Services.LiveListSearchService, ILiveListSearchService>();
            WorkItem.RootWorkItem.Services.AddOnDemand<Syravex.Video.Modules.Live.Services.LiveSearchViewService, ILiveSearchViewService>();
            WorkItem.RootWorkItem.Services.AddOnDemand<Syravex.Video.Modules.Live.Services.LiveService, ILiveServiceContract>();
            IShellLayoutViewService shellService = WorkItem.Services.Get<IShellLayoutViewService>();
            if (shellService != null)
            {
                shellService.WorkSpaceVisibilityChanged += shellService_WorkSpaceVisibilityChanged;
                shellService.TabSelectedChanged += shellService_TabSelectedChanged;
            }
        }

        /// <summary>
        /// The tab and the bottom-workspace state are recorded only while in Live mode, so that
        /// OnApplicationStateChanged can restore them when the user returns.
        /// </summary>
        void shellService_TabSelectedChanged(string tabName)
        {
            // The state value is unboxed straight to ApplicationMode. By the time tab changes
            // arrive, ExtendMenu or an earlier module has already stored it.
            ApplicationMode applicationMode = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            if (applicationMode == ApplicationMode.Live)
            {
                m_LastSelectedTabName = tabName;
            }
        }
        /// <summary>
        /// The received flag is stored unchanged and later turned into a Show or Hide call on the
        /// bottom main workspace. Changes made outside Live mode are ignored, so they do not
        /// overwrite the Live layout.
        /// </summary>
        private void shellService_WorkSpaceVisibilityChanged(bool t)
        {
            ApplicationMode applicationMode = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            if (applicationMode == ApplicationMode.Live)
            {
                m_LastStateMainBottomWorkspace = t;
            }
        }
        #endregion Services...

        #region ActionCondition...

        /// <summary>
        /// The condition is registered under the "ChangeApplicationMode" action name. The action
        /// catalog can then consult this module when a mode change is checked.
        /// </summary>
        private void RegisterActionConditions()
        {
            IActionCatalogService actionCatalogService = WorkItem.Services.Get<IActionCatalogService>();
            LiveApplicationModeChangeActionCondition liveApplicationConditionCommand = new LiveApplicationModeChangeActionCondition(WorkItem);
            actionCatalogService.RegisterSpecificCondition("ChangeApplicationMode", liveApplicationConditionCommand);
        }

        #endregion ActinCondition...

        #region Preference...

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void AddPreferencesValues()
        {
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();

            if (!m_PropertyService.IsHeaderExist("Video Quality"))
            {
                m_PropertyService.AddHeaderItem("Video Quality",null,null);
            }

            // The choices are passed in list order. "Fast" is both the first entry and the default
            // value given to AddItem.
            List<string> interlaceMode = new List<string>();
            
            interlaceMode.Add("Fast");
            interlaceMode.Add("Full");
            interlaceMode.Add("None");

            // The last argument names the event topic linked to this preference item. The
            // description string is localized when the item is added.
            m_PropertyService.AddItem("Video Quality", "LiveDeInterLaceMode", "Live De-Interlacing Mode",
                interlaceMode, "Fast", ReviewLocalizationManager.Instance.LocalizeString("the de-interlacing algorithem being used in live mode"), "LiveInterlacingModeChangedEvent");
        }
        #endregion Preference...

        #region Initialize Views...

        /// <summary>
        /// Must run before AddToolbarButtons, because it registers the "LiveToolBarStrip" UI
        /// extension site on the root work item that the buttons are added to.
        /// </summary>
        private void InitLiveToolBarStrip()
        {
            m_ExtendedToolBarStrip =  WorkItem.SmartParts.AddNew<ExtendedToolBarStrip>();
            
            
            m_ExtendedToolBarStrip.BackColor = Color.Transparent;
            m_ExtendedToolBarStrip.LeftMargin = 0;
            m_ExtendedToolBarStrip.Location = new System.Drawing.Point(203, 0);
            m_ExtendedToolBarStrip.Name = "extendedToolBarStrip1";
            m_ExtendedToolBarStrip.Size = new System.Drawing.Size(217, 22);
            m_ExtendedToolBarStrip.Space = 3;
            m_ExtendedToolBarStrip.YPosition = 0;
            
            m_ExtendedToolBarStrip.RightToLeft = RightToLeft.Yes;

            // Registering on the root work item makes the strip reachable by site name from any
            // module, not only this work item.
            WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("LiveToolBarStrip", m_ExtendedToolBarStrip);
        }
        /// <summary>
        /// Each button goes through the same steps: it is built from three images for normal, hover
        /// and disabled, wrapped as a header item, added to the LiveToolBarStrip site, and has its
        /// Click event bound to a named command handled in this class.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Menu")]
        private void AddToolbarButtons()
        {
            // Add Site is offered only when manual adding is enabled. Remove and Remove All start
            // disabled and are enabled by selection and by the arrival of sites.
            if (SitesService.IsEnableAddSiteManually)
            {
                m_ToolbarItemAddSite = new NGImageButton("AddSite.png", "AddSite_Hover.png", "AddSite_Disable.png");
                m_ToolbarItemAddSite.Size = new Size(24, 24);
                m_ToolbarItemAddSite.Text = "AddSiteMenuHeader";
                m_ToolbarItemAddSite.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Add Site");

                ExtendedToolBarMenuItemWrapper extendedToolBarMenuItemwWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ToolbarItemAddSite, "AddSiteMenuHeader");
                WorkItem.RootWorkItem.UIExtensionSites["LiveToolBarStrip"].Add(extendedToolBarMenuItemwWrapper);

                // Click runs AddSiteCommand, which OnAddSite handles by publishing
                // AddSiteRequested.
                WorkItem.Commands["AddSiteCommand"].AddInvoker(m_ToolbarItemAddSite, "Click");
            }

            m_ToolbarItemRemoveSite = new NGImageButton("RemoveSite.png", "RemoveSite_Hover.png", "RemoveSite_Disable.png");
            m_ToolbarItemRemoveSite.Size = new Size(24, 24);
            m_ToolbarItemRemoveSite.Text = "RemoveSiteMenuHeader";
            m_ToolbarItemRemoveSite.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Remove Site");

            ExtendedToolBarMenuItemWrapper extendedToolBarMenuItemWrapper2 = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ToolbarItemRemoveSite, "RemoveSiteMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["LiveToolBarStrip"].Add(extendedToolBarMenuItemWrapper2);

            // Click runs RemoveSiteCommand, handled by OnRemoveSiteCommand. SetToolbarRemoveSite
            // turns the button on once a removable site is selected in the tree.
            WorkItem.Commands["RemoveSiteCommand"].AddInvoker(m_ToolbarItemRemoveSite, "Click");
            m_ToolbarItemRemoveSite.Enabled = false;

            m_ToolbarItemRemoveAllSites = new NGImageButton("RemoveAllSites.png", "RemoveAllSites_Hover.png", "RemoveAllSites_Disable.png");
            m_ToolbarItemRemoveAllSites.Size = new Size(24, 24);
            // This item shares the Text value of Remove Site, but it is wrapped under its own
            // header name.
            m_ToolbarItemRemoveAllSites.Text = "RemoveSiteMenuHeader";
            m_ToolbarItemRemoveAllSites.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Remove All Sites");

            ExtendedToolBarMenuItemWrapper extendedToolBarMenuItemRemoveAllWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ToolbarItemRemoveAllSites, "RemoveAllSitesMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["LiveToolBarStrip"].Add(extendedToolBarMenuItemRemoveAllWrapper);

            // Click runs the RemoveAllSites command. AddNewSite turns the button on, and
            // SiteRemoved turns it off again once the site count drops to one or zero.
            WorkItem.Commands["RemoveAllSites"].AddInvoker(m_ToolbarItemRemoveAllSites, "Click");
            m_ToolbarItemRemoveAllSites.Enabled = false;
        }

        /// <summary>
        /// Builds the strip and then fills it. Reversing these two calls would make
        /// AddToolbarButtons index a UI extension site that does not exist yet.
        /// </summary>
        void AddConnectToSiteToolBar()
        {
            InitLiveToolBarStrip();
            AddToolbarButtons();
        }

        private void ExtendMenu()
        {
            // The add/remove site toolbar exists only in multi-store mode. Otherwise the button
            // fields stay null, and the SetToolbar helpers check for that.
            if (SitesService.IsMultiStoreSupported)
            {
                AddConnectToSiteToolBar();
            }

            // The tab view goes to two places: the StatesBarStrip extension site and, when the
            // service exists, the shell's main toolbar.
            m_LiveTabView = WorkItem.SmartParts.AddNew<LiveTabView>("LiveTabView");
            ExtendedToolBarMenuItemWrapper baseToolMenu = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_LiveTabView, ReviewLocalizationManager.Instance.LocalizeString("Live"));
            WorkItem.RootWorkItem.UIExtensionSites["StatesBarStrip"].Add(baseToolMenu);
            IShellMainToolBarService shellmainToolbarService = WorkItem.RootWorkItem.Services.Get<IShellMainToolBarService>();
            if (shellmainToolbarService != null)
            {
                shellmainToolbarService.AddControl(m_LiveTabView);
            }
            // The first module to load sets the initial mode to Live and presses its tab. Modules
            // that load later find the state already set.
            if (WorkItem.RootWorkItem.State["ApplicationMode"] == null)
            {
                WorkItem.RootWorkItem.State["ApplicationMode"] = ApplicationMode.Live;
                m_LiveTabView.Press();
            }

            // This is the docked Play Live item. Tear-off players get their own copies in
            // AddTearOffPlayLiveToolsMenu, and the item's state follows the selected tile through
            // OnSeletectedTileChangedEvent.
            m_PlayLiveMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Play Live"));

            NGToolStripMenuItemCollection liveMenuItems = new NGToolStripMenuItemCollection();
            // If no shortcut can be resolved, the menu item falls back to having none instead of
            // failing start-up.
            try
            {
                m_PlayLiveMenuItem.Shortcut = ShortCutHelper.GetShortcut("LiveVideo");
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.Message);
                m_PlayLiveMenuItem.Shortcut = Shortcut.None;
            }
            liveMenuItems.Add(m_PlayLiveMenuItem);
            // The wrapper header is the plain "Tools". Tear-off copies use "Tools" plus the tile
            // ID so that RemoveTearOffPlayLiveToolsMenu can find its own wrapper.
            ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(liveMenuItems, "Tools");
            WorkItem.RootWorkItem.UIExtensionSites["TileTopBar"].Add(wrapper);
            // Clicking the item runs the PlayLive command, which OnPlayLive handles by falling
            // back to the workspace's selected tile.
            WorkItem.Commands["PlayLive"].AddInvoker(m_PlayLiveMenuItem, "Click");
           
        }
        #endregion Initialize Views...

        #endregion Module Initializations...

        #region Site Functionality

        #region Call ShellService

        #region SiteActions

        /// <summary>
        /// Only publishes the request, passing the incoming args through unchanged, and adds
        /// nothing to the tree. Tree nodes for new sites are added in AddNewSite, which runs on the
        /// SiteAdded event.
        /// </summary>
        [CommandHandler("AddSiteCommand")]
        public void OnAddSite(object sender, EventArgs args)
        {
            WorkItem.EventTopics["AddSiteRequested"].Fire(this, args, WorkItem, PublicationScope.Global);
        }
        /// <summary>
        /// Selections that are not site nodes, such as groups or cameras, are ignored. The refresh
        /// is published with work-item scope, and OnRefreshSiteCommand subscribes to that same
        /// topic.
        /// </summary>
        [CommandHandler("RefreshSite")]
        public void OnRefershSite(object sender, EventArgs args)
        {
            // This reads the field directly. It stays null until LiveTreeViewServiceProp has been
            // read at least once.
            SiteTreeNode siteTreeNode = m_LiveTreeViewService.SelectedNode as SiteTreeNode;
            if (siteTreeNode != null)
                WorkItem.EventTopics["LiveSiteRefresh"].Fire(this, new Infrastructure.Interface.EventArgs<NGTreeNode>(siteTreeNode), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Reached in two ways: from the tree context menu's Remove item, whose EventName is
        /// LiveSiteRemove, and from the toolbar command. Both act on the tree's current selection,
        /// not on the menu's sender.
        /// </summary>
        [EventSubscription("LiveSiteRemove")]
        [CommandHandler("RemoveSiteCommand")]
        public void OnRemoveSiteCommand(object sender, EventArgs args)
        {

            SiteTreeNode siteTreeNode = m_LiveTreeViewService.SelectedNode as SiteTreeNode;
            if (siteTreeNode != null)
            {
                String siteID = siteTreeNode.BaseData.SiteID;
                IActionCatalogService actionService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                // The action catalog decides whether the site may be removed now. Other modules
                // can refuse through conditions registered for RemoveSiteRequested. The tree node
                // is removed only later, when SiteRemoved is raised.
                if (actionService.CanExecute("RemoveSiteRequested",WorkItem.RootWorkItem,this,siteID))
                {
                    WorkItem.RootWorkItem.EventTopics["RemoveSiteRequested"].Fire(this, new Infrastructure.Interface.EventArgs<string>(siteID), WorkItem, PublicationScope.Global);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("unable to remove site while guard tour, export, unsaved investigaion, pattern recording or activity detection in progress. complete these operations and try again."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Applies the same per-site check as OnRemoveSiteCommand to every connected site after the
        /// first. Example: connected sites [A, B, C] with B blocked gives an error message for B
        /// and a RemoveSiteRequested for C, while A is left alone.
        /// </summary>
        [CommandHandler("RemoveAllSites")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public void OnRemoveAllSitesCommand(object sender, EventArgs args)
        {
           

            IList<IReviewSiteInformation> sites = SitesService.GetConnectedSites();
            // A count of 1 is treated the same as an empty list, because the only site at index 0
            // is kept.
            if (sites.Count > 1)
            {
                // Index 0 is skipped, so the first site that GetConnectedSites returns is never
                // removed. With one site or none, nothing happens. Each remaining site is checked
                // against the action catalog separately, so a blocked site shows the error and the
                // loop then goes on to the next site.
                for (int i = 1; i < sites.Count; i++)
                {

                    IReviewSiteInformation siteInfo = sites[i];
                    String siteID = siteInfo.SiteID;
                    IActionCatalogService actionService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                    if (actionService.CanExecute("RemoveSiteRequested", WorkItem.RootWorkItem, this, siteID))
                    {
                        WorkItem.RootWorkItem.EventTopics["RemoveSiteRequested"].Fire(this, new Infrastructure.Interface.EventArgs<string>(siteID), WorkItem, PublicationScope.Global);
                    }
                    else
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("unable to remove site while guard tour, export, unsaved investigaion, pattern recording or activity detection in progress. complete these operations and try again."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }

            }



        }

        [EventSubscription("LiveTreeNodeExpandingEvent", ThreadOption.UserInterface)]
        public void OnLiveTreeNodeExpandingEvent(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> args)
        {
            // For a null node or a node that is neither a site nor a group, both casts fail, the
            // group branch finds nothing, and the short-circuit && means Nodes is never read.
            IReviewItem<IReviewSiteInformation> siteTreeNode = args.Data as IReviewItem<IReviewSiteInformation>;
            // When Site Added to TreeView - Additional Event is arrived on TreeNodeExpanded event (we get TreeExpand of Login site)
            // We need to Skip TreeExpanded event as it causes the SearchListView to display Login site Content
            if (!init)
            {
                init = true;
                return;
            }
            // isReal repeats the earlier cast check. siteTreeNode is non-null only on this branch,
            // so it is safe to dereference here.
            bool isReal = args.Data is IReviewItem<IReviewSiteInformation>;
            if (isReal)
                WorkItem.EventTopics["LiveSiteExpaned"].Fire(sender, new Infrastructure.Interface.EventArgs<string>(siteTreeNode.Data.SiteID), WorkItem, PublicationScope.Global);
            else
            {
                IReviewItem<IReviewSiteGroup> siteGroupTreeNode = args.Data as IReviewItem<IReviewSiteGroup>;
                // A group node that is expanded has its children cleared rather than loaded. Empty
                // groups are left untouched.
                if (siteGroupTreeNode != null && args.Data.Nodes.Count > 0)
                    LiveTreeViewServiceProp.ClearChildren(args.Data);
            }
        }
        

        #endregion SiteActions

        /// <summary>
        /// Returns null unless multi-store mode created the strip in ExtendMenu.
        /// </summary>
        internal ExtendedToolBarStrip GetUIExtentionStripBar()
        {
            return m_ExtendedToolBarStrip;
        }

        #region SiteTreeView

        /// <summary>
        /// Runs on a background thread. LoadSites decides which case applies, and each case then
        /// re-posts its tree work to the UI thread.
        /// </summary>
        [EventSubscription("ApplicationStart", ThreadOption.Background)]
        public void OnLiveUICreated(object sender, EventArgs args)
        {
            LoadSites();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void LoadSites()
        {
            try
            {
                // Multi-store mode is checked first, so SiteCount matters only when it is off. One
                // site means the login site alone, and more sites load the group hierarchy.
                if (SitesService.IsMultiStoreSupported)
                {
                    AddExplicitlyAddedSites();
                }
                else if (SitesService.SiteCount == 1)
                {
                    AddLoginSite();
                }
                else
                {
                    IList<IReviewSiteGroup> siteGroups = SitesService.GetRootSiteGroups();
                    // Only the IDs of sites that grant the LiveVideo privilege are passed on,
                    // together with the root groups, to AddSiteGroups and from there to the tree
                    // builder.
                    IList<string> authorizedSites = AuthorizationService.GetAllSitesForPrivilege(ReviewPrivilegeTypes.Operations.LiveVideo);
                    AddSiteGroups(siteGroups, authorizedSites);
                }
                
            }
            catch (Exception exc)
            {

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading sites."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void AddExplicitlyAddedSites()
        {

            // The caller LoadSites runs on a background thread from ApplicationStart. This
            // re-posts asynchronously to the UI thread, so exceptions raised here no longer reach
            // LoadSites' catch.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                // The method re-posts itself. On the UI thread InvokeRequired is false, so the
                // second call goes down the else branch.
                GenericEventHandler getNodesBySites = AddExplicitlyAddedSites;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(getNodesBySites);
            }
            else
            {

                IList<IReviewSiteInformation> siteInformation = SitesService.GetConnectedSites();

                // Unlike AddLoginSite and AddSiteGroups, this path never fires LiveInitialized.
                SiteTreeNode[] siteTreeNodes = SitesBuilder.GetSiteNodes(siteInformation, m_TreeSiteImages);
                // When there are no connected sites, nothing is added and the login site is not
                // expanded.
                if (siteTreeNodes != null && siteTreeNodes.Length > 0)
                {
                    LiveTreeViewServiceProp.Add(null, siteTreeNodes, true);
                    ExpandLoginSite();
                }
            }
        }
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void AddLoginSite()
        {

            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler getNodesBySites = AddLoginSite;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(getNodesBySites);
            }
            else
            {

                // In single-site mode the only node comes from SitesService.GetSiteInformation. It
                // is added, then selected and expanded through ExpandLoginSite, and only after
                // that is LiveInitialized published.
                IReviewSiteInformation siteInformation = SitesService.GetSiteInformation();
                NGTreeNode siteTreeNode = SitesBuilder.GetSiteNode(siteInformation, m_TreeSiteImages, false);
                LiveTreeViewServiceProp.Add(null, siteTreeNode, true);
                ExpandLoginSite();
                WorkItem.EventTopics["LiveInitialized"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
        }
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void AddSiteGroups(IList<IReviewSiteGroup> siteGroups, IList<string> authorizedSites)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewSiteGroup>, IList<string>> getNodesBySitesGroup = AddSiteGroups;
                // The argument array must match the two-parameter delegate in order, groups first
                // and then authorized sites, for BeginInvoke to bind it.
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(getNodesBySitesGroup, new object[] { siteGroups, authorizedSites });
            }
            else
            {

                // Each group node is added separately, with the same null first argument as the
                // other top-level adds. The login site is searched for only after all groups are
                // in place.
                NGTreeNode[] siteTreeNodes = SitesBuilder.GetSiteGroupNodes(siteGroups, authorizedSites, m_TreeSiteImages, false);
                foreach (NGTreeNode siteTreeNode in siteTreeNodes)
                    LiveTreeViewServiceProp.Add(null, siteTreeNode, true);
                ExpandLoginSite();
                WorkItem.EventTopics["LiveInitialized"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
        }

        /// <summary>
        /// Selects and expands the login site's node, found by the builder's node key. When the
        /// node is missing, init is set at once. The expansion that the gate in
        /// OnLiveTreeNodeExpandingEvent exists to swallow then never happens, and the next real
        /// expansion is handled normally.
        /// </summary>
        private void ExpandLoginSite()
        {
            // The login site is the root work item's "Site" state.
            string node_key = SitesBuilder.GetSiteNodeID(LoginSite.SiteInformation);

            NGTreeNode siteNode = LiveTreeViewServiceProp.GetNodeByKey(node_key);
            if (siteNode != null)
            {
                LiveTreeViewServiceProp.Select(siteNode);
                siteNode.Expand();
                siteNode.ExpandAllParents();
            }
            else
                init = true;
        }

        /// <summary>
        /// Subscribed on the UI thread, yet AddNewSite still checks InvokeRequired. The same method
        /// is also its own marshaling target.
        /// </summary>
        [EventSubscription("SiteAdded", ThreadOption.UserInterface)]
        public void OnSiteAdded(object sender, Infrastructure.Interface.EventArgs<IReviewSiteInformation> args)
        {
            AddNewSite(args.Data);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void AddNewSite(IReviewSiteInformation siteInfo)
        {
            // Invoke is used here, not BeginInvoke, so the publishing thread blocks until the node
            // is added.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IReviewSiteInformation> getNodesBySites = AddNewSite;
                ReviewHelper.Instance.UISyncContextControl.Invoke(getNodesBySites,new object[]{siteInfo});
            }
            else
            {

                // A site appears only with read permission for both live video and the review
                // application. Otherwise the SiteAdded event is ignored, and Remove All stays in
                // its current state.
                bool hasPermissions = AuthorizationService.HasPrivilegePermissions(siteInfo.SiteID, ReviewPrivilegeTypes.Operations.LiveVideo, ReviewPermissions.Allow) 
                    && AuthorizationService.HasPrivilegePermissions(siteInfo.SiteID, ReviewPrivilegeTypes.ReviewApplication, ReviewPermissions.Allow);

                if (hasPermissions)
                {
                    // Builds one node per permitted site and adds it to the tree at the top level.
                    NGTreeNode siteTreeNode = SitesBuilder.GetSiteNode(siteInfo, m_TreeSiteImages, false);
                    LiveTreeViewServiceProp.Add(null, siteTreeNode, true);
                    // Turned on after every permitted addition, whatever the count. SiteRemoved is
                    // what turns it off again when at most one site is left.
                    SetToolbarRemoveAllSites(true); 
                }

            }
        }

        [EventSubscription("SiteAuthenticationFailed", ThreadOption.UserInterface)]
        public void OnSiteAuthenticationFailed(object sender, SiteAuthenticationFailedEventArgs args)
        {

            if (args.Site != null)
            {
                // The site ID itself is used as the lookup key. If no node matches, the event has
                // no effect.
                SiteTreeNode liveTreeNode = LiveTreeViewServiceProp.GetNodeByKey(args.Site.SiteID) as SiteTreeNode;
                if (liveTreeNode != null)
                {
                    // Leaves the node in the same state as OnSiteLoggedOut, offline and loaded
                    // with no children. A later OnSiteLoggedIn therefore restores its loading
                    // placeholder.
                    liveTreeNode.ConnectionStatus = SiteConnectionStatus.Disconnected;
                    liveTreeNode.LoadingStatus = NodeLoadingStatus.Completed;
                    SitesBuilder.FormatSiteNodeAppearance(liveTreeNode, liveTreeNode.Data, m_TreeSiteImages);
                    LiveTreeViewServiceProp.ClearChildren(liveTreeNode);
                }
            }
        }
        [EventSubscription("SiteLoggedIn", ThreadOption.UserInterface)]
        public void OnSiteLoggedIn(object sender, Infrastructure.Interface.EventArgs<string> args)
        {
            string siteID = args.Data;
            // Does nothing when the site has no node in the tree, for example a site refused in
            // AddNewSite for lack of permission.
            SiteTreeNode node = LiveTreeViewServiceProp.GetNodeByKey(siteID) as SiteTreeNode;
            if (node != null)
            {
                node.ConnectionStatus = SiteConnectionStatus.Connected;
                // Only a node in the Loaded state (offline, with its children cleared) gets a
                // loading placeholder back. A node that is already HasUnloadedNodes keeps its
                // existing placeholder, so no duplicate is added.
                if (node.LoadingStatus == NodeLoadingStatus.Completed)
                {
                    node.LoadingStatus = NodeLoadingStatus.HasUnloadedNodes;
                    LiveTreeViewServiceProp.AddLoadingNode(node);
                }
                // Called after the status fields change, so the appearance is built from the new
                // connection and loading values.
                SitesBuilder.FormatSiteNodeAppearance(node, node.Data, m_TreeSiteImages);
            }
        }
        [EventSubscription("SiteLoggedOut", ThreadOption.UserInterface)]
        public void OnSiteLoggedOut(object sender, Infrastructure.Interface.EventArgs<string> args)
        {
            string siteID = args.Data;
            SiteTreeNode node = LiveTreeViewServiceProp.GetNodeByKey(siteID) as SiteTreeNode;
            if (node != null)
            {
                // Logging out is the reverse of OnSiteLoggedIn. The node is marked Offline and
                // Loaded with no children, so a later login can detect it and re-add the
                // placeholder.
                node.ConnectionStatus = SiteConnectionStatus.Disconnected;
                node.LoadingStatus = NodeLoadingStatus.Completed;
                // The appearance is refreshed before the children are cleared, so the node already
                // shows as offline when its contents disappear.
                SitesBuilder.FormatSiteNodeAppearance(node, node.Data, m_TreeSiteImages);
                LiveTreeViewServiceProp.ClearChildren(node);
            }
        }
        #endregion SiteTreeView

        #region Context Menu...

        #region Site Actions
        /// <summary>
        /// Adds menu items to the tree service's shared context menu each time it opens. The
        /// EventName values match topics this class subscribes to: LiveSiteRefresh goes to
        /// OnRefreshSiteCommand and LiveSiteRemove goes to OnRemoveSiteCommand. Nodes that are not
        /// sites get no items.
        /// </summary>
        [EventSubscription("LiveTreeContextMenuOpening", ThreadOption.UserInterface)]
        public void OnLiveTreeContextMenuOpening(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> args)
        {
            SiteTreeNode site = args.Data as SiteTreeNode;
            if (site != null)
            {
                if (site.Data.IsVersionCompatible)
                {
                    ExtendedToolStripMenuItem refreshItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    refreshItem.CheckOnClick = true;
                    refreshItem.EventName = "LiveSiteRefresh";
                    refreshItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    LiveTreeViewServiceProp.ContextMenu.Items.Add(refreshItem);
                    // Remove is offered only in multi-store mode and never for the login site.
                    if (SitesService.IsMultiStoreSupported && site.Data.SiteID != LoginSite.SiteID)
                    {
                        ExtendedToolStripMenuItem removeItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Remove"));
                        removeItem.CheckOnClick = true;
                        removeItem.EventName = "LiveSiteRemove";
                        removeItem.Image = SkinManager.Instance.GetImage("RemoveSite.png");
                        LiveTreeViewServiceProp.ContextMenu.Items.Add(removeItem);
                    }
                }
                else
                {
                    // For incompatible versions, the only entry is a launcher that carries the
                    // site object as its Tag.
                    string siteVersion = site.Data.Version.ToString();
                    // The label joins the localized text and the site version with one space, for
                    // example "launch review" followed by the version string.
                    ExtendedToolStripMenuItem menuItem = new ExtendedToolStripMenuItem(string.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("launch review"), siteVersion));
                    menuItem.Tag = site.Data;
                    menuItem.CheckOnClick = true;
                    menuItem.EventName = "LaunchReviewLowerVersionEvent";
                    LiveTreeViewServiceProp.ContextMenu.Items.Add(menuItem);
                }
            }
        }
        #endregion
        #region LiveListContextMenu
        /// <summary>
        /// The list's menu offers Refresh or the launcher but never Remove, even in multi-store
        /// mode. Site removal is available only from the tree and the toolbar.
        /// </summary>
        [EventSubscription("LiveListContextMenuOpening", ThreadOption.UserInterface)]
        public void OnLiveListContextMenuOpening(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> args)
        {
            SiteTreeNode site = args.Data as SiteTreeNode;
            if (site != null)
            {
                if (site.Data.IsVersionCompatible)
                {
                    ExtendedToolStripMenuItem menuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    menuItem.CheckOnClick = true;
                    menuItem.EventName = "LiveSiteRefresh";
                    menuItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    LiveListViewServiceProp.ContextMenu.Items.Add(menuItem);
                }
                else
                {
                    string siteVersion = site.Data.Version.ToString();
                    ExtendedToolStripMenuItem menuItem = new ExtendedToolStripMenuItem(string.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("launch review"), siteVersion));
                    menuItem.Tag = site.Data;
                    menuItem.CheckOnClick = true;
                    menuItem.EventName = "LaunchReviewLowerVersionEvent";
                    LiveListViewServiceProp.ContextMenu.Items.Add(menuItem);
                }
            }
        }
        #endregion LiveListContextMenu...
        

        /// <summary>
        /// Off the UI thread the change is posted with BeginInvoke, so the caller returns before
        /// Enabled has changed.
        /// </summary>
        private void SetToolbarRemoveAllSites(bool isEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> setToolbarRemoveAllSites = SetToolbarRemoveAllSites;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(setToolbarRemoveAllSites, new object[] { isEnable });
            }
            else
            {

                if (m_ToolbarItemRemoveAllSites != null)
                {
                    m_ToolbarItemRemoveAllSites.Enabled = isEnable;
                }
            }
        }

        /// <summary>
        /// Same marshaling as SetToolbarRemoveAllSites. OnLiveTreeNodeSelected calls it twice in a
        /// row, and posted calls keep their order on the UI thread.
        /// </summary>
        private void SetToolbarRemoveSite(bool isEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> setToolbarRemoveSite = SetToolbarRemoveSite;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(setToolbarRemoveSite, new object[] { isEnable });
            }
            else
            {

                if (m_ToolbarItemRemoveSite != null)
                {
                    m_ToolbarItemRemoveSite.Enabled = isEnable;
                }
            }
        }


        #endregion Context Menu...

        #region ListView

        [EventSubscription("LiveTreeNodeSelected", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        public void OnLiveTreeNodeSelected(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> args)
        {
            try
            {
                // The list is cleared before the null check, so selecting nothing leaves an empty
                // list. The Remove Site button keeps whatever state it had before.
                LiveListViewServiceProp.Clear();
                if (args.Data == null)
                {
                    return;
                }

                // Remove Site is disabled first and re-enabled below only for a site node that is
                // not the login site. Group nodes and unloaded nodes leave it off.
                SetToolbarRemoveSite(false);
                // A first child that is an NGLoadingTreeNode marks a node whose contents have not
                // been fetched yet. The list shows a loading item and the expand path is run by
                // hand. That call passes through the init gate in OnLiveTreeNodeExpandingEvent, so
                // on the very first call it only sets init.
                if (args.Data.HasNodes && args.Data.Nodes[0] is NGLoadingTreeNode)
                {
                    LiveListViewServiceProp.Clear();
                    // The inner test repeats the outer one, so the second Clear and the loading
                    // path always run together.
                    if (args.Data.HasNodes && args.Data.Nodes[0] is NGLoadingTreeNode)
                    {
                        StartLoadingList();
                        OnLiveTreeNodeExpandingEvent(sender, new Infrastructure.Interface.EventArgs<NGTreeNode>(args.Data));
                    }
                }
                else
                {
                    // A group node fills the list with freshly built nodes: child groups first,
                    // then sites. The tree's own node objects are not reused.
                    IReviewItem<IReviewSiteGroup> group = args.Data as IReviewItem<IReviewSiteGroup>;
                    if (group != null)
                    {
                        ISitesTreeBuilderService treebuidler = WorkItem.Services.Get<ISitesTreeBuilderService>();
                        LiveListViewServiceProp.Clear();
                        foreach (IReviewSiteGroup group1 in group.Data.Groups)
                        {
                            NGTreeNode siteTreeNodes = treebuidler.GetSiteGroupNode(group1, m_TreeSiteImages);
                            LiveListViewServiceProp.Add(null, siteTreeNodes, false);
                        }
                        foreach (IReviewSiteInformation site in group.Data.Sites)
                        {
                            NGTreeNode siteTreeNodes = treebuidler.GetSiteNode(site, m_TreeSiteImages);
                            LiveListViewServiceProp.Add(null, siteTreeNodes, false);
                        }
                    }
                }

                // Reached after both branches. A site node that still shows its loading
                // placeholder also gets the button check.
                IReviewItem<IReviewSiteInformation> siteInformation = args.Data as IReviewItem<IReviewSiteInformation>;
                if ((siteInformation != null))
                {

                    // The login site can never be removed, so the button stays disabled while it
                    // is selected.
                    SetToolbarRemoveSite(siteInformation.BaseData.SiteID != LoginSite.SiteID);
                }


            }
            catch (Exception exc)
            {
                // Failures are only logged. The list may be left half filled, with no message
                // shown.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        /// <summary>
        /// A double-click on a site row selects the tree node with the same key. Rows that are not
        /// sites are ignored.
        /// </summary>
        [EventSubscription("LiveContentListItemDoubleClicked", ThreadOption.UserInterface)]
        public void OnDisplayLiveListViewItem(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> args)
        {
            IReviewItem<IReviewSiteInformation> reviewItem = args.Data as IReviewItem<IReviewSiteInformation>;
            if (reviewItem != null)
            {
                // Select appropriate site in Tree
                ISitesTreeBuilderService treeService = WorkItem.Services.Get<ISitesTreeBuilderService>();
                string resourceID = args.Data.Key;
                NGTreeNode nodetoSelect = LiveTreeViewServiceProp.GetNodeByKey(resourceID);
                if (nodetoSelect != null)
                {
                    LiveTreeViewServiceProp.Select(nodetoSelect);
                }

            }
        }
        /// <summary>
        /// Fills the list with the group's contents directly, without waiting for tree selection,
        /// and then selects the group's node in the tree by its ResourceID.
        /// </summary>
        [EventSubscription("LiveContentListGroupItemDoubleClicked", ThreadOption.UserInterface)]
        public void OnDisplayLiveListViewGroupItem(object sender, Infrastructure.Interface.EventArgs<ReviewGroupTreeNode> args)
        {
            IReviewItem<IReviewSiteGroup> reviewItem = args.Data as IReviewItem<IReviewSiteGroup>;
            if (reviewItem != null)
            {
                ISitesTreeBuilderService treebuidler = WorkItem.Services.Get<ISitesTreeBuilderService>();
                LiveListViewServiceProp.Clear();
                foreach (IReviewSiteGroup group1 in reviewItem.Data.Groups)
                {
                    NGTreeNode siteTreeNodes = treebuidler.GetSiteGroupNode(group1, m_TreeSiteImages);
                    LiveListViewServiceProp.Add(null, siteTreeNodes, false);
                }
                foreach (IReviewSiteInformation site in reviewItem.Data.Sites)
                {
                    NGTreeNode siteTreeNodes = treebuidler.GetSiteNode(site, m_TreeSiteImages);
                    LiveListViewServiceProp.Add(null, siteTreeNodes, false);
                }
                // Select appropriate site in Tree
                NGTreeNode nodetoSelect = LiveTreeViewServiceProp.GetNodeByKey(reviewItem.Data.ResourceID);
                LiveTreeViewServiceProp.Select(nodetoSelect);
            }
        }

        /// <summary>
        /// Shows a localized "Loading..." entry in the list until the site's contents arrive.
        /// </summary>
        private void StartLoadingList()
        {
            LiveListViewServiceProp.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
        }

        #endregion ListView

        #endregion Call ShellService

        #region Handles
        #region TearOffHandles...

        /// <summary>
        /// Only player tiles get a tear-off Tools menu. Failures are logged and also shown to the
        /// user.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        public void OnTearOffDisplayed(object sender, Infrastructure.Interface.EventArgs<IWorkspaceTile> args)
        {
            try
            {

                IPlayerTile player = args.Data as IPlayerTile;
                if (player != null)
                {
                    AddTearOffPlayLiveToolsMenu(player);
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Undoes AddTearOffPlayLiveToolsMenu when a torn-off tile returns to the workspace.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        public void OnTileTearOffReturned(object sender, Infrastructure.Interface.EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile player = args.Data as IPlayerTile;
                if (player != null)
                {
                    RemoveTearOffPlayLiveToolsMenu(player);
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Unlike the return path, closing also detaches the PlayLive invoker before dropping the
        /// stored item.
        /// </summary>
        [EventSubscription("TearOffClosing", ThreadOption.UserInterface)]
        public void OnTearOffClosing(object sender, Infrastructure.Interface.EventArgs<IWorkspaceTile> args)
        {
            IPlayerTile player = args.Data as IPlayerTile;

            if (player != null)
            {
                RemoveTearOffPlayLiveMenuItems(player);
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Tear")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
        private void RemoveTearOffPlayLiveMenuItems(IWorkspaceTile tearoff)
        {
            // This undoes the command invoker for the tear-off item before dropping it from Items,
            // so a closed tear-off can no longer trigger PlayLive.
            string name = "Play LiveTearOff" + tearoff.TileID;
            // The key is "Play LiveTearOff" followed by the tile ID, the same key
            // AddTearOffPlayLiveToolsMenu stores and UpdateTearOff reads. A tile whose ID is "A"
            // uses "Play LiveTearOffA".
            if (WorkItem.Items.Contains(name))
            {
                WorkItem.Commands["PlayLive"].RemoveInvoker(WorkItem.Items[name], "Click");
                WorkItem.Items.Remove(WorkItem.Items[name]);
            }
        }
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Tear")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
        private void RemoveTearOffPlayLiveToolsMenu(IPlayerTile player)
        {
            // The item is removed only when the tile's top-bar site still exists. The command
            // invoker is not detached here.
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                UIExtensionSite arg = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];
                // Looks for the wrapper whose HeaderName is "Tools" plus the tile ID, the name
                // given when the wrapper was created in AddTearOffPlayLiveToolsMenu. Other
                // wrappers in the tile's top bar are left alone.
                object objectValue = arg.Find(wrapper => wrapper is Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolBarMenuItemWrapper && ((Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolBarMenuItemWrapper)wrapper).HeaderName == "Tools" + player.TileID);

                if (objectValue != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(objectValue);
                }
              
                if (WorkItem.Items.Contains("Play LiveTearOff" + player.TileID))
                {
                    WorkItem.Items.Remove(WorkItem.Items.Get("Play LiveTearOff" + player.TileID));
                }
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Tear")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
        private void AddTearOffPlayLiveToolsMenu(IPlayerTile player)
        {
            NGToolStripMenuItemCollection liveMenuItems = new NGToolStripMenuItemCollection();
            NGToolStripMenuItem playLiveMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Play Live"));
            try
            {
                playLiveMenuItem.Shortcut = ShortCutHelper.GetShortcut("LiveVideo");
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.Message);
                playLiveMenuItem.Shortcut = Shortcut.None;
            }
            liveMenuItems.Add(playLiveMenuItem);

            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(liveMenuItems, "Tools" + player.TileID);
                WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(wrapper);
                WorkItem.Commands["PlayLive"].AddInvoker(playLiveMenuItem, "Click");
                // The enable rule matches the docked context menu. It is registered under the tile
                // ID so that removal on return or close can find it.
                playLiveMenuItem.Enabled = player.PlayMode == ContentType.MediaContent && !(player.PlayingItem is IReviewMediaBinderContent);
                WorkItem.Items.Add(playLiveMenuItem, "Play LiveTearOff" + player.TileID);
            }
        }
        #endregion TearOffHandles...
       
        /// <summary>
        /// Every opened player tile gets its context-menu item. Tear-off players also have their
        /// stored top-bar item updated.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnPlayerOpened(object sender, Infrastructure.Interface.EventArgs<ITile> e)
        {
            try
            {
                IPlayerTile player = e.Data as IPlayerTile;
                if (player != null)
                {

                    AddPlayerContextMenuItems(player);
                    if (player.IsTearOff)
                    {
                        UpdateTearOff(player);
                    }
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }
        /// <summary>
        /// Runs on a background thread and only removes the LightItems entry, so no control is
        /// touched from that thread.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.Background)]
        public void OnPlayerClosed(object sender, Infrastructure.Interface.EventArgs<ITile> e)
        {

            IPlayerTile player = e.Data as IPlayerTile;
            if (player != null)
            {
                RemovePlayerContextMenuItems(player);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for LaunchPlayerTile.")]
        private void UpdateTearOff(IPlayer player)
        {
            IWorkspaceTile tile = player as IWorkspaceTile;
            // The null check tests player, not tile, so a player that is not a workspace tile
            // would fail on tile.TileID.
            if (player != null)
            {
                // The item is stored under "Play LiveTearOff" plus the tile ID by
                // AddTearOffPlayLiveToolsMenu, which only runs when the tile's TileTopBar site
                // exists. Unlike the add path, this check ignores binder content.
                NGToolStripMenuItem mi = WorkItem.Items["Play LiveTearOff" + tile.TileID] as NGToolStripMenuItem;
                mi.Enabled = player.PlayMode == ContentType.MediaContent;
            }
        }
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        private void AddPlayerContextMenuItems(IPlayer player)
        {
            try
            {
                IWorkspaceTile tile = player as IWorkspaceTile;
                ExtendedToolStripMenuItem mi = null;
                object objectValue = player.PlayingItem;

                // Each tile's context menu item is cached under a key built from its tile ID, so
                // reopening a tile reuses the same item instead of adding a duplicate. The item is
                // removed when the tile closes.
                if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Play LiveTools" + tile.TileID))
                {
                    mi = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Play Live"));
                    mi.EventName = "PlayLiveEvent";
                    WorkItem.RootWorkItem.LightItems.Add("Play LiveTools" + tile.TileID, mi);
                }
                else
                {
                    mi = WorkItem.RootWorkItem.LightItems["Play LiveTools" + tile.TileID] as ExtendedToolStripMenuItem;
                }
                ToolStripMenuItem toolsMenu = WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tile.TileID].GetMenuItem(null, ReviewLocalizationManager.Instance.LocalizeString("Tools")) as ToolStripMenuItem;
                // The Contains test keeps a reopened tile from showing the cached item twice in
                // its Tools submenu.
                if (toolsMenu != null && mi != null && !toolsMenu.DropDown.Items.Contains(mi))
                {
                    toolsMenu.DropDown.Items.Add(mi);
                }
                // Set State of the Menu Item - Enabled/ Disabled If Digital Media or Graph/Barcodes is playing
                if (mi != null)
                {
                    // Play Live is offered only for media content that is not binder content.
                    mi.Enabled = player.PlayMode == ContentType.MediaContent && !(player.PlayingItem is IReviewMediaBinderContent);
                    mi.ShortcutKeys = ShortCutHelper.GetShortcutKeyForContextMenu("LiveVideo");
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // Unlike the other handlers, this catch shows the full exception text in a plain
                // MessageBox.
                MessageBox.Show(exc.ToString());
            }
        }
        /// <summary>
        /// Assigning an IPlayerTile to an IWorkspaceTile compiles only because IPlayerTile derives
        /// from IWorkspaceTile. The null check covers a null argument.
        /// </summary>
        private void RemovePlayerContextMenuItems(IPlayerTile player)
        {
            IWorkspaceTile tile = player;
            if (tile != null)
            {
                WorkItem.RootWorkItem.LightItems.Remove("Play LiveTools" + tile.TileID);
            }
        }
        #endregion Context Menu...
        #region SiteHandles

        [EventSubscription("SiteRemoved", ThreadOption.UserInterface)]
        public void OnSiteRemovedEvent(object sender, Infrastructure.Interface.EventArgs<string> args)
        {
            string siteID = args.Data;
            SiteRemoved(siteID);
        }

        /// <summary>
        /// The node is looked up through the class's own tree service but selected through the
        /// argument. The only caller passes that same service. The login site comes from
        /// SitesService.GetLoginSite, not from the root "Site" state.
        /// </summary>
        private void SetSelectionToRoot(ILiveTreeViewService recordedTreeViewService)
        {
            NGTreeNode node = LiveTreeViewServiceProp.GetNodeByKey(SitesService.GetLoginSite().SiteID);
            recordedTreeViewService.Select(node);
        }
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void SiteRemoved(string siteID)
        {
            // Invoke is synchronous, so the caller waits until the tree and search results are
            // updated.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> SiteRemovedBySiteIdDelegate = SiteRemoved;
                ReviewHelper.Instance.UISyncContextControl.Invoke(SiteRemovedBySiteIdDelegate, new object[] { siteID });


            }
            else
            {
                try
                {
                    // Remove the site node from the tree view.
                    NGTreeNode treeNode = LiveTreeViewServiceProp.GetNodeByKey(siteID);
                    if (treeNode != null)
                        LiveTreeViewServiceProp.Remove(treeNode);


                    // After any removal, selection moves back to the login site node. If that node
                    // cannot be found, Select receives null.
                    SetSelectionToRoot(LiveTreeViewServiceProp);

                    // Remove All is disabled once at most one site is left, which matches
                    // OnRemoveAllSitesCommand doing nothing in that case.
                    if (SitesService.SiteCount <= 1)
                    {
                        SetToolbarRemoveAllSites(false);

                    }
                    // Runs after the toolbar update and has its own try, so a failure here only
                    // logs its own message.
                    RemoveResultsForSite(siteID);
                }
                catch (Exception exc)
                {

                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }
            }
        }

        /// <summary>
        /// Only cameras, tours, maps and monitors belonging to the removed site are removed from
        /// the search results. Other node types stay. Matching nodes are collected first and
        /// removed afterwards, so the Nodes indexing is not disturbed while removing.
        /// </summary>
        private void RemoveResultsForSite(string siteID)
        {
            try
            {

                List<NGTreeNode> nodesToRemove = new List<NGTreeNode>();
                // Looks up the search service on each call and reads its Nodes by index. Removal
                // happens only after the scan has finished.
                ILiveListSearchService resultsListViewService = this.WorkItem.Services.Get<ILiveListSearchService>();

                // Example: the results hold camera A of site S1, tour B of S2, map C of S1 and a
                // node D of another type. Removing S1 collects A and C, and B and D stay.
                for (int i = 0; i < resultsListViewService.Nodes.Count; i++)
                {
                    if (resultsListViewService.Nodes[i] is ReviewTreeNode<IReviewCamera>)
                    {
                        if (((ReviewTreeNode<IReviewCamera>)resultsListViewService.Nodes[i]).BaseData.SiteID == siteID)
                        {
                            nodesToRemove.Add(resultsListViewService.Nodes[i]);
                        }
                    }
                    else if (resultsListViewService.Nodes[i] is ReviewTreeNode<IReviewTour>)
                    {
                        if (((ReviewTreeNode<IReviewTour>)resultsListViewService.Nodes[i]).BaseData.SiteID == siteID)
                        {
                            nodesToRemove.Add(resultsListViewService.Nodes[i]);
                        }

                    }
                    else if (resultsListViewService.Nodes[i] is ReviewTreeNode<IReviewMap>)
                    {
                        if (((ReviewTreeNode<IReviewMap>)resultsListViewService.Nodes[i]).BaseData.SiteID == siteID)
                        {
                            nodesToRemove.Add(resultsListViewService.Nodes[i]);
                        }

                    }
                    else if (resultsListViewService.Nodes[i] is ReviewTreeNode<IReviewMonitor>)
                    {
                        if (((ReviewTreeNode<IReviewMonitor>)resultsListViewService.Nodes[i]).BaseData.SiteID == siteID)
                        {
                            nodesToRemove.Add(resultsListViewService.Nodes[i]);
                        }

                    }
                }
                foreach (NGTreeNode node in nodesToRemove)
                {
                    resultsListViewService.Remove(node);
                }
            }
            catch
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error while Removing Search result for site:" + (siteID));
            }
        }


        #endregion SiteHandles

        #region PlayLive
        [EventSubscription("PlayLiveEvent", ThreadOption.UserInterface)]
        [CommandHandler("PlayLive")]
        public void OnPlayLive(object sender, EventArgs e)
        {
            // When the call comes from a tile context menu (PlayLiveEvent), the tile is carried in
            // the args. The command path falls back to the workspace's selected tile.
            Infrastructure.Interface.EventArgs<ITile> tileArgs = e as Infrastructure.Interface.EventArgs<ITile>;
            IWorkspaceTile tile = null;
            IPlayer player = null;
            if (tileArgs != null)
            {
                player = tileArgs.Data as IPlayer;


            }
            else
            {
                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                if (workSpaceService != null)
                {
                    tile = workSpaceService.SelectedTile;
                    player = tile as IPlayer;

                }
            }
            if (player != null)
            {
                // Live or other content fails this cast, so nothing switches. A recorded item
                // whose ContentItem is not a camera is skipped as well.
                IReviewRecordedMediaContent playingItem = player.PlayingItem as IReviewRecordedMediaContent;
                // Only a player showing recorded media switches. A recorded digital preset resumes
                // as the live preset rather than the whole camera. PlayLiveDoneEvent fires for any
                // player, even if nothing was switched.
                if (playingItem != null)
                {
                    IReviewCamera cameraItem = playingItem.ContentItem as IReviewCamera;
                    if (cameraItem != null)
                    {
                        ReviewLiveMediaContent reviewLiveMediaItem = null;
                        if (playingItem.DigitalPreset == null)
                        {
                            reviewLiveMediaItem = new ReviewLiveMediaContent(cameraItem);
                        }
                        else
                        {
                            reviewLiveMediaItem = new ReviewLiveMediaContent(playingItem.DigitalPreset);
                        }
                        // The same player switches to live, so the tile keeps its cell and
                        // workspace.
                        player.PlayLive(reviewLiveMediaItem);
                    }
                }
                WorkItem.EventTopics["PlayLiveDoneEvent"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
        }
        #endregion PlayLive


        #region ApplicationStateChanged...

        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnApplicationStateChanged(object sender, Infrastructure.Interface.StateChangedEventArgs<ApplicationMode> eArgs)
        {
            if (eArgs.NewValue != eArgs.OldValue)
            {
                // Restoring the tab and the bottom workspace happens only on an actual change into
                // Live.
                IShellLayoutViewService shelllayoutService = WorkItem.Services.Get<IShellLayoutViewService>();
                if (eArgs.NewValue == ApplicationMode.Live)
                {
                    if (!string.IsNullOrEmpty(m_LastSelectedTabName))
                    {
                        // ShowTabOnSelect is switched off while the tab is restored, so selecting
                        // it does not force the tab panel to show.
                        shelllayoutService.ShowTabOnSelect = false;
                        shelllayoutService.SelectedTabName = m_LastSelectedTabName;
                        shelllayoutService.ShowTabOnSelect = true;
                        
                    }
                    // Example: the bottom workspace was last hidden while in Live, or never
                    // changed there. The flag is false, so it is hidden again on return.
                    if (m_LastStateMainBottomWorkspace)
                        shelllayoutService.ShowBottomMainWorkSpace();
                    else
                        shelllayoutService.HideBottomMainWorkSpace();
                }
            }
            // The pane switch runs even when the old and new modes are equal, so the left
            // workspace is always re-activated on Live.
            if (eArgs.NewValue == ApplicationMode.Live)
            {
                // Runs the command that SwitchToLiveView handles, which activates m_LivePaneView
                // only when it is not already active.
                WorkItem.Commands["SwitchToLiveView"].Execute();
            }
        }


        #endregion ApplicationStateChanged...
        #endregion Handles

        #region Actions
        [CommandHandler("SwitchToLiveView")]
        public void SwitchToLiveView(object sender, EventArgs e)
        {
            // Activate is skipped when the pane is already active, so repeated mode events do not
            // re-activate the same smart part.
            if (WorkItem.Workspaces["LeftMainWorkSpace"].ActiveSmartPart != m_LivePaneView)
            {
                WorkItem.Workspaces["LeftMainWorkSpace"].Activate(m_LivePaneView);
            }
        }


        [CommandHandler("ShowLivePane")]
        public void SwitchToViewPane(object sender, EventArgs e)
        {
            // Brings the live view pane to the front of LiveMainCenter. AddViews showed both panes
            // there.
            if (WorkItem.Workspaces["LiveMainCenter"].ActiveSmartPart != m_LiveViewPaneView)
            {
                WorkItem.Workspaces["LiveMainCenter"].Activate(m_LiveViewPaneView);

            }
        }

        [CommandHandler("ShowSearchPane")]
        public void SwitchToSearchPane(object sender, EventArgs e)
        {
            // Brings the search pane to the front of LiveMainCenter, the counterpart of
            // ShowLivePane.
            if (WorkItem.Workspaces["LiveMainCenter"].ActiveSmartPart != m_LiveSearchPaneView)
            {
                WorkItem.Workspaces["LiveMainCenter"].Activate(m_LiveSearchPaneView);
            }
        }

        #endregion Actions

        #region Extesions...

        private void ExtendToolStrip()
        {
        }

        #endregion Extesions...

        #region UI Creation...

        /// <summary>
        /// Creates the "Default" workspace in "MainWorkSpace" only when the workspace service
        /// exists. Otherwise nothing is shown.
        /// </summary>
        private void AddWorkspaceView()
        {
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            if (workSpaceService != null)
            {
                workSpaceService.CreateAndShowNewWorkSpace("Default", "MainWorkSpace");
            }
        }
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void AddViews()
        {
            AddWorkspaceView();
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(5), WorkItem.RootWorkItem, PublicationScope.Global);
            m_LivePaneView = new LivePaneView();
            m_LivePaneView.Presenter = new LivePanePresenter();
            m_LivePaneView.Presenter.WorkItem = WorkItem;
            m_LivePaneView.RegisterWorkSpaces();

            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(5), WorkItem.RootWorkItem, PublicationScope.Global);
            m_LiveViewPaneView = new LiveViewPaneView();
            m_LiveViewPaneView.Presenter = new LiveViewPaneViewPresenter();
            m_LiveViewPaneView.Presenter.WorkItem = WorkItem;
            m_LiveViewPaneView.RegisterWorkSpaces();

            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(5), WorkItem.RootWorkItem, PublicationScope.Global);
            m_LiveSearchPaneView = new LiveSearchPaneView();
            m_LiveSearchPaneView.Presenter = new LiveSearchPaneViewPresenter();
            m_LiveSearchPaneView.Presenter.WorkItem = WorkItem;
            m_LiveSearchPaneView.RegisterWorkSpaces();
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(5), WorkItem.RootWorkItem, PublicationScope.Global);

            // Add LivePaneView to the left workspace
            WorkItem.Workspaces["LeftMainWorkSpace"].Show(m_LivePaneView);

            // In Live mode we need to show Mode Selector
            LiveModeSelector liveModeSelector = new LiveModeSelector();
            liveModeSelector.Presenter = new LiveModeSelectorPresenter();
            liveModeSelector.Presenter.WorkItem = WorkItem;
            WorkItem.Workspaces["LiveMainTop"].Show(liveModeSelector);

            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(5), WorkItem.RootWorkItem, PublicationScope.Global);
            // Both panes are shown in the same workspace. The Activate call below decides which
            // one is visible first.
            WorkItem.Workspaces["LiveMainCenter"].Show(m_LiveViewPaneView);
            WorkItem.Workspaces["LiveMainCenter"].Show(m_LiveSearchPaneView);


            // Activates the LiveViewPaneView
            WorkItem.Workspaces["LiveMainCenter"].Activate(m_LiveViewPaneView);

            // Add Filters to Bottom Panel
            WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(5), WorkItem.RootWorkItem, PublicationScope.Global);
            LiveFilterView liveFilterView = new LiveFilterView();
            liveFilterView.Presenter = new LiveFilterViewPresenter();
            liveFilterView.Presenter.WorkItem = WorkItem;
            // Each center pane gets its own filter view in its own bottom workspace: the live view
            // filter here, the search list filter next.
            WorkItem.Workspaces["LiveViewPaneBottomWorkspace"].Show(liveFilterView);

            LiveSearchListFilterView liveListFilterView = new LiveSearchListFilterView();
            liveListFilterView.Presenter = new LiveSearchListFilterViewPresenter();
            liveListFilterView.Presenter.WorkItem = WorkItem;
            WorkItem.Workspaces["LiveSearchPaneBottomWorkspace"].Show(liveListFilterView);

        }

        [EventSubscription("DisplayLiveCamera", ThreadOption.UserInterface)]
        [EventSubscription("DisplayLiveDigitalPreset", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        public void OnDisplayLiveCamera(object sender, EventArgs e)
        {
            // Cameras can be requested from a background thread. This re-posts asynchronously and
            // returns, so the caller does not wait for the tiles.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                EventHandler fnOpenCamera = OnDisplayLiveCamera;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(fnOpenCamera, new object[] { sender, e });
                return;
            }

            try
            {
                // The payload is expected to be DisplayEventArgs. Each entry pairs the item to
                // display with a dictionary of extension values read by string name.
                DisplayEventArgs Args = e as DisplayEventArgs;
                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                IPlayerService playerService = WorkItem.RootWorkItem.Services.Get<IPlayerService>();
                List<Control> ctls = new List<Control>();
                // Collects each player with its content. Nothing plays until PlayCameras runs
                // after the loop.
                Dictionary<IPlayer, ReviewLiveMediaContent> newLivePlayers = new Dictionary<IPlayer, ReviewLiveMediaContent>();

                ICamerasManagerService camerasManagerService = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();
                // Each entry is handled on its own. A failure for a camera or a serialized camera
                // shows a message and the loop goes on. For any other entry type the exception is
                // rethrown and aborts the whole batch, including PlayCameras.
                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> kp in Args.List)
                {
                    IReviewCamera newCamera = null;
                    IReviewDigitalPreset newDigitalPreset = null;
                    SerializedContent serializedCamera = null;
                    ReviewLiveMediaContent liveContent = null;
                    try
                    {
                        // A serialized entry is used only when the cameras manager service is
                        // present. Without it, liveContent stays null and the later property
                        // assignments throw.
                        if (kp.Key is SerializedContent)
                        {
                            // Camera Getting from serialized
                            if (camerasManagerService != null)
                            {
                                serializedCamera = kp.Key as SerializedContent;
                                if (String.IsNullOrEmpty(serializedCamera.DigitalPresetResourceID))
                                {
                                    liveContent = new ReviewLiveMediaContent(serializedCamera.ResourceID, serializedCamera.SiteID);

                                }
                                else
                                {
                                    liveContent = new ReviewLiveMediaContent(serializedCamera.ResourceID, serializedCamera.SiteID, serializedCamera.DigitalPresetResourceID);
                                }
                            }

                        }
                        else
                        {
                            // Both casts are tried on the same key, so exactly one of them, or
                            // neither, is non-null for a given entry.
                            newCamera = kp.Key as IReviewCamera;
                            newDigitalPreset = kp.Key as IReviewDigitalPreset;
                        }


                        IPlayerTile player = null;


                        // Makes the Player Tile
                        Cell cell = Cell.Empty;
                        string currentWspaceMode = null;
                        // If a non-player tile was given, such as an alert, it is closed and a
                        // cached player tile is shown in the same cell. The layout mode comes from
                        // WorkSpaceModeNameExtenstion, which is then required to be present.
                        if (kp.Value != null && kp.Value["TileExtenstion"] is IWorkspaceTile)
                        {
                            // We are passed a tile

                            if (kp.Value["TileExtenstion"] is IPlayerTile)
                            {
                                // This tile is a player tile
                                player = kp.Value["TileExtenstion"] as IPlayerTile;

                                // A maximised player is restored before it is reused, so the
                                // workspace layout stays consistent.
                                if (player.IsMaximazed)
                                {
                                    workSpaceService.UnMaximizeTile(player);
                                }
                            }
                            else
                            {
                                // This tile is not a player tile (most liley alert)

                                IWorkspaceTile tile = kp.Value["TileExtenstion"] as IWorkspaceTile;


                                // Create a player tile
                                player = playerService.GetPlayerTileFromCache();
                                // The old tile's cell is read before Close, because the new player
                                // is shown in that same cell afterwards.
                                cell = workSpaceService.GetTileLocation(tile);

                                tile.Close();

                                // Show player tile at location of old tile
                                workSpaceService.Show(player, cell, kp.Value["WorkSpaceModeNameExtenstion"].ToString());

                            }
                        }
                        else
                        {


                            // Without a tile, a player comes from the cache. It is shown at the
                            // given CellExtension cell, or Cell.Empty when none is given, and in
                            // the given workspace mode when present.
                            player = playerService.GetPlayerTileFromCache();

                            if (kp.Value != null && kp.Value["CellExtension"] != null)
                            {
                                cell = (Cell)kp.Value["CellExtension"];
                            }
                            if (kp.Value != null && kp.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                currentWspaceMode = kp.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            workSpaceService.Show(player, cell, currentWspaceMode);
                        }



                        // === View End ===

                        if (liveContent == null)
                        {
                            if (newCamera != null)
                            {
                                liveContent = new ReviewLiveMediaContent(newCamera);
                            }
                            else if (newDigitalPreset != null)
                            {
                                liveContent = new ReviewLiveMediaContent(newDigitalPreset);
                            }

                        }


                        // check task type
                        if (kp.Value != null && kp.Value["TaskExtension"] is string)
                        {
                            liveContent.ContentTaskID = kp.Value["TaskExtension"] as string;
                        }

                        if (kp.Value != null && kp.Value["TimeZoneModeExtension"] is ReviewTimeZoneMode)
                        {
                            liveContent.TimeZoneMode = (ReviewTimeZoneMode)kp.Value["TimeZoneModeExtension"];
                        }
                        // The overlay images and the images are set only together, when both
                        // extension values are Image arrays.
                        if (kp.Value != null && kp.Value["OverlayImagesExtension"] is Image[] && kp.Value["ImagesExtension"] is Image[])
                        {
                            liveContent.OverlayImages = kp.Value["OverlayImagesExtension"] as Image[];
                            liveContent.Images = kp.Value["ImagesExtension"] as Image[];

                        }

                        if (kp.Value != null && kp.Value["OverlayCaptionExtension"] is string)
                        {
                            liveContent.Caption = kp.Value["OverlayCaptionExtension"] as string;

                        }

                        // The player's host layout takes priority over any mode passed in. This
                        // value picks the tab that gets marked in the list.
                        if (player != null && player.WorkSpaceHost != null && !String.IsNullOrEmpty(player.WorkSpaceHost.LayoutView))
                        {
                            currentWspaceMode = player.WorkSpaceHost.LayoutView;
                        }

                        bool needMarking = false;
                        object o = null;



                        // Marking is the default. An entry is skipped only when NeedMarking is
                        // present and parses as false. A value that cannot be parsed also leaves
                        // needMarking false, so it skips marking as well.
                        if (kp.Value != null)
                        {
                            o = kp.Value["NeedMarking"];
                            if (o != null)
                            {
                                Boolean.TryParse(kp.Value["NeedMarking"].ToString(), out needMarking);
                            }
                        }

                        if (o == null || needMarking)
                        {
                            // The list marks the resource on the tab named for the workspace mode
                            // chosen above. That mode is the host's layout view when the player
                            // has one.
                            LiveListViewServiceProp.Mark(workSpaceService.GetWorkspaceTabName(currentWspaceMode), liveContent.ResourceId.ToString());
                        }




                        // Adding the same player twice throws ArgumentException, and this is
                        // reported as a failure for that entry.
                        newLivePlayers.Add(player, liveContent);
                    }
                    catch (Exception exc1)
                    {
                        if (newCamera != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open camera") + ": " + newCamera.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (serializedCamera != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open camera: " + serializedCamera.Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            throw;
                        }
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc1.ToString());
                    }
                }
                // instead of playing all cameras in one loop we divide it to 2 phases:
                // first create new Players/Tiles and present data at 1st loop
                // second phase - play all players
                PlayCameras(newLivePlayers);
            }
            catch (Exception exc)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open live."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }
        /// <summary>
        /// Plays the players in dictionary enumeration order, in a second pass after all tiles were
        /// placed in the loop of OnDisplayLiveCamera.
        /// </summary>
        private void PlayCameras(Dictionary<IPlayer, ReviewLiveMediaContent> list)
        {
            
            foreach (KeyValuePair<IPlayer, ReviewLiveMediaContent> kp in list)
            {
                kp.Key.PlayLive(kp.Value);
            }
            // The dictionary is cleared once every player has started. If PlayLive throws, the
            // remaining entries are not played.
            list.Clear();
        }
        #endregion UI Creation...

        #region View Event Handers
        [EventSubscription("OnSitesRefreshed", ThreadOption.UserInterface)]
        public void OnSitesRefreshed(object sender, Infrastructure.Interface.EventArgs<string> args)
        {
            // Subscribed for the UI thread, but it still checks and re-posts itself when another
            // thread calls it.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, Infrastructure.Interface.EventArgs<string>> sitesRefreshedDelegate = OnSitesRefreshed;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(sitesRefreshedDelegate, new object[] { sender, args });
                return;
            }

            string siteID = args.Data;
            SiteTreeNode siteTreeNode = LiveTreeViewServiceProp.GetNodeByKey(siteID) as SiteTreeNode;
            if (siteTreeNode != null)
            {
                // This handler serves OnSitesRefreshed. It marshals to the UI
                // thread and then refreshes the tree node whose key matches the site ID.
                OnRefreshSiteCommand(this, new Infrastructure.Interface.EventArgs<NGTreeNode>(siteTreeNode));
            }
        }


        [EventSubscription("SiteGroupsChanged", ThreadOption.UserInterface)]
        [EventSubscription("LiveSiteRefresh", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        public void OnRefreshSiteCommand(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> args)
        {
            try
            {
                SiteTreeNode siteTreeNode = args.Data as SiteTreeNode;

                if (siteTreeNode != null)
                {
                    // The order matters. The status goes back to HasUnloadedNodes and the loading
                    // placeholder is added before the camera cache is cleared and the node is
                    // reselected, so OnLiveTreeNodeSelected sees the placeholder and starts a
                    // fresh load.
                    siteTreeNode.LoadingStatus = NodeLoadingStatus.HasUnloadedNodes;
                    siteTreeNode.ConnectionStatus = SiteConnectionStatus.Connected;
                    LiveTreeViewServiceProp.ClearChildren(siteTreeNode);
                    LiveTreeViewServiceProp.AddLoadingNode(siteTreeNode);
                    SitesBuilder.FormatSiteNodeAppearance(siteTreeNode, siteTreeNode.Data, m_TreeSiteImages);
                    // Only the refreshed site's camera cache is cleared, and only when the cameras
                    // manager service is registered.
                    ICamerasManagerService cameraService = WorkItem.Services.Get<ICamerasManagerService>();
                    if (cameraService!= null)
                    {
                        cameraService.ClearCache(siteTreeNode.Data.SiteID);
                    }
                    // This re-runs selection handling on the refreshed node even if it was not
                    // selected, so the list shows the node's loading state.
                    OnLiveTreeNodeSelected(LiveTreeViewServiceProp, new Infrastructure.Interface.EventArgs<NGTreeNode>(siteTreeNode));
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while refreshing site."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Worked cases: a docked player on recorded media enables the item, a docked player on
        /// live or other content disables it, a tear-off leaves it unchanged, and a null or
        /// non-player tile disables it.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public void OnSeletectedTileChangedEvent(object sender, Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SelectedTileChangedEventArgs args)
        {
            try
            {

                IPlayerTile player = args.NewTile as IPlayerTile;
                if (player != null)
                {
                    IReviewLiveMediaContent playingItem = player.PlayingItem as IReviewLiveMediaContent;
                }
                // The main menu item is enabled only for a docked player showing recorded media.
                // Tear-off players leave it unchanged, because their own menus are handled in
                // UpdateTearOff and AddTearOffPlayLiveToolsMenu.
                if (player != null && !player.IsTearOff)
                {
                    // if the player is not playing live video
                    if (player.PlayingItem is IReviewRecordedMediaContent)
                    {
                        // we should enable "Play Live" menu item
                        m_PlayLiveMenuItem.Enabled = true;
                    }
                    else
                    {
                        m_PlayLiveMenuItem.Enabled = false;
                    }
                }

                if (player == null)
                {
                    m_PlayLiveMenuItem.Enabled = false;
                }


            }
            catch (Exception exc)
            {

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // The exception is logged and then rethrown, so failures reach the event broker.
                throw;
            }
        }

        [EventSubscription("BeforeSiteLogout", ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch any type of failure for WriteToLog.")]
        public void OnBeforeSiteLogout(object sender, Infrastructure.Interface.EventArgs<IReviewSiteInformation> e)
        {
            try
            {
                // Events may arrive on a background thread. This call re-posts itself
                // asynchronously to the UI thread and returns at once, so callers do not wait.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, Infrastructure.Interface.EventArgs<IReviewSiteInformation>> tmpde = OnBeforeSiteLogout;

                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(tmpde, new object[] { sender, e });
                    return;
                }
                IReviewSiteInformation site = e.Data;
                // The key comes from the builder's GetSiteNodeID, the same form ExpandLoginSite
                // uses, not from the raw site ID.
                String siteNodeKey = SitesBuilder.GetSiteNodeID(site);
                NGTreeNode siteTreeNode = LiveTreeViewServiceProp.GetNodeByKey(siteNodeKey);
                if (siteTreeNode != null)
                {
                    // The node is reset to the unloaded state before the site logs out, so its
                    // contents are fetched again when it is next expanded. Selection is dropped
                    // only if this node held it.
                    siteTreeNode.LoadingStatus = NodeLoadingStatus.HasUnloadedNodes;
                    LiveTreeViewServiceProp.ClearChildren(siteTreeNode);
                    LiveTreeViewServiceProp.AddLoadingNode(siteTreeNode);
                    // The node and all its descendants are collapsed, so only the placeholder
                    // child is left under a closed node.
                    siteTreeNode.CollapseAll();
                    if (siteTreeNode.IsSelected)
                    {
                        // The tree's selection is cleared only when it sat on this node. A
                        // selection elsewhere in the tree is kept.
                        LiveTreeViewServiceProp.Select(null);
                    }
                }

            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }
        #endregion View Event Handers
    }
}
