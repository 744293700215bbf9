/*
 * Controls the investigation module's screen and sets up its toolbar buttons, views, services,
 * action conditions and sites tree. Run performs setup in a fixed order. LoadSites then fills the
 * sites tree by one of three paths, depending on whether multiple stores are supported and how
 * many sites exist. Tree-building methods called off the UI thread re-queue themselves onto
 * ReviewHelper's UI control. State is shared through WorkItem.RootWorkItem.State under the keys
 * "CurrentInvestigation", "Site" and "ApplicationMode". Shell events update the remembered tab and
 * workspace visibility only while the application is in INVESTIGATION mode.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.WinForms;
    using System.Linq;
    using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
    using Syravex.Video.Modules.InvestigationManagement.Condition;
    using Syravex.Video.Modules.InvestigationManagement.Entities;
    using Syravex.Video.Modules.InvestigationManagement.Services;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.VideoSolutions.Business.Common;
    using ApplicationMode = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode;


    public partial class InvestigationModuleController : WorkItemController
    {
        #region Private Fields
        private NGImageButton m_SaveButton;
        private ExtendedToolBarStrip m_ConnectToSiteToolBarStrip;
        private NGImageButton m_toolBarItemNewBinder;
        private NGImageButton m_toolBarItemDeleteBinder;
        private NGImageButton m_toolBarItemRevision;
        private NGImageButton m_toolBarItemViewAddAttachment;
        private NGImageButton m_toolBarItemViewDeleteAttachment;
        private NGImageButton m_toolBarItemSearchAddAttachment;
        private NGImageButton m_toolBarItemSearchDeleteAttachment;

        private InvestigationTabView m_InvestigationTabView;
        private InvestigationViewPaneView m_InvestigationViewPaneView;
        private InvestigationSearchResultsView m_InvestigationSearchResultsView;
        private InvestigationDetailsView m_InvestigationDetailsView;
        private InvestigationPaneView m_InvestigationPaneView;
        private InvestigationSearchView m_InvestigationSearchView;
        private InvestigationSearchPaneView m_InvestigationSearchPaneView;
        private NGImageButton m_ToolbarItemAddSite;
        private NGImageButton m_ToolbarItemRemoveSite;
        private NGImageButton m_ToolbarItemRemoveAllSites;
        /// <summary>
        /// Remembers whether the main bottom workspace was visible. It starts true and changes only
        /// through shellService_WorkSpaceVisibilityChanged while the mode is INVESTIGATION.
        /// </summary>
        private bool m_LastStateMainBottomWorkspace = true;
        private bool m_CloseApplicationOnSaveComplete = false;
        private bool m_LoginOnsaveCompleted = false;

        /// <summary>
        /// Journal edit privileges for current investigation and current user
        /// </summary>
        private InvestigationUserEditPrivileges m_CanEditInvestigation = InvestigationUserEditPrivileges.CanNotEdit;

        /// <summary>
        /// current selected attachment
        /// </summary>
        private object m_CurrentAttachment;

        /// <summary>
        /// Current context that description will be created
        /// </summary>
        private object m_CurrentDescriptionContext = null;
        private List<InvestigationTreeNode> m_SelectedNodeHierarchyList = null;

        /// <summary>
        ///  InvestigationImageIndex
        /// </summary>
        private InvestigationImageIndex m_InvestigationImageIndex;

        /// <summary>
        /// Tree Image Index
        /// </summary>
        private Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SiteImageIndex m_TreeSiteImages;

        /// <summary>
        /// Set in AddServices after the manager service is registered on the root WorkItem, so it
        /// is null until Run has reached that step.
        /// </summary>
        private IInvestigationManagerService m_InvService;

        private InvestigationListViewService m_InvestigationListViewService;

        private InvestigationSitesTreeViewService m_InvestigationSitesTreeViewService;

        private InvestigationSearchResultTopTreeService m_InvestigationSearchResultTopTreeService;

        private InvestigationSearchResultsBottomTreeService m_InvestigationSearchResultBottomTreeService;

        private ISitesManagerService m_SiteService;

        private ISitesTreeBuilderService m_sitesBuilderService;

        private IDateTimeManagerService m_DTService;

        private IAuthorizationManagerService m_AuthorizationManagerService;
        private IUserInformationService m_UserInformationService;

        private bool m_SearchHasData;

        #endregion

        #region Public - Properties
        /// <summary>
        /// Service for the Investigation Manager
        /// </summary>
        public IInvestigationManagerService InvService
        {
            get
            {
                // Returns null if read before Run has called AddServices.
                return m_InvService;
            }
        }

        /// <summary>
        /// CompositeUI injects the registered IUserInformationService through this setter when it
        /// builds the controller.
        /// </summary>
        [ServiceDependency]
        public IUserInformationService UserInformationService
        {
            get
            {                return m_UserInformationService;
            }
            set
            {
                m_UserInformationService = value;
            }
        }

        /// <summary>
        /// Service for the Authorization Manager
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

        public bool CanEditInvestigation
        {
            get
            {
                // True only when the privilege is anything other than CanNotEdit and an
                // investigation is open. For example, a non-CanNotEdit privilege with no current
                // investigation still gives false.
                return !(m_CanEditInvestigation == InvestigationUserEditPrivileges.CanNotEdit || CurrentInvestigation == null);
            }
        }

        /// <summary>
        /// Investigation Tree Image Index
        /// </summary>
        public InvestigationImageIndex InvestigationImageIndex
        {
            get { return m_InvestigationImageIndex; }
            set { m_InvestigationImageIndex = value; }
        }

        public NGImageButton SaveButton
        {
            get { return m_SaveButton; }
            set { m_SaveButton = value; }
        }

        public IReviewInvestigation CurrentInvestigation
        {
            get
            {
                // Read from the root WorkItem's state, which is shared across modules. The 'as'
                // cast yields null when the entry is null or holds a different type.
                return WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            }
        }

        public object CurrentAttachment
        {
            get { return m_CurrentAttachment; }
            set { m_CurrentAttachment = value; }
        }

        public object CurrentDescriptionContext
        {
            get { return m_CurrentDescriptionContext; }
        }

        public IActionCatalogService ActionCatalog
        {
            get
            {
                // Looked up on every access rather than cached in a field.
                return WorkItem.Services.Get<IActionCatalogService>();
            }
        }

        private InvestigationSiteTreeView m_InvestigationSiteTreeView
        {
            get
            {
                // The Contains check guards the indexer. The result is null when no smart part is
                // registered under that key or when it is not an InvestigationSiteTreeView.
                return (WorkItem.RootWorkItem.SmartParts.Contains("InvestigationSitesTreeView") ? WorkItem.RootWorkItem.SmartParts["InvestigationSitesTreeView"] as InvestigationSiteTreeView : null);
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Method called when the module is loaded.
        /// </summary>
        public override void Run()
        {
            // AddServices activates m_InvestigationSearchView in a workspace, so the views step
            // must leave that field set before AddServices runs. The action conditions are
            // registered last.
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            AddServices();
            RegisterActionConditions();
        }

        private void RegisterActionConditions()
        {
            // make sure the investigation should be saved before deleting the site
            IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
            // Ties the "RemoveSiteRequested" action to a condition built from this controller's
            // WorkItem. The catalog consults the condition before the action runs, so removal
            // checks the unsaved-investigation state first.
            actionCatalog.RegisterSpecificCondition("RemoveSiteRequested", new RemoveSiteRequestedUnSavedInvestigationActionCondition(WorkItem));
        }

        private void ExtendToolStrip()
        {
        }

        #endregion

        #region Public - Properties
        /// <summary>
        /// Toolbar button used to delete a binder from the Investigation.
        /// </summary>
        public NGImageButton ToolBarItemDeleteBinder
        {
            get { return m_toolBarItemDeleteBinder; }
            set { m_toolBarItemDeleteBinder = value; }
        }

        /// <summary>
        /// Toolbar button used to make a binder the current revision in the investigation
        /// </summary>
        public NGImageButton ToolBarItemRevision
        {
            get { return m_toolBarItemRevision; }
            set { m_toolBarItemRevision = value; }
        }

        /// <summary>
        /// Toolbar button to create a new binder in the currently open Investigation
        /// </summary>
        public NGImageButton ToolBarItemNewBinder
        {
            get { return m_toolBarItemNewBinder; }
            set { m_toolBarItemNewBinder = value; }
        }

        public ISitesManagerService SitesService
        {
            get
            {
                // Resolved from the WorkItem's services on each access. LoadSites reads it several
                // times in one call.
                return WorkItem.Services.Get<ISitesManagerService>();
            }
        }

        private IReviewSite LoginSite
        {
            get
            {
                // The site used for login, read from shared state. ExpandLoginSite reads SiteID
                // from it, so the "Site" entry must be set before any site-loading path runs.
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Load the sites when new sites are change or added
        /// </summary>
        private void LoadSites()
        {
            // Chooses one of three ways to fill the tree. Multi-store mode shows authorized
            // connected sites, a single-site system shows the login site, and otherwise root site
            // groups are shown filtered by authorized site IDs. Any exception is logged and shown
            // in a localized error box rather than passed to the caller.
            try
            {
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
                    // build the real tree node list   
                    IList<IReviewSiteGroup> siteGroups = SitesService.GetRootSiteGroups();

                    // A site is returned only if the user holds both of these privileges, matching
                    // the rule IsSiteAutorized uses for connected sites.
                    IReviewPrivilege[] privilegesToCheck = new IReviewPrivilege[] { ReviewPrivilegeTypes.Operations.InvestigationManagement, ReviewPrivilegeTypes.ReviewApplication };
                    IList<string> sitesIdList = AuthorizationService.GetAllSitesForPrivileges(privilegesToCheck);

                    AddSiteGroups(siteGroups, sitesIdList);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading sites."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool IsSiteAutorized(string siteid)
        {
            // A null site ID is treated as unauthorized without calling the authorization service.
            if (siteid == null)
                return false;

            // Requires Read on both InvestigationManagement and ReviewApplication. The &&
            // short-circuits, so the second check is skipped once the first fails.
            return AuthorizationService.HasPrivilegePermissions(siteid, ReviewPrivilegeTypes.Operations.InvestigationManagement, ReviewPermissions.Read)
                && AuthorizationService.HasPrivilegePermissions(siteid, ReviewPrivilegeTypes.ReviewApplication, ReviewPermissions.Read);
        }

        private void AddExplicitlyAddedSites()
        {
            // Off the UI thread, BeginInvoke queues this same method on the UI thread and returns
            // at once. The caller, such as LoadSites, therefore returns before the tree is filled,
            // and exceptions raised later are not caught by its try block.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler method = new GenericEventHandler(AddExplicitlyAddedSites);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(method);
                return;
            }

            IList<IReviewSiteInformation> connectedSites = SitesService.GetConnectedSites();
            // Keeps only connected sites whose SiteID passes IsSiteAutorized. ToList materializes
            // the result so each site is checked once, before the nodes are built.
            IList<IReviewSiteInformation> sitesList = connectedSites.Where(x => IsSiteAutorized(x.SiteID)).ToList();
            
            SiteTreeNode[] sitesNodes = m_sitesBuilderService.GetSiteNodes(sitesList, m_TreeSiteImages);

            if (sitesNodes != null && sitesNodes.Length > 0)
            {
                if (sitesNodes != null && sitesNodes.Length > 0)
                {
                    // The authorized site nodes are added as one batch. The login site is then
                    // selected and expanded if its node is among them.
                    m_InvestigationSitesTreeViewService.Add(null, sitesNodes, true);

                    ExpandLoginSite();

                    // Remove-all is enabled only when more than one node was added. With exactly
                    // one site the toolbar state is left unchanged.
                    if (sitesNodes.Length > 1)
                        SetToolbarRemoveAllSites(true);
                }
            }
        }

        private void AddLoginSite()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler method = new GenericEventHandler(AddLoginSite);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(method);
                return;
            }

            // In the single-site case, the site information comes from the parameterless call and
            // not from the connected-sites list, so no authorization filter is applied here.
            IReviewSiteInformation siteInfo = SitesService.GetSiteInformation();
            NGTreeNode siteNode = m_sitesBuilderService.GetSiteNode(siteInfo, m_TreeSiteImages);

            m_InvestigationSitesTreeViewService.Add(null, siteNode, true);
            ExpandLoginSite();
        }

        [EventSubscription("SiteAdded", ThreadOption.UserInterface)]
        public void OnSiteAdded(object sender, EventArgs<IReviewSiteInformation> args)
        {
            // Incoming sites are ignored while m_IsFirstLoad is set. Only sites added after that
            // point reach AddNewSite.
            if (!this.m_IsFirstLoad)
                AddNewSite(args.Data);
        }

        private void AddNewSite(IReviewSiteInformation siteInfo)
        {
            // Unlike the other tree methods, this one uses Invoke, so a background caller blocks
            // until the node is added. The subscription already requests the UI thread, so this
            // path matters only for other callers.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IReviewSiteInformation> method = new GenericEventHandler<IReviewSiteInformation>(AddNewSite);
                ReviewHelper.Instance.UISyncContextControl.Invoke(method, siteInfo);
                return;
            }

            // Sites the user may not read under both privileges are dropped without any message.
            if (IsSiteAutorized(siteInfo.SiteID))
            {
                NGTreeNode newSite = m_sitesBuilderService.GetSiteNode(siteInfo, m_TreeSiteImages, false);

                m_InvestigationSitesTreeViewService.Add(null, newSite, true);

                // Enables remove-all after a single added site, unlike AddExplicitlyAddedSites,
                // which needs more than one node.
                SetToolbarRemoveAllSites(true);
            }
        }

        private void AddSiteGroups(IList<IReviewSiteGroup> siteGroups, IList<string> authorizedSites)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewSiteGroup>, IList<string>> method = new GenericEventHandler<IList<IReviewSiteGroup>, IList<string>>(AddSiteGroups);
                // Re-queued asynchronously with both arguments captured. The lists must not change
                // before the UI thread runs the call.
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(method, siteGroups, authorizedSites);
                return;
            }

            ISitesTreeBuilderService sitesBuilder = WorkItem.Services.Get<ISitesTreeBuilderService>();
            // Builds one node per group from the authorized site ID list. Each returned node is
            // then added at the top level of the sites tree.
            NGTreeNode[] nodes = sitesBuilder.GetSiteGroupNodes(siteGroups, authorizedSites, m_TreeSiteImages, false); 
                     
            foreach (NGTreeNode node in nodes)
                m_InvestigationSitesTreeViewService.Add(null, node, true);
            
            ExpandLoginSite();
        }
       
        private void ExpandLoginSite()
        {
            // Finds the login site's node by its SiteID key. If the site is not in the tree,
            // nothing is selected or expanded.
            NGTreeNode loginSiteNode = m_InvestigationSitesTreeViewService.GetNodeByKey(LoginSite.SiteID);
            
            if (loginSiteNode != null)
            {
                m_InvestigationSitesTreeViewService.Select(loginSiteNode);
                ((TreeNodeAdv)loginSiteNode).ExpandAll();
                loginSiteNode.ExpandAllParents();
            }
        }
        #endregion

        #region Public - Methods

        #region Services

        private void AddServices()
        {
            // The condition gets its WorkItem before it is registered, so it has one when the
            // catalog first consults it.
            m_ExportInvestigationActionCondition.WorkItem = WorkItem;
            
            IActionCatalogService cmdService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
            cmdService.RegisterSpecificCondition("ExportInvestigationAction", m_ExportInvestigationActionCondition);

            
            // A new manager service is registered on the root WorkItem so other modules share it.
            // The lookup through this WorkItem's services then resolves that root registration.
            IInvestigationManagerService invService = new InvestigationManagerService();
            WorkItem.RootWorkItem.Services.Add<IInvestigationManagerService>(invService);
            m_InvService = WorkItem.Services.Get<IInvestigationManagerService>();

            m_DTService = WorkItem.Services.Get<IDateTimeManagerService>();
            m_SiteService = WorkItem.Services.Get<ISitesManagerService>();
            m_sitesBuilderService = WorkItem.Services.Get<ISitesTreeBuilderService>();

            // AddNew creates each tree or list service, registers it on the root under its
            // interface, and returns the concrete instance kept in the field.
            m_InvestigationSitesTreeViewService = WorkItem.RootWorkItem.Services.AddNew<InvestigationSitesTreeViewService, IInvestigationSitesTreeViewService>();
            m_InvestigationSearchResultTopTreeService = WorkItem.RootWorkItem.Services.AddNew<InvestigationSearchResultTopTreeService, IInvestigationSearchResultTopTreeService>();
                       
            // The search view is activated in the top results workspace between the top and bottom
            // tree service registrations.
            WorkItem.Workspaces["InvestigationSearchResultsTopWorkspace"].Activate(m_InvestigationSearchView);
            
            m_InvestigationSearchResultBottomTreeService = WorkItem.RootWorkItem.Services.AddNew<InvestigationSearchResultsBottomTreeService, IInvestigationSearchResultBottomTreeService>();
                          
            m_InvestigationListViewService = WorkItem.RootWorkItem.Services.AddNew<InvestigationListViewService, IInvestigationListViewService>();

            // Tree images and the recent-entity limit are set after all services exist.
            InitTreesImages();
            InitRecentFilter();
                 
            // Register shellservice events
            IShellLayoutViewService shellService = WorkItem.Services.Get<IShellLayoutViewService>();
            // The shell events are hooked only if the layout service is available. Without it, the
            // last tab and workspace state are never updated.
            if (shellService != null)
            {
                shellService.WorkSpaceVisibilityChanged += new GenericEventHandler<bool>(shellService_WorkSpaceVisibilityChanged);
                shellService.TabSelectedChanged += new GenericEventHandler<string>(shellService_TabSelectedChanged);                
            }
        }                   

        void shellService_TabSelectedChanged(string tabName)
        {
            // The cast unboxes the state entry, so "ApplicationMode" must hold an ApplicationMode
            // value; a missing entry throws here.
            ApplicationMode mode = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            if (mode == ApplicationMode.INVESTIGATION)
               m_LastSelectedTabName = tabName;
        }

        private void InitRecentFilter()
        {
            try
            {
                // If the setting cannot be read, the error is logged and m_RecentEntities keeps
                // its previous value.
                m_RecentEntities = ReviewSettings.Instance.GetInt("RecentEntitiesToDisplay");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        void shellService_WorkSpaceVisibilityChanged(bool t)
        {
            ApplicationMode mode = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            // Same mode check as the tab handler: visibility changes made in other modes leave the
            // remembered state alone.
            if(mode==ApplicationMode.INVESTIGATION)
            m_LastStateMainBottomWorkspace = t;
        }

        #endregion

        #region Extend Menu
        /// <summary>
        /// Win32 ShellExecute imported from shell32. The strings are marshaled as ANSI (LPStr), so
        /// characters outside the system code page are not passed through, and the nint return is
        /// pointer-sized.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern nint ShellExecute(nint hwnd,
                                                         [MarshalAs(UnmanagedType.LPStr)] string lpOperation,
                                                         [MarshalAs(UnmanagedType.LPStr)] string lpFile,
                                                         [MarshalAs(UnmanagedType.LPStr)] string lpParameters,
                                                         [MarshalAs(UnmanagedType.LPStr)] string lpDirectory,
                                                        int nShowCmd);
        #endregion
        #endregion
    }
}
