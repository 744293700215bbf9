/*
 * Builds the global settings screen: a Syncfusion group bar on the left whose items each host an
 * explorer panel, and a center panel that shows the editors for the chosen item. The constructor
 * checks administration permissions, wires managers and security component generators, shows only
 * the items the user is allowed to see, and queues a job that loads the logical tree. On first
 * activation PopulateViews attaches the explorers' navigation events and picks a starting item;
 * later activations refresh editors whose data went stale. Selecting an item, or a node in an
 * explorer, runs an Initialize*Navigation method that builds editors once behind a flag. A
 * Show*Panels method then swaps panelCenter's contents according to the node name stored in the
 * matching m_*PanelToShow field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Core.Tasks;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// UI for global settings workspace.
    /// 
    /// User can navigate between tabs by clicking on the gray buttons (the tabs).
    /// Each tab shows an explorer panel in the group bar and its editors in the center panel.
    /// </summary>
    public class GlobalSettingsWorkspace : Workspace
    {
        /// <summary>
        /// Sets Use only when the argument, lowercased, equals "use?"; a null argument throws from
        /// ToLower. None of the parameterless constructor's setup runs here, so no controls,
        /// managers or event handlers exist on this instance.
        /// </summary>
        public GlobalSettingsWorkspace(string use)
        {
            if (use.ToLower() == "use?")
                Use = true;
        }

        /// <summary>
        /// Consturctor.
        /// </summary>
        public GlobalSettingsWorkspace()
        {
            m_logger = GlobalLogManager.GetClassLogger();

            // The four permission flags are OR'ed into one mask for a single HasAnyPermission
            // check. Holding none of them hides the workspace, but construction still continues,
            // so the object is fully built either way.
            if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(
                    AdministrationPermission.Adaptor |
                    AdministrationPermission.Users |
                    AdministrationPermission.MultiSite |
                    AdministrationPermission.Logic))
                Display = false;

            // Creates the group bar, its eight items and the explorer panels; InitializeLabels and
            // InitializeExplorers both write to those controls, so this call must come first.
            InitializeComponent();

            // Sets m_name, which the LoadLogicalTreeJob below is built from, so it has to run
            // before the job is created.
            InitializeLabels();

            // The managers are fetched through static accessors and kept in fields for the rest of
            // the class; InitializeExplorers below needs m_globalSettingsManager to hand its
            // sub-managers to the explorer panels.
            m_globalSettingsManager = GlobalSettingsManager.GetInstance();
            m_userManager = UserManager.Instance;
            m_deviceManager = DeviceManager.GetInstance();
            m_intelliStreamManager = VirtualMatrixManager.GetInstance();
            // Both handlers only forward the change to m_userManager, and they are attached
            // whether or not the user tabs have ever been opened.
            m_intelliStreamManager.DataChanged += m_intelliStreamManager_DataChanged;
            m_globalSettingsManager.MultiSitesManager.EntityChanged += MultiSitesManager_EntityChanged;

            // Maps each ACL component type to a generator: cameras, monitors and output relays
            // draw on the device manager, tours and salvos on the virtual matrix manager, and maps
            // take no source.
            m_securityComponentsFactory = new SecurityComponentsFactory();

            m_securityComponentsFactory.RegisterGenerator(ACLPrivilegeTypes.Components.Camera, new CameraComponentGenerator(m_deviceManager));
            m_securityComponentsFactory.RegisterGenerator(ACLPrivilegeTypes.Components.Monitor, new MonitorComponentGenerator(m_deviceManager));
            m_securityComponentsFactory.RegisterGenerator(ACLPrivilegeTypes.Components.Tour, new TourComponentGenerator(m_intelliStreamManager));
            m_securityComponentsFactory.RegisterGenerator(ACLPrivilegeTypes.Components.Salvo, new SalvoComponentGenerator(m_intelliStreamManager));
            m_securityComponentsFactory.RegisterGenerator(ACLPrivilegeTypes.Components.Map, new MapComponentGenerator());
            m_securityComponentsFactory.RegisterGenerator(ACLPrivilegeTypes.Components.OutputRelay, new OutputRelayComponentGenerator(m_deviceManager));

            // Assigned only after all six generators are registered.
            m_userManager.ComponentFactory = m_securityComponentsFactory;

            InitializeExplorers();
            
            // Subscribed only after InitializeExplorers, so the SelectedItem assignment that
            // SetTitleBySelectedGroupBar may make there runs no tab-display code.
            groupElements.GroupBarItemSelected += groupElements_GroupBarItemSelected;

            List<IJob> jobs = new List<IJob>();

            // The one job loads the tree named by m_name, which is the localized workspace caption
            // set in InitializeLabels.
            LoadLogicalTreeJob loadStructureJob = new LoadLogicalTreeJob(m_name);
            jobs.Add(loadStructureJob);

            SetJobs(jobs.ToArray());
        }

        /// <summary>
        /// Passes the changed tree's name straight to the user manager.
        /// </summary>
        private void m_intelliStreamManager_DataChanged(string treeName)
        {
            m_userManager.OnIntelliStreamTreeChanged(treeName);
        }

        /// <summary>
        /// Passes the changed multi-site entity straight to the user manager.
        /// </summary>
        void MultiSitesManager_EntityChanged(object entity)
        {
            m_userManager.OnMultiSiteDataChanged(entity);
        }

        /// <summary>
        /// Titles the left panel after the item at SelectedItemIndex. When SelectedItemIndex and
        /// SelectedItem differ, the code logs both items as a hidden item having been skipped, then
        /// assigns SelectedItem its own value again.
        /// </summary>
        private void SetTitleBySelectedGroupBar()
        {
            // Both properties are compared as plain numbers and both are used below as indexes
            // into GroupBarItems.
            bool isSelected = groupElements.SelectedItemIndex == groupElements.SelectedItem;
            GroupBarItem item = groupElements.GroupBarItems[groupElements.SelectedItemIndex];
            titleBar.PanelTitle = item.Text;

            if (!isSelected)
            {
                m_logger.Debug(string.Format("GroupTab '{0}' was selected rather than '{1}' because it is not visible (probably because of user rights).",
                                        groupElements.GroupBarItems[groupElements.SelectedItemIndex].Text,
                                        groupElements.GroupBarItems[groupElements.SelectedItem].Text));
                groupElements.SelectedItem = groupElements.SelectedItem;
            }
        }
        private void InitializeLabels()
        {
            // m_name is set equal to the caption, so the tree job queued in the constructor loads
            // a tree named after the localized caption.
            m_caption = AssemblyStrings.UserInterface.GlobalSettings;
            m_name = m_caption;
            // Only the sessions item gets its text here; the other items take theirs from the
            // resources applied in InitializeComponent.
            m_sessionsTab.Text = AssemblyStrings.UserInterface.Sessions;

        }

        /// <summary>
        /// Gives the adaptor, multi-site and networking explorers their managers, tags items with
        /// the strings DoCommand("SelectTab") searches for, and sets visibility by permission:
        /// Adaptor for adaptors, networking, profiles, device capability and general settings;
        /// Users for users and sessions; MultiSite or Logic for multi-sites.
        /// </summary>
        private void InitializeExplorers()
        {
            // Initialize Adaptors explorer.
            m_adaptorExplorerPanel.Subject = m_globalSettingsManager.AdaptorManager;
            
            // Tag strings are the keys DoCommand("SelectTab", tag) compares against GroupBarItems,
            // so renaming one changes which name selects that item.
            AdaptorsTab.Tag = "AdaptorsTab";
            AdaptorsTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Adaptor);
            
            // Initialize Multi-site explorer.
            m_multiSitesExplorerPanel.Subject = m_globalSettingsManager.MultiSitesManager;

            MultiSitesTab.Tag = "MultiSitesTab";
            // Multi-sites is the one item shown for either of two permissions.
            MultiSitesTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.MultiSite) ||
                                    NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Logic);

            // Initialize networking explorer.
            m_networkingExplorerPanel.Subject = m_globalSettingsManager.NetworkingManager;
            
            NetworkingTab.Tag = "NetworkingTab";
            NetworkingTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Adaptor);

            // Initialize Video Profiles.
            ProfilesTab.Tag = "ProfilesTab";
            ProfilesTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Adaptor);

            // Initialize UserExplorer explorer.

            userManagementTab.Tag = "UsersTab";
            userManagementTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Users);

            // Initialize Sessions explorer.

            m_sessionsTab.Tag = "SessionsTab";
            m_sessionsTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Users);

            // Initialize Camera Tampering explorer.

            m_CTExplorerPanel.Tag = "DeviceCapabilityTab";
            DeviceCapabilityTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Adaptor);

            // Initialize Genenral Settings explorer.

            m_GSExplorerPanel.Tag = "GeneralSettingsTab";
            m_generalSettingsTab.Visible = NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.Adaptor);


            // Runs last, after every Visible flag is set, so the title and the hidden-item check
            // see the final visibility.
            SetTitleBySelectedGroupBar();
        }

        /// <summary>
        /// Hook up the explorers' navigation events and select the initial tab.
        /// This method is called only once, the first time the workspace is activated.
        /// </summary>
        private void PopulateViews()
        {
            // Set before anything else, so OnActivated never calls this method a second time, even
            // if a later line throws.
            m_workspaceInitialized = true;

            // Each handler stores the chosen node name in its m_*PanelToShow field and redraws
            // that item's center panel; users, adaptors and multi-sites get no handler here.
            m_globalSettingsManager.NetworkingManager.TreeSelectionChangedEvent += NetworkingManager_TreeSelectionChangedEvent;
            m_profilesExplorerPanel.NavLinkSelectedEvent += m_videoQualityExplorerPanel_NavLinkSelectedEvent;
            m_sessionsExplorerPanel.NavLinkSelectedEvent += m_sessionsExplorerPanel_NavLinkSelectedEvent;
            m_GSExplorerPanel.NavLinkSelectedEvent += m_generalExplorerPanel_NavLinkSelectedEven;
            m_CTExplorerPanel.NavLinkSelectedEvent += m_deviceCapabilityExplorerPanel_NavLinkSelectedEvent;

            // Users is the preferred first item when visible; otherwise the group bar keeps its
            // current selection and only the title is refreshed.
            if (userManagementTab.Visible)
                DoCommand("SelectTab", "UsersTab");
            else
                SetTitleBySelectedGroupBar();
        }

        /// <summary>
        /// Deactivation does nothing. The first activation builds the views; every later one
        /// refreshes data that went stale while the workspace was hidden.
        /// </summary>
        protected override void OnActivated(bool isActive)
        {
            if (isActive)
            {
                if (!m_workspaceInitialized)
                    PopulateViews();
                else
                    UpdateCurrentView();
            }
        }

        /// <summary>
        /// Check whether the visible group bar item requires update since it's data is not up-to-date.
        /// </summary>
        private void UpdateCurrentView()
        {
            // check if the user control is deferring the refresh of the page if so update it.
            Control currentControl = m_currentTab != null ? m_currentTab.Client : null;
            // m_currentTab.Client is the item's explorer panel, as set in InitializeComponent.
            // Before any item has been shown m_currentTab is null, the control is null and the is
            // test fails.
            if (currentControl is IDeferRefresh)
                ((currentControl as IDeferRefresh)).RefreshIfRequired();

            // Refresh every editor in the center panel whose data is obsolete before it is shown.
            ControlCenterEditor editorControl;
            // Only ControlCenterEditor children of panelCenter, i.e. the current item's editors,
            // are checked. Each obsolete one is updated and then has its flag cleared, so it is
            // not refreshed again until marked obsolete anew.
            foreach (Control ctrl in panelCenter.Controls)
            {
                editorControl = ctrl as ControlCenterEditor;
                if ((editorControl != null) && (editorControl.DataObsolete))
                {
                    m_logger.Info(string.Format("The view '{0}' required to be refreshed before user can see it again.", editorControl.Name));
                    editorControl.UpdateView();
                    editorControl.DataObsolete = false;
                }
            }
        }

        #region Workspace External API

        /// <summary>
        /// Switch to one of the group bar tabs.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="args"></param>
        public override void DoCommand(string command, object args)
        {
            // Commands other than the two handled here fall through and are ignored.
            switch (command)
            {
                case "SwitchAuthenticationMode":
                    {
                        SwitchAuthenticationMode();
                        break;
                    }
                case "SelectTab":
                    {
                        // A null or non-string args gives a null tag, which matches nothing
                        // because items with null tags are skipped.
                        string tag = args as string;
                        // SelectedItem is set to the count of visible items before the match, not
                        // to the match's position in GroupBarItems. Example with only Adaptor
                        // permission: Users and Sessions are hidden, so "NetworkingTab" at
                        // position 5 has Profiles, General and DeviceCapability visible before it
                        // and gets 3.
                        int visibleIndex = 0;
                        for (int i = 0; i < groupElements.GroupBarItems.Count; i++)
                        {
                            string itemTag = groupElements.GroupBarItems[i].Tag as string;
                            if (itemTag != null && itemTag == tag)
                            {
                                // A hidden match ends the search with the selection unchanged.
                                if (!groupElements.GroupBarItems[i].Visible)
                                    break;

                                groupElements.SelectedItem = visibleIndex;
                                return;
                            }

                            // Counting happens after the tag test, so the matched item itself is
                            // never counted.
                            if (groupElements.GroupBarItems[i].Visible)
                                ++visibleIndex;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Each part is rebuilt only when its tab has already been initialized; networking instead
        /// refreshes its explorer panel when it has not been built yet.
        /// </summary>
        private void SwitchAuthenticationMode()
        {
            // Networking hardening authentication mode affects the network component presentation, so we need
            // the re-initialize it.

            if (m_networkingInitialized)
                InitializeNetworkingNavigation(true);
            else
                m_networkingExplorerPanel.Refresh();

            // When the site display property in IC is set to false, the multi-site explorer has to be reinitalized.

            if (m_multiSitesInitialized)
                m_globalSettingsManager.MultiSitesManager.Initialize();

            // Multi-site authentication mode will also affect the users presentation.

            if (m_usersInitialized)
                m_UserExplorerPanel.Initialize(m_userManager, m_userEditorsPanelController);
        }

        #endregion


        /// <summary>
        /// The designer's component container is disposed only on explicit disposal; the base class
        /// then releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region tabs initialization

        /// <summary>
        /// Runs once. The flag is set before the work, so if AdaptorManager.Initialize throws, the
        /// error is published and later visits do not retry it; the controller already exists by
        /// then.
        /// </summary>
        private void InitializeAdaptorsNavigation()
        {
            if (!m_adaptorsInitialized)
            {
                m_adaptorsInitialized = true;

                m_adaptorController = new AdaptorController();
                m_adaptorController.Dock = DockStyle.Fill;
                m_adaptorController.Subject = m_globalSettingsManager.AdaptorManager;

                try
                {
                    m_globalSettingsManager.AdaptorManager.Initialize();
                }
                catch (Exception ex)
                {
                    // PublishNow reports the exception for this control instead of rethrowing, so
                    // the Show method that called this still fills the center panel.
                    UIExceptionManager.PublishNow(this, ex);
                }
            }
        }

        /// <summary>
        /// The explorer and the controller are both wired to the same manager before the manager
        /// loads its data.
        /// </summary>
        private void InitializeMultiSitesNavigation()
        {
            if (!m_multiSitesInitialized)
            {
                m_multiSitesInitialized = true;
                m_multiSitesPanelController = new MultiSitesPanelController();
                m_multiSitesPanelController.Dock = DockStyle.Fill;
                m_multiSitesExplorerPanel.Initialize(m_globalSettingsManager.MultiSitesManager, m_multiSitesPanelController);
                m_multiSitesPanelController.Initialize(m_globalSettingsManager.MultiSitesManager);

                try
                {
                    m_globalSettingsManager.MultiSitesManager.Initialize();
                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex);
                }
            }
        }

        /// <summary>
        /// With reinitialize true, four new editors are created even after the first build;
        /// SwitchAuthenticationMode uses this to rebuild them after a mode change.
        /// </summary>
        private void InitializeNetworkingNavigation(bool reinitialize)
        {
            if (!m_networkingInitialized || reinitialize)
            {
                m_networkingInitialized = true;
                m_networkingInfrastructureTabs = new NetworkingInfrastructureTabs();
                m_networkingInfrastructureTabs.Dock = DockStyle.Fill;
                m_networkingNTPServerTabs = new NetworkingNTPServerTabs();
                m_networkingNTPServerTabs.Dock = DockStyle.Fill;
                m_networkingMailServerTabs = new NetworkingMailServerTabs();
                m_networkingMailServerTabs.Dock = DockStyle.Fill;
                m_networkingQoSTabs = new NetworkingQOS_Tabs();
                m_networkingQoSTabs.Dock = DockStyle.Fill;

                m_networkingInfrastructureTabs.Subject = null;
                m_networkingNTPServerTabs.Subject = null;
                m_networkingMailServerTabs.Subject = null;

                m_networkingInfrastructureTabs.Subject = m_globalSettingsManager.NetworkingManager;
                m_networkingNTPServerTabs.Subject = m_globalSettingsManager.NetworkingManager;
                m_networkingMailServerTabs.Subject = m_globalSettingsManager.NetworkingManager;
                m_networkingQoSTabs.Subject = m_globalSettingsManager.NetworkingManager;

                try
                {
                    m_globalSettingsManager.NetworkingManager.Initialize();
                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex);
                }
            }
        }

        /// <summary>
        /// The schedule browser docks to the top and the schedule editor fills the rest; both share
        /// the ScheduleManager.
        /// </summary>
        private void InitializeVideoProfilesNavigation()
        {
            if (!m_videoProfilesInitialized)
            {
                m_videoProfilesInitialized = true;

                m_videoQualityStandardsTabs = new VideoQualityStandardsTabs(m_globalSettingsManager);
                m_videoQualityStandardsTabs.Dock = DockStyle.Fill;

                m_videoQualityStandardsTabs.GlobalSettingsManager = m_globalSettingsManager;

                m_scheduleBrowserPanel = new ScheduleBrowserPanel();
                m_scheduleBrowserPanel.Dock = DockStyle.Top;

                m_scheduleEditorPanel = new ScheduleEditorPanel();
                m_scheduleEditorPanel.Dock = DockStyle.Fill;

                m_scheduleBrowserPanel.Subject = m_globalSettingsManager.ScheduleManager;

                m_scheduleEditorPanel.Subject = m_globalSettingsManager.ScheduleManager;
            }
        }

        /// <summary>
        /// The explorer is initialized with the controller it drives; SwitchAuthenticationMode
        /// repeats only the explorer step.
        /// </summary>
        private void InitializeUsersNavigation()
        {
            if (!m_usersInitialized)
            {
                m_usersInitialized = true;

                m_userEditorsPanelController = new EditorsPanelController();
                m_userEditorsPanelController.Dock = DockStyle.Fill;
                m_UserExplorerPanel.Initialize(m_userManager, m_userEditorsPanelController);
                m_userEditorsPanelController.Initialize(m_userManager);
            }
        }

        /// <summary>
        /// Creates the tampering editor on first use; ShowDeviceCapabilityPanels calls this
        /// together with InitializeMDNavigation.
        /// </summary>
        private void InitializeCTNavigation()
        {
            if (!m_ctInitialized)
            {
                m_ctInitialized = true;

                m_CTEditorPanel = new CameraTamperingTabs();
                m_CTEditorPanel.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Creates the motion detection editor on first use, alongside the tampering editor.
        /// </summary>
        private void InitializeMDNavigation()
        {
            if (!m_mdInitialized)
            {
                m_mdInitialized = true;

                m_MDEditorPanel = new MotionDetectionTabs();
                m_MDEditorPanel.Dock = DockStyle.Fill;

            }
        }

        /// <summary>
        /// All five general settings editors are created together on the first visit, whichever one
        /// is shown.
        /// </summary>
        private void InitializeGSNavigation()
        {
            if (!m_gsInitialized)
            {
                m_gsInitialized = true;

                m_PTZSettingsPanel = new PTZSettingsTabs();
                m_PTZSettingsPanel.Dock = DockStyle.Fill;

                m_playbackOptionsPanel = new PlaybackOptionsEditor();
                m_playbackOptionsPanel.Dock = DockStyle.Fill;

                m_recorderThroughputPanel = new RecorderThroughputTabs();
                m_recorderThroughputPanel.Dock = DockStyle.Fill;

                m_recordingOptionsPanel = new RecordingOptionsEditor();
                m_recordingOptionsPanel.Dock = DockStyle.Fill;

                m_alarmNotificationsPanel = new AlarmNotificationsEditor();
                m_alarmNotificationsPanel.Dock = DockStyle.Fill;

            }
        }

        /// <summary>
        /// All three session editors are bound to the same AppSessionManager.
        /// </summary>
        private void InitializeSessionsNavigation()
        {
            if (!m_sessionsInitialized)
            {
                m_sessionsInitialized = true;

                m_sessionsEditor = new UserSessionsEditorPanel();
                m_sessionsEditor.Dock = DockStyle.Fill;

                m_devicesEditor = new DeviceNotificationsEditorPanel();
                m_devicesEditor.Dock = DockStyle.Fill;

                m_sessionsGeneralSettings = new UserSessionsGeneralSettings();
                m_sessionsGeneralSettings.Dock = DockStyle.Fill;
                m_sessionsGeneralSettings.SetBackColor(System.Drawing.Color.FromArgb(255, 198, 204, 218));

                m_sessionsEditor.AppSessionManager = m_globalSettingsManager.AppSessionManager;
                m_devicesEditor.AppSessionManager = m_globalSettingsManager.AppSessionManager;
                m_sessionsGeneralSettings.AppSessionManager = m_globalSettingsManager.AppSessionManager;

            }
        }

        #endregion


        #region Panels display


        /// <summary>
        /// Every Show*Panels method follows this order: suspend layout, build the editors once, set
        /// the help topic, record the current item, replace panelCenter's contents, resume layout.
        /// </summary>
        private void ShowAdaptorsPanels()
        {
            StartUpdatePanels();
            InitializeAdaptorsNavigation();
            HelpID = "1500 - Adaptors";
            m_currentTab = AdaptorsTab;
            panelCenter.Controls.Clear();
            panelCenter.Controls.Add(m_adaptorController);
            EndUpdatePanels(); ;
        }

        private void ShowMultiSitesPanels()
        {
            StartUpdatePanels();
            InitializeMultiSitesNavigation();
            HelpID = "1400 - MultiSites Tab";

            if (m_currentTab == MultiSitesTab)
                return;

            m_currentTab = MultiSitesTab;
            panelCenter.Controls.Clear();
            panelCenter.Controls.Add(m_multiSitesPanelController);
            // Keeps the explorer's selection on the node named by m_multiSitesPanelToShow, which
            // holds MULTISITES_CURRENTSITE.
            m_multiSitesExplorerPanel.EnsureSelectedNode(m_multiSitesPanelToShow);
            EndUpdatePanels(); ;
        }

        private void ShowNetworkingPanels()
        {
            StartUpdatePanels();
            InitializeNetworkingNavigation(false);
            HelpID = "1300 - Networking";
            m_currentTab = NetworkingTab;

            panelCenter.Controls.Clear();
            // Picks one of four editors by comparing the stored node name with the
            // NetworkingManager constants; a name matching none leaves the center panel empty.
            if (m_networkingPanelToShow == NetworkingManager.INFRASTRUCTURE)
                panelCenter.Controls.Add(m_networkingInfrastructureTabs);
            else if (m_networkingPanelToShow == NetworkingManager.TIMESYNCHRONIZATION)
                panelCenter.Controls.Add(m_networkingNTPServerTabs);
            else if (m_networkingPanelToShow == NetworkingManager.MAILSERVER)
                panelCenter.Controls.Add(m_networkingMailServerTabs);
            else
                if (m_networkingPanelToShow == NetworkingManager.QOS)
                    panelCenter.Controls.Add(m_networkingQoSTabs);
            EndUpdatePanels(); ;
        }

        private void ShowProfilesPanels()
        {
            StartUpdatePanels();
            InitializeVideoProfilesNavigation();
            HelpID = "1200 - Video Quality Profiles";
            m_currentTab = ProfilesTab;

            panelCenter.Controls.Clear();
            // Any node name other than the two profile constants leaves the center panel empty.
            if (m_profilesPanelToShow == ProfilesExplorerPanel.GENERALPROFILES)
            {
                panelCenter.Controls.Add(m_videoQualityStandardsTabs);
            }
            else if (m_profilesPanelToShow == ProfilesExplorerPanel.COVERAGEPROFILES)
            {
                // A new Splitter is made on each visit, since panelCenter was just cleared.
                // WinForms docks the last-added control first, so the browser takes the top, the
                // splitter sits under it, and the editor added first fills what remains.
                Splitter splitter = new Splitter();
                splitter.Dock = DockStyle.Top;
                panelCenter.Controls.Add(m_scheduleEditorPanel);
                panelCenter.Controls.Add(splitter);
                panelCenter.Controls.Add(m_scheduleBrowserPanel);
                // Switches the shared schedule manager to the global schedules view.
                m_globalSettingsManager.ScheduleManager.SelectScheduleView(ScheduleManager.ScheduleViews.GlobalSchedules);
            }
            EndUpdatePanels(); ;
        }

        private void ShowUserManagementPanels()
        {
            StartUpdatePanels();
            InitializeUsersNavigation();
            HelpID = "1100 - UserExplorerPanel";

            if (m_currentTab == userManagementTab)
                return;

            m_currentTab = userManagementTab;
            panelCenter.Controls.Clear();
            panelCenter.Controls.Add(m_userEditorsPanelController);
            EndUpdatePanels();
        }

        private void ShowSessionsPanels()
        {
            StartUpdatePanels();
            InitializeSessionsNavigation();
            HelpID = "1800 - User Sessions Explorer";
            m_currentTab = m_sessionsTab;
            panelCenter.Controls.Clear();
            // Three session views are possible; any other stored name leaves the center panel
            // empty.
            if (m_userSessionsPanelToShow == UserSessionsExplorerPanel.USERSESSIONS)
                panelCenter.Controls.Add(m_sessionsEditor);
            else if (m_userSessionsPanelToShow == UserSessionsExplorerPanel.DEVICESESSIONS)
                panelCenter.Controls.Add(m_devicesEditor);
            else if (m_userSessionsPanelToShow == UserSessionsExplorerPanel.GENERALSETTINGS)
                panelCenter.Controls.Add(m_sessionsGeneralSettings);
            EndUpdatePanels();
        }

        private void ShowDeviceCapabilityPanels()
        {
            StartUpdatePanels();
            InitializeCTNavigation();
            InitializeMDNavigation();
            HelpID = "1600 - Camera Tampering";
            m_currentTab = DeviceCapabilityTab;

            panelCenter.Controls.Clear();
            // Both editors were built above, so either can be shown without a further check.
            if (m_deviceCapabilityPanelToShow == DeviceCapabilityExplorerPanel.TamperingDetection)
                panelCenter.Controls.Add(m_CTEditorPanel);
            else if (m_deviceCapabilityPanelToShow == DeviceCapabilityExplorerPanel.MotionDetection)
                panelCenter.Controls.Add(m_MDEditorPanel);
            EndUpdatePanels();
        }

        private void ShowGeneralSettingsPanels()
        {
            StartUpdatePanels();
            InitializeGSNavigation();
            HelpID = "1700 - General Settings";
            m_currentTab = m_generalSettingsTab;

            panelCenter.Controls.Clear();
            // Five node names map to the five editors built in InitializeGSNavigation; anything
            // else shows nothing.
            if (m_generalPanelToShow == GeneralSettingsExplorerPanel.PTZ)
                panelCenter.Controls.Add(m_PTZSettingsPanel);
            else if (m_generalPanelToShow == GeneralSettingsExplorerPanel.PlaybackOptions)
                panelCenter.Controls.Add(m_playbackOptionsPanel);
            else if (m_generalPanelToShow == GeneralSettingsExplorerPanel.RecorderThroughput)
                panelCenter.Controls.Add(m_recorderThroughputPanel);
            else if (m_generalPanelToShow == GeneralSettingsExplorerPanel.RecordingOptions)
                panelCenter.Controls.Add(m_recordingOptionsPanel);
            else if (m_generalPanelToShow == GeneralSettingsExplorerPanel.AlarmNotificationsOptions)
                panelCenter.Controls.Add(m_alarmNotificationsPanel);
            EndUpdatePanels();
        }

        /// <summary>
        /// Suspends layout from the outside in; EndUpdatePanels resumes from the inside out, so
        /// each call here has to be paired with one there.
        /// </summary>
        private void StartUpdatePanels()
        {
            this.SuspendLayout();
            groupElements.SuspendLayout();
            panelCenter.SuspendLayout();
        }

        private void EndUpdatePanels()
        {
            panelCenter.ResumeLayout();
            groupElements.ResumeLayout();
            this.ResumeLayout();
        }

        #endregion


        /// <summary>
        /// Runs for every group bar selection once the constructor has attached it.
        /// </summary>
        private void groupElements_GroupBarItemSelected(object sender, EventArgs e)
        {
            int selectedIndex = groupElements.SelectedItemIndex;
            GroupBarItem item = groupElements.GroupBarItems[selectedIndex];
            
            m_logger.Info(string.Format("The Global Settings group '{0}' was selected", item.Text));

            // Clicking the item already shown only logs, so its editors are neither cleared nor
            // refreshed.
            if (m_currentTab == item)
                return;

            // The cursor object is disposed when the block exits, even if a Show method throws.
            using(new HourGlassCursor(item.Text))
            {
                titleBar.PanelTitle = item.Text;

                // Cleared here and again inside each Show method, so no editor from the previous
                // item stays visible.
                panelCenter.Controls.Clear();

                if (item == AdaptorsTab)
                    ShowAdaptorsPanels();
                else if (item == MultiSitesTab)
                    ShowMultiSitesPanels();
                else if (item == userManagementTab)
                    ShowUserManagementPanels();
                else if (item == m_sessionsTab)
                    ShowSessionsPanels();
                else if (item == NetworkingTab)
                    ShowNetworkingPanels();
                else if (item == ProfilesTab)
                    ShowProfilesPanels();
                else if (item == DeviceCapabilityTab)
                    ShowDeviceCapabilityPanels();
                else if (item == m_generalSettingsTab)
                    ShowGeneralSettingsPanels();
                
                // Runs after the new item's editors are placed, so stale ones update before the
                // user sees them.
                UpdateCurrentView();
                
            }
        }

        /// <summary>
        /// Only selections in the networking settings tree change the center panel; other trees are
        /// ignored.
        /// </summary>
        void NetworkingManager_TreeSelectionChangedEvent(string treeName)
        {
            if (treeName == NetworkingManager.NETWORKINGSETTINGS)
            {
                DataNode[] nodes = m_globalSettingsManager.NetworkingManager.SelectedNodes(treeName);
                // An empty selection is ignored; with several nodes selected, only the first one's
                // name is used.
                if (nodes.Length > 0)
                {
                    m_networkingPanelToShow = nodes[0].NodeName;

                    // This outer suspend nests around the one ShowNetworkingPanels makes itself.
                    panelCenter.SuspendLayout();
                    panelCenter.Controls.Clear();

                    ShowNetworkingPanels();

                    panelCenter.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Stores the chosen profile node and redraws the profiles center panel.
        /// </summary>
        void m_videoQualityExplorerPanel_NavLinkSelectedEvent(string strNodeName)
        {
            m_profilesPanelToShow = strNodeName;

            panelCenter.SuspendLayout();
            panelCenter.Controls.Clear();

            ShowProfilesPanels();

            panelCenter.ResumeLayout();
        }

        /// <summary>
        /// ShowSessionsPanels clears panelCenter itself, so no clear is needed here.
        /// </summary>
        void m_sessionsExplorerPanel_NavLinkSelectedEvent(string strNodeName)
        {
            m_userSessionsPanelToShow = strNodeName;

            ShowSessionsPanels();

        }

        /// <summary>
        /// Stores the chosen general settings node and redraws that center panel.
        /// </summary>
        void m_generalExplorerPanel_NavLinkSelectedEven(string strNodeName)
        {
            m_generalPanelToShow = strNodeName;

            ShowGeneralSettingsPanels();

        }

        /// <summary>
        /// Stores the chosen device capability node and redraws that center panel.
        /// </summary>
        void m_deviceCapabilityExplorerPanel_NavLinkSelectedEvent(string strNodeName)
        {
            m_deviceCapabilityPanelToShow = strNodeName;

            ShowDeviceCapabilityPanels();

        }

        #region Designer generated code

        /// <summary>
        /// These defaults decide which editor each item shows the first time it is opened, before
        /// any explorer node is clicked.
        /// </summary>
        private String m_multiSitesPanelToShow = MultiSitesManager.MULTISITES_CURRENTSITE;
        private String m_networkingPanelToShow = NetworkingManager.INFRASTRUCTURE;
        private String m_profilesPanelToShow = ProfilesExplorerPanel.GENERALPROFILES;
        private String m_userSessionsPanelToShow = UserSessionsExplorerPanel.USERSESSIONS;
        private String m_generalPanelToShow = GeneralSettingsExplorerPanel.PTZ;
        private String m_deviceCapabilityPanelToShow = DeviceCapabilityExplorerPanel.TamperingDetection;

        /// <summary>
        /// Null until an item is first shown; compared in the selection handler to skip re-showing
        /// the same item.
        /// </summary>
        private GroupBarItem m_currentTab;

        /// <summary>
        /// Filled in the constructor and never reassigned in the code shown.
        /// </summary>
        private GlobalSettingsManager m_globalSettingsManager;
        private UserManager m_userManager;
        private DeviceManager m_deviceManager;
        private VirtualMatrixManager m_intelliStreamManager;
        private SecurityComponentsFactory m_securityComponentsFactory;

        /// <summary>
        /// Each flag guards one build-once step; only networking can be rebuilt after its flag is
        /// set.
        /// </summary>
        private bool m_workspaceInitialized = false;
        private bool m_adaptorsInitialized = false;
        private bool m_multiSitesInitialized = false;
        private bool m_networkingInitialized = false;
        private bool m_videoProfilesInitialized = false;
        private bool m_usersInitialized = false;
        private bool m_ctInitialized = false;
        private bool m_mdInitialized = false;
        private bool m_gsInitialized = false;
        private bool m_sessionsInitialized = false;

        private ControlCenterGradientTitlePanel titleBar;
        private Panel panelLeft;
        private Splitter splitter1;
        private Panel panelCenter;
        /// <summary>
        /// Items are added in the order users, sessions, profiles, general settings, device
        /// capability, networking, multi-sites, adaptors; the designer's SelectedItem of 7 is the
        /// last of these, adaptors.
        /// </summary>
        private ControlCenterGroupBar groupElements;
        /// <summary>
        /// Each item's Client is its explorer panel, which UpdateCurrentView checks for
        /// IDeferRefresh.
        /// </summary>
        private GroupBarItem AdaptorsTab;
        private GroupBarItem userManagementTab;
        private GroupBarItem MultiSitesTab;
        private GroupBarItem ProfilesTab;

        private GroupBarItem NetworkingTab;
        private GroupBarItem DeviceCapabilityTab;
        private GroupBarItem m_generalSettingsTab;

        /// <summary>
        /// The editors below are created lazily by the Initialize*Navigation methods and stay null
        /// until their item is first shown.
        /// </summary>
        private ScheduleBrowserPanel m_scheduleBrowserPanel;
        private ScheduleEditorPanel m_scheduleEditorPanel;
        private AdaptorExplorerPanel m_adaptorExplorerPanel;
        private AdaptorController m_adaptorController;
        private UserExplorerPanel m_UserExplorerPanel;
        private EditorsPanelController m_userEditorsPanelController;

        private MultiSitesExplorerPanel m_multiSitesExplorerPanel;
        private MultiSitesPanelController m_multiSitesPanelController;
        private NetworkingExplorerPanel m_networkingExplorerPanel;
        private NetworkingInfrastructureTabs m_networkingInfrastructureTabs;
        private NetworkingNTPServerTabs m_networkingNTPServerTabs;
        private NetworkingMailServerTabs m_networkingMailServerTabs;
        private NetworkingQOS_Tabs m_networkingQoSTabs;

        private ProfilesExplorerPanel m_profilesExplorerPanel;
        private VideoQualityStandardsTabs m_videoQualityStandardsTabs;
        private DeviceCapabilityExplorerPanel m_CTExplorerPanel;
        private CameraTamperingTabs m_CTEditorPanel;
        private MotionDetectionTabs m_MDEditorPanel;

        private GeneralSettingsExplorerPanel m_GSExplorerPanel;
        private PTZSettingsTabs m_PTZSettingsPanel; 
        private PlaybackOptionsEditor m_playbackOptionsPanel;
        private RecorderThroughputTabs m_recorderThroughputPanel;
        private RecordingOptionsEditor m_recordingOptionsPanel;
        private AlarmNotificationsEditor m_alarmNotificationsPanel;

        private GroupBarItem m_sessionsTab;
        private UserSessionsExplorerPanel m_sessionsExplorerPanel;
        private UserSessionsEditorPanel m_sessionsEditor;
        private DeviceNotificationsEditorPanel m_devicesEditor;
        private UserSessionsGeneralSettings m_sessionsGeneralSettings;

        private System.ComponentModel.Container components;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalSettingsWorkspace));
            this.panelCenter = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.titleBar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterGradientTitlePanel();
            this.groupElements = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterGroupBar();
            this.m_adaptorExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.AdaptorExplorerPanel();
            this.m_multiSitesExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.MultiSitesExplorerPanel();
            this.m_networkingExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.NetworkingExplorerPanel();
            this.m_CTExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.DeviceCapabilityExplorerPanel();
            this.m_GSExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.GeneralSettingsExplorerPanel();
            this.m_profilesExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.ProfilesExplorerPanel();
            this.m_sessionsExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.UserSessionsExplorerPanel();
            this.m_UserExplorerPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.UserExplorerPanel();
            this.userManagementTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.m_sessionsTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.ProfilesTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.m_generalSettingsTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.DeviceCapabilityTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.NetworkingTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.MultiSitesTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.AdaptorsTab = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupElements)).BeginInit();
            this.groupElements.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCenter
            // 
            this.panelCenter.BackColor = System.Drawing.Color.White;
            this.panelCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelCenter, "panelCenter");
            this.panelCenter.Name = "panelCenter";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.White;
            this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLeft.Controls.Add(this.titleBar);
            this.panelLeft.Controls.Add(this.groupElements);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // titleBar
            // 
            resources.ApplyResources(this.titleBar, "titleBar");
            this.titleBar.Name = "titleBar";
            this.titleBar.OnlyTitle = false;
            this.titleBar.PanelIcon = null;
            this.titleBar.PanelSubTitle = "";
            this.titleBar.PanelTitle = "";
            // 
            // groupElements
            // 
            this.groupElements.AllowDrop = true;
            this.groupElements.AnimatedSelection = false;
            this.groupElements.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(226)))), ((int)(((byte)(243)))));
            this.groupElements.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.groupElements.Controls.Add(this.m_adaptorExplorerPanel);
            this.groupElements.Controls.Add(this.m_multiSitesExplorerPanel);
            this.groupElements.Controls.Add(this.m_networkingExplorerPanel);
            this.groupElements.Controls.Add(this.m_CTExplorerPanel);
            this.groupElements.Controls.Add(this.m_GSExplorerPanel);
            this.groupElements.Controls.Add(this.m_profilesExplorerPanel);
            this.groupElements.Controls.Add(this.m_sessionsExplorerPanel);
            this.groupElements.Controls.Add(this.m_UserExplorerPanel);
            resources.ApplyResources(this.groupElements, "groupElements");
            this.groupElements.GroupBarItemCursor = System.Windows.Forms.Cursors.Hand;
            this.groupElements.GroupBarItems.AddRange(new Syncfusion.Windows.Forms.Tools.GroupBarItem[] {
            this.userManagementTab,
            this.m_sessionsTab,
            this.ProfilesTab,
            this.m_generalSettingsTab,
            this.DeviceCapabilityTab,
            this.NetworkingTab,
            this.MultiSitesTab,
            this.AdaptorsTab});
            this.groupElements.Name = "groupElements";
            this.groupElements.SelectedItem = 7;
            this.groupElements.StackedMode = true;
            this.groupElements.VisualStyle = Syncfusion.Windows.Forms.VisualStyle.Office2007;
            // 
            // m_adaptorExplorerPanel
            // 
            this.m_adaptorExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_adaptorExplorerPanel, "m_adaptorExplorerPanel");
            this.m_adaptorExplorerPanel.Name = "m_adaptorExplorerPanel";
            // 
            // m_multiSitesExplorerPanel
            // 
            this.m_multiSitesExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_multiSitesExplorerPanel, "m_multiSitesExplorerPanel");
            this.m_multiSitesExplorerPanel.Name = "m_multiSitesExplorerPanel";
            // 
            // m_networkingExplorerPanel
            // 
            this.m_networkingExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_networkingExplorerPanel, "m_networkingExplorerPanel");
            this.m_networkingExplorerPanel.Name = "m_networkingExplorerPanel";
            // 
            // m_CTExplorerPanel
            // 
            this.m_CTExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_CTExplorerPanel, "m_CTExplorerPanel");
            this.m_CTExplorerPanel.Name = "m_CTExplorerPanel";
            // 
            // m_GSExplorerPanel
            // 
            this.m_GSExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_GSExplorerPanel, "m_GSExplorerPanel");
            this.m_GSExplorerPanel.Name = "m_GSExplorerPanel";
            // 
            // m_profilesExplorerPanel
            // 
            this.m_profilesExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_profilesExplorerPanel, "m_profilesExplorerPanel");
            this.m_profilesExplorerPanel.Name = "m_profilesExplorerPanel";
            // 
            // m_sessionsExplorerPanel
            // 
            this.m_sessionsExplorerPanel.HelpID = null;
            resources.ApplyResources(this.m_sessionsExplorerPanel, "m_sessionsExplorerPanel");
            this.m_sessionsExplorerPanel.Name = "m_sessionsExplorerPanel";
            // 
            // m_UserExplorerPanel
            // 
            this.m_UserExplorerPanel.HelpID = "1100 - UserExplorerPanel";
            resources.ApplyResources(this.m_UserExplorerPanel, "m_UserExplorerPanel");
            this.m_UserExplorerPanel.Name = "m_UserExplorerPanel";
            // 
            // userManagementTab
            // 
            this.userManagementTab.BackColor = System.Drawing.Color.White;
            this.userManagementTab.Client = this.m_UserExplorerPanel;
            resources.ApplyResources(this.userManagementTab, "userManagementTab");
            // 
            // m_sessionsTab
            // 
            this.m_sessionsTab.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(226)))), ((int)(((byte)(243)))));
            this.m_sessionsTab.Client = this.m_sessionsExplorerPanel;
            resources.ApplyResources(this.m_sessionsTab, "m_sessionsTab");
            // 
            // ProfilesTab
            // 
            this.ProfilesTab.BackColor = System.Drawing.Color.White;
            this.ProfilesTab.Client = this.m_profilesExplorerPanel;
            resources.ApplyResources(this.ProfilesTab, "ProfilesTab");
            // 
            // m_generalSettingsTab
            // 
            this.m_generalSettingsTab.BackColor = System.Drawing.Color.White;
            this.m_generalSettingsTab.Client = this.m_GSExplorerPanel;
            resources.ApplyResources(this.m_generalSettingsTab, "m_generalSettingsTab");
            // 
            // DeviceCapabilityTab
            // 
            this.DeviceCapabilityTab.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(226)))), ((int)(((byte)(243)))));
            this.DeviceCapabilityTab.Client = this.m_CTExplorerPanel;
            resources.ApplyResources(this.DeviceCapabilityTab, "DeviceCapabilityTab");
            // 
            // NetworkingTab
            // 
            this.NetworkingTab.BackColor = System.Drawing.Color.White;
            this.NetworkingTab.Client = this.m_networkingExplorerPanel;
            resources.ApplyResources(this.NetworkingTab, "NetworkingTab");
            // 
            // MultiSitesTab
            // 
            this.MultiSitesTab.BackColor = System.Drawing.Color.White;
            this.MultiSitesTab.Client = this.m_multiSitesExplorerPanel;
            resources.ApplyResources(this.MultiSitesTab, "MultiSitesTab");
            // 
            // AdaptorsTab
            // 
            this.AdaptorsTab.BackColor = System.Drawing.Color.White;
            this.AdaptorsTab.Client = this.m_adaptorExplorerPanel;
            resources.ApplyResources(this.AdaptorsTab, "AdaptorsTab");
            // 
            // GlobalSettingsWorkspace
            // 
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelLeft);
            this.Name = "GlobalSettingsWorkspace";
            resources.ApplyResources(this, "$this");
            this.WorkspaceIcon = ((System.Drawing.Image)(resources.GetObject("$this.WorkspaceIcon")));
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupElements)).EndInit();
            this.groupElements.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
