/*
 * Builds a Syncfusion tree of security groups and their members, plus top-level special nodes that
 * list all users, keyboards, workstations and alarm recipient groups. Tree selection, rename,
 * delete, drag-and-drop and create commands are routed to a UserManager, which holds the data, and
 * an EditorsPanelController, which shows the editor. Initialize subscribes to both objects and to
 * the EventManagerManager singleton, then PopulateTree asks the manager to load. The
 * DataLoadedEvent handler rebuilds the tree, while the created, changed and deleted events patch
 * it in place on the UI thread. m_previousSelectedNode and m_nodeToSelect remember which node to
 * return to after a cancelled edit or a save. A flag and a 200 ms timer postpone reloading the
 * recipient groups until their node is expanded again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syncfusion.Drawing;
using Syncfusion.Collections;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	/// <summary>
	/// UserExplorerPanel displays security groups, users, keyboards, workstations and alarm recipient groups in a tree
	/// </summary>
	public class UserExplorerPanel : ControlCenterUserControl, IDeferRefresh
	{
        /// <summary>
        /// Static because the static builders CreateGroupTree and CreateAllUsersTree also write
        /// their debug messages about hidden entries through it.
        /// </summary>
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Pairs an entity with the entity of the tree node it was selected under.
        /// DeleteSelectedNodes snapshots the selection into these before showing any dialog. Parent
        /// tells a keyboard deletion which group to detach from and tells DeleteUserDialog which
        /// group the user was picked in. Parent is null when the node's parent is not a
        /// UserExplorerNode, as for a top-level group under the tree root.
        /// </summary>
        public class UserEntry
        {
            private HierarchicalEntity m_entity;
            private HierarchicalEntity m_parent;

            public UserEntry(HierarchicalEntity user, HierarchicalEntity parent)
            {
                m_parent = parent;
                m_entity = user;
            }

            public HierarchicalEntity Entity
            {
                get { return m_entity; }
            }
            public HierarchicalEntity Parent
            {
                get { return m_parent; }
            }
        }

        /// <summary>
        /// Assigned only by Initialize. It supplies every dictionary the tree is built from and
        /// receives every edit. When a different manager is passed in, the handlers are moved from
        /// the old instance to the new one, so events from the old manager stop reaching this
        /// panel.
        /// </summary>
        private UserManager m_userManager = null;
        /// <summary>
        /// Fetched from the singleton the first time a manager is set. Later manager changes unhook
        /// and then re-add ScenariosModified, so the panel keeps a single subscription.
        /// </summary>
        private EventManagerManager m_eventManagerManager = null;

        /// <summary>
        /// Receives the entities to edit on each selection. It can veto selection changes through
        /// CanExit and PrepareToEdit, and it raises the cancel and save events that drive
        /// reselection here.
        /// </summary>
        private EditorsPanelController m_userEditorsPanelController = null;

        /// <summary>
        /// Holds the designer text of the clone menu item, used as a string.Format pattern whose
        /// {0} receives the group name. It is kept apart from the item's Text because that Text is
        /// overwritten with the formatted name on each selection.
        /// </summary>
        private string m_cloneGroupFormat;

		// Data members
		private TreeNodeAdv m_previousSelectedNode = null;
		/// <summary>
		/// Parent group to return to after a save. EntityChanged sets it when the edited child node
		/// was lost in a rebuild. EditSavedEvent selects it, and AfterSelect clears it on any real
		/// selection.
		/// </summary>
		private TreeNodeAdv m_nodeToSelect = null;
        /// <summary>
        /// Set by the scenario timer. The next AfterExpand of the all-recipients node consumes it
        /// and reloads recipient groups with refresh set to true.
        /// </summary>
        private bool m_flagReloadRecipientGroupsOnNextSelection = false;

        string m_oldText = string.Empty;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread. That lets the tree be touched
        /// without marshalling when the ScenariosModified notification arrives.
        /// </summary>
        private Timer m_eventManagerManager_ScenariosModified_timer = new Timer();

        /// <summary>
		/// Initialization
		/// </summary>
		public UserExplorerPanel()
		{
			InitializeComponent();

            // Must run after InitializeComponent, which applies the resource text that becomes the
            // format pattern.
            m_cloneGroupFormat = cloneGroupsToolStripMenuItem.Text;

            HelpID = "1100 - UserExplorerPanel";

			// Initialize the toolbar buttons to a disabled state
			RefreshToolbarButtons(null);
		}

        /// <summary>
        /// May be called more than once. Each collaborator is rewired only when a different
        /// instance is passed, and the old one is unhooked first so no handler runs twice per
        /// event. The method always ends with PopulateTree(true): that shows the loading
        /// placeholder and asks the manager to load, and the real tree appears when DataLoadedEvent
        /// calls back. A null manager or controller throws at the first subscription after
        /// assignment.
        /// </summary>
        public void Initialize(UserManager manager, EditorsPanelController userEditorsPanelController)
        {
            if (!ReferenceEquals(userEditorsPanelController, m_userEditorsPanelController))
            {
                if (m_userEditorsPanelController != null)
                {
                    m_userEditorsPanelController.NewEntityEditCancelled -= m_userEditorsPanelController_NewEntityEditCancelled;
                    m_userEditorsPanelController.EditSavedEvent -= m_userEditorsPanelController_EditSavedEvent;
                }

                m_userEditorsPanelController = userEditorsPanelController;
                m_userEditorsPanelController.NewEntityEditCancelled += m_userEditorsPanelController_NewEntityEditCancelled;
                m_userEditorsPanelController.EditSavedEvent += m_userEditorsPanelController_EditSavedEvent;
            }

            if (!ReferenceEquals(manager, m_userManager))
            {
                if (m_userManager != null)
                {
                    m_userManager.DataLoadedEvent -= m_userManager_DataLoaded;
                    m_userManager.EntityChangedEvent -= m_userManager_EntityChanged;
                    m_userManager.EntityCreatedEvent -= m_userManager_EntityCreated;
                    m_userManager.EntityDeletedEvent -= m_userManager_EntityDeletedEvent;
                    m_userManager.IntelliStreamTreeChangedEvent -= m_userManager_IntelliStreamTreeChangedEvent;
                    m_userManager.RemoteConnectionsTotalBwChangedEvent -= m_userManager_RemoteConnectionsTotalBwChangedEvent;
                    m_userManager.MultiSiteDataChangedEvent -= m_userManager_MultiSiteDataChangedEvent;
                }

                m_userManager = manager;
                m_userManager.DataLoadedEvent += m_userManager_DataLoaded;
                m_userManager.EntityChangedEvent += m_userManager_EntityChanged;
                m_userManager.EntityCreatedEvent += m_userManager_EntityCreated;
                m_userManager.EntityDeletedEvent += m_userManager_EntityDeletedEvent;
                m_userManager.IntelliStreamTreeChangedEvent += m_userManager_IntelliStreamTreeChangedEvent;
                m_userManager.RemoteConnectionsTotalBwChangedEvent += m_userManager_RemoteConnectionsTotalBwChangedEvent;
                m_userManager.MultiSiteDataChangedEvent += m_userManager_MultiSiteDataChangedEvent;

                // Only reached when the manager changes. Removing a newly built delegate works
                // because delegates compare equal on target and method, so the old subscription is
                // found and dropped before the new one is added.
                if (m_eventManagerManager != null)
                {
                    m_eventManagerManager.ScenariosModified -= new EventManagerManager.ScenariosModifiedEventHandler(m_eventManagerManager_ScenariosModified);
                }
                else
                {
                    m_eventManagerManager = EventManagerManager.GetInstance();
                }
                m_eventManagerManager.ScenariosModified += new EventManagerManager.ScenariosModifiedEventHandler(m_eventManagerManager_ScenariosModified);
            }

            PopulateTree(true);
        }

        /// <summary>
        /// Stopping the timer first makes each start produce one Tick. Setting the flag and
        /// collapsing the all-recipients node forces the user to expand it again. That expansion
        /// runs AfterExpand, which reloads recipient groups from the manager with refresh on, so
        /// subgroups tied to a changed scenario are rebuilt. Any exception in this step is
        /// discarded.
        /// </summary>
        private void m_eventManagerManager_ScenariosModified_Tick(object sender, EventArgs e)
        {
            m_eventManagerManager_ScenariosModified_timer.Stop();

            try
            {
                m_flagReloadRecipientGroupsOnNextSelection = true;

                //
                // collapse AlarmRecipients group, so subgroups that may refer to a scenario 
                // will be reloaded upon re-expand
                //
                UserExplorerNode alarmRecipientsGroup = null;
                // Only top-level nodes are searched; the all-recipients node is placed at the root
                // by PopulateTree, and the loop stops at the first match.
                foreach (TreeNodeAdv node in m_userTree.Nodes)
                {
                    UserExplorerNode userExplorerNode = node as UserExplorerNode;
                    if (NodeHelper.IsAllRecipientsGroup(userExplorerNode))
                    {
                        alarmRecipientsGroup = userExplorerNode;
                        break;
                    }
                }

                if (alarmRecipientsGroup != null)
                {
                    alarmRecipientsGroup.CollapseAll();
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// The interval and start are set on every notification, and the actual tree work is done
        /// in the Tick handler on the UI thread once the 200 ms have passed.
        /// </summary>
        private void m_eventManagerManager_ScenariosModified()
        {
            // Delay the handling by 200 ms - just in case both EventManagers and Aadministrators
            // were changed, to make sure that both actions will finish. We want to handle both notifications
            // together
            m_eventManagerManager_ScenariosModified_timer.Interval = 200;
            m_eventManagerManager_ScenariosModified_timer.Tick += new EventHandler(m_eventManagerManager_ScenariosModified_Tick);
            m_eventManagerManager_ScenariosModified_timer.Start();
        }

        /// <summary>
        /// Reacts only when the first selected node is a security group. The manager reloads that
        /// group so the editor picks up its refreshed attributes, while users, keyboards and other
        /// selections are ignored.
        /// </summary>
        private void m_userManager_RemoteConnectionsTotalBwChangedEvent(int totalBandwidth)
        {
            if (m_userTree.SelectedNodes.Count > 0)
            {
                TreeNodeAdv node = m_userTree.SelectedNodes[0];
                UserExplorerNode selectedNode = node as UserExplorerNode;
                if (null != selectedNode)
                {
                    GroupSecurityEntity group = selectedNode.Entity as GroupSecurityEntity;
                    if (group != null)
                    {
                        // to reload group's attributes
                        m_userManager.ReloadSelectedGroup(group);
                    }

                }
            }
        }

        /// <summary>
        /// Both checks are independent string comparisons against the manager's tree-name
        /// constants. A name matching neither triggers no reload.
        /// </summary>
        private void m_userManager_IntelliStreamTreeChangedEvent(string treeName)
        {
            // Trees Refresh:
            if (treeName == VirtualMatrixManager.KEYBOARDS)
            {
                m_userManager.ReloadKeyboards();
            }

            if (treeName == VirtualMatrixManager.ALARMMONITORGROUPS)
            {
                m_userManager.ReloadMonitorGroups();
            }
        }

        /// <summary>
        /// Runs after the editor saves. It selects m_nodeToSelect if one is pending, which
        /// AfterSelect then clears. Otherwise the current selection stays.
        /// </summary>
        void m_userEditorsPanelController_EditSavedEvent(object o, EventArgs e)
        {
            if (m_nodeToSelect != null)
            {
                SelectNode(m_nodeToSelect);
            }
        }

        /// <summary>
        /// Restores the selection held before a new entity was started. If that node no longer
        /// belongs to this tree, for example after a full rebuild, its TreeView differs, so it is
        /// replaced by null and the selection is cleared instead. Buttons are refreshed in every
        /// case because the editor no longer holds an unsaved object.
        /// </summary>
        private void m_userEditorsPanelController_NewEntityEditCancelled(object sender, EventArgs e)
        {
            Console.WriteLine("m_userEditorsPanelController_NewEntityEditCancelled");
            if (m_previousSelectedNode != null)
            {
                if (m_previousSelectedNode.TreeView != m_userTree)
                {
                    m_previousSelectedNode = null;
                }
                SelectNode(m_previousSelectedNode);
            }
            RefreshToolbarButtons(m_userTree.SelectedNodes);
        }

        /// <summary>
        /// May be raised off the UI thread. Invoke re-enters synchronously on the UI thread and the
        /// worker call returns. On success the tree is rebuilt from the manager's cached
        /// dictionaries. On failure the old tree and editor are cleared first, the tree is rebuilt
        /// from whatever data exists, and then the user is told that only part of the view could be
        /// loaded.
        /// </summary>
        private void m_userManager_DataLoaded(bool success)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new UserManager.OnDataLoaded(m_userManager_DataLoaded), new object[] { success });
                    return;
                }

                if (success)
                {
                    PopulateTree(false);
                }
                else
                {
                    m_userTree.Nodes.Clear();
                    m_userEditorsPanelController.ClearView();
                    PopulateTree(false);
                    SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.PartialUsersView,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }
        /// <summary>
        /// Marshals with BeginInvoke, so a worker thread does not wait for the UI. A new user
        /// rebuilds the All Users list, creating that node at index 0 if it is the first one. A new
        /// group gets its own top-level node with members, followed by a sort and a reorder. New
        /// recipient groups and workstations refresh their special lists, and other kinds change no
        /// structure here. Afterwards every node showing the entity is updated and the new entity
        /// is selected.
        /// </summary>
        private void m_userManager_EntityCreated(HierarchicalEntity entity)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new UserManager.OnEntityCreated(m_userManager_EntityCreated), new object[] { entity });
                    return;
                }

                if (entity.IsUser)
                {
                    // The index is only an output. UpdateAllUsersGroup sets it to 0 when it has to
                    // insert the node, and nothing here reads it afterwards.
                    int allUsersNodeIndex = -1; // create all users first on creation of first user
                    GroupAndMembersFilter entityFilter = new GroupAndMembersFilter(m_userManager);
                    UpdateAllUsersGroup(entityFilter, ref allUsersNodeIndex);
                }
                else if (entity.IsSecurityGroup)
                {
                    GroupAndMembersFilter entityFilter = new GroupAndMembersFilter(m_userManager);
                    UserExplorerNode node = new UserExplorerNode(entity);
                    PopulateGroupMembers(node, entityFilter);
                    m_userTree.Nodes.Add(node);
                    m_userTree.Nodes.Sort(SortOrder.Ascending);
                    // Sorting puts all top-level nodes in alphabetical order, so ReorderTree has
                    // to run after it to move the special nodes back to the top.
                    ReorderTree(m_userTree.Root); // GetMembers changes the order according security entities order
                }
                else if (entity.IsRecipientGroup)
                {
                    UpdateAllRecipientsGroup();
                }
                else if (entity.IsWorkstation)
                {
                    UpdateAllWorkstationsGroup();
                }

                // Already on the UI thread here, so the changed-entity handler's InvokeRequired
                // test is false and it runs synchronously before the selection below.
                m_userManager_EntityChanged(entity);
                SelectDefaultNode(entity);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// Looks only at top-level nodes. A security group matches its own top-level node. A user,
        /// keyboard, recipient group or workstation matches its child under the first All node of
        /// the same kind. Any other kind, or a child that cannot be found, leads to
        /// SelectNode(null), which clears the selection.
        /// </summary>
        private void SelectDefaultNode(HierarchicalEntity entity)
        {
            TreeNodeAdv node = null;
            foreach (TreeNodeAdv rootNode in m_userTree.Nodes)
            {
                UserExplorerNode userExplorerNode = rootNode as UserExplorerNode;
                if (userExplorerNode != null)
                {
                    if (entity.IsSecurityGroup && userExplorerNode.Entity == entity)
                    {
                        node = userExplorerNode;
                        break;    // single instance found
                    }
                    else if ((entity.IsUser && NodeHelper.IsAllUsersGroup(userExplorerNode)) ||
                        (entity.IsKeyboard && NodeHelper.IsAllKeyboardsGroup(userExplorerNode)) ||
                        (entity.IsRecipientGroup && NodeHelper.IsAllRecipientsGroup(userExplorerNode)) ||
                        (entity.IsWorkstation && NodeHelper.IsAllWorkstationsGroup(userExplorerNode)))
                    {
                        // All users/keyboards/recipientgroups/workstations
                        foreach (TreeNodeAdv childNode in userExplorerNode.Nodes)
                        {
                            UserExplorerNode userSubNode = childNode as UserExplorerNode;
                            if (userSubNode != null && userSubNode.Entity == entity)
                            {
                                node = childNode;    // single instance found
                                break;
                            }
                        }
                        // Leaves after scanning the matching All node whether or not the child was
                        // found, so a missing child yields null.
                        break;
                    }
                }
            }
            SelectNode(node);
        }

        /// <summary>
        /// Handles a deleted group by removing the first top-level node that references it, and
        /// nothing else. Every other entity is removed recursively because a user or keyboard can
        /// appear under its All node and under each group it belongs to.
        /// </summary>
        private void m_userManager_EntityDeletedEvent(HierarchicalEntity entity)
        {
            if (entity.IsSecurityGroup)
            {
                foreach (UserExplorerNode node in m_userTree.Nodes)
                {
                    if (node.Entity == entity)
                    {
                        m_userTree.Nodes.Remove(node);
                        break;
                    }
                }
            }
            else
            {
                RemoveEntity(m_userTree.Root, entity);
            }
        }

        private void m_userManager_MultiSiteDataChangedEvent()
        {
            NeedRefresh();
        }

        /// <summary>
        /// Depth-first: children are processed before the node itself is tested. Matches are
        /// collected and removed after the loop because removing from parent.Nodes while
        /// enumerating it would change the collection mid-iteration. Example: user U under All
        /// Users, group A and group B gives three nodes removed, each from its own parent.
        /// </summary>
        private void RemoveEntity(TreeNodeAdv parent, HierarchicalEntity entity)
        {
            List<TreeNodeAdv> toBeRemoved = new List<TreeNodeAdv>();
            foreach (UserExplorerNode node in parent.Nodes)
            {
                if ((node.Nodes != null) && (node.Nodes.Count > 0))
                {
                    RemoveEntity(node, entity);
                }

                if (node.Entity == entity)
                {
                    toBeRemoved.Add(node);
                }
            }
            foreach (TreeNodeAdv node in toBeRemoved)
            {
                parent.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Records the parent of the first selected node before the update. Rebuilding a group's
        /// children can drop the selected child; in that case UpdateEntityInTree sets the flag and
        /// the recorded parent becomes m_nodeToSelect, used on the next save.
        /// </summary>
        private void m_userManager_EntityChanged(HierarchicalEntity entity)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new UserManager.OnEntityChanged(m_userManager_EntityChanged), new object[] { entity });
                    return;
                }

                // locate node
                Console.WriteLine("m_userManager_EntityChanged : " + entity.Name);
                // Set to true by UpdateEntityInTree only when the previously selected node was a
                // child of a rebuilt group and no new child is the entity being edited.
                bool requiresSelectionChange = false;
                TreeNodeAdv current_group = null;
                if (m_userTree.SelectedNodes.Count > 0)
                {
                    current_group = m_userTree.SelectedNodes[0].Parent;
                }
                UpdateEntityInTree(m_userTree.Nodes, entity, ref requiresSelectionChange);
                if (requiresSelectionChange)
                {
                    m_nodeToSelect = current_group;
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// Visits every node at every depth. Each node whose Entity is the same reference as the
        /// changed one gets Update(), and if it is a group its children are rebuilt. Recursion then
        /// continues into that node's current children, including freshly rebuilt ones, so nested
        /// copies of the entity are updated too.
        /// </summary>
        private void UpdateEntityInTree(TreeNodeAdvCollection nodes, HierarchicalEntity entity, ref bool requiresSelectionChange)
        {
            foreach (TreeNodeAdv node in nodes)
            {
                UserExplorerNode userExplorerNode = node as UserExplorerNode;
                if (userExplorerNode != null)
                {
                    if (userExplorerNode.Entity == entity)
                    {
                        userExplorerNode.Update();
                        // Must be read before UpdateMembership, because PopulateGroupMembers
                        // clears and recreates the child nodes and the old selected node would no
                        // longer be found.
                        bool hasPreviousInChilds = userExplorerNode.Nodes.Contains(m_previousSelectedNode);
                        UpdateMembership(userExplorerNode);
                        if (hasPreviousInChilds)
                        {
                            // Check if we are still in an editor, if so, reselect the modified
                            // node (otherwise we may lose our editor OR mirror the changes into another editor)
                            bool validEditor = false;
                            // Scans the rebuilt children for the object the editor is showing.
                            // Finding it means the editor still matches a visible node, so the
                            // selection is left alone.
                            foreach (TreeNodeAdv child in userExplorerNode.Nodes)
                            {
                                UserExplorerNode userExplorerChildNode = child as UserExplorerNode;
                                if (userExplorerChildNode != null && userExplorerChildNode.Entity == m_userEditorsPanelController.EditingObject)
                                {
                                    validEditor = true;
                                }
                            }
                            if (!validEditor)
                            {
                                requiresSelectionChange = true;
                            }
                        }
                    }

                    if (userExplorerNode.Nodes.Count > 0)
                    {
                        UpdateEntityInTree(userExplorerNode.Nodes, entity, ref requiresSelectionChange);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds only group nodes that carry an entity. A new filter is built from the manager
        /// on each call, so the current viewing permissions decide which members appear.
        /// </summary>
        private void UpdateMembership(UserExplorerNode node)
        {
            if (node != null && node.Entity != null && NodeHelper.IsGroup(node))
            {
                // Get up2date filter and membersnodes
                GroupAndMembersFilter entityFilter = new GroupAndMembersFilter(m_userManager);
                PopulateGroupMembers(node, entityFilter);
            }
        }

        /// <summary>
        /// Does nothing unless UserManager reports the authentication mode checked first. It looks
        /// for a top-level group node with the All Users special id. If the manager returns no
        /// dictionary, an existing node is left unchanged. Otherwise a missing node is created at
        /// position 0 and 0 is reported through the ref parameter, so PopulateTree can place the
        /// next special nodes after it. The node's children are then rebuilt.
        /// </summary>
        public void UpdateAllUsersGroup(GroupAndMembersFilter entityFilter, ref int allUsersNodeIndex)
        {
            if (UserManager.IsNextivaAuthentication())
            {
                // Find Node to Put Items into
                UserExplorerNode node = null;
                foreach (TreeNodeAdv rootNode in m_userTree.Nodes)
                {
                    UserExplorerNode userExplorerNode = rootNode as UserExplorerNode;
                    if (userExplorerNode != null && userExplorerNode.Entity != null)
                    {
                        if (NodeHelper.IsGroup(userExplorerNode) &&
                            userExplorerNode.Entity.Id == HierarchicalEntity.SPECIAL_GROUP_ALLUSERS_ID)
                        {
                            node = userExplorerNode;
                            break;
                        }
                    }
                }

                Dictionary<string, UserSecurityEntity> users = m_userManager.GetAllUsers();
                if (users != null)
                {
                    if (node == null)
                    {
                        node = new UserExplorerNode(new SpecialGroupEntity(HierarchicalEntity.SPECIAL_GROUP_ALLUSERS_ID, AssemblyStrings.UserInterface.AllUsersNode));
                        // All Users takes the first slot, and the caller inserts later special
                        // nodes relative to this index.
                        allUsersNodeIndex = 0; // All users are always first
                        m_userTree.Nodes.Insert(allUsersNodeIndex, node);
                    }
                    CreateAllUsersTree(node, users, entityFilter);
                }
            }
        }
        /// <summary>
        /// Acts only while the reload flag is set and only when the expanded node is the
        /// all-recipients node. The flag is cleared after the reload, so later expansions use the
        /// cached list. Expanding any other node leaves the flag pending.
        /// </summary>
        public void m_userTree_AfterExpand(object sender, TreeViewAdvNodeEventArgs e)
        {
            if (m_flagReloadRecipientGroupsOnNextSelection)
            {
                UserExplorerNode expandedNode = e.Node as UserExplorerNode;
                if (NodeHelper.IsAllRecipientsGroup(expandedNode))
                {
                    UpdateAllRecipientsGroup(true);
                    m_flagReloadRecipientGroupsOnNextSelection = false;
                }
            }
        }

        /// <summary>
        /// Overload used on creation: asks the manager for recipient groups without forcing a
        /// refresh.
        /// </summary>
        public void UpdateAllRecipientsGroup()
        {
            UpdateAllRecipientsGroup(false);
        }

        /// <summary>
        /// Finds the top-level all-recipients node and rebuilds its children from the manager. The
        /// refresh argument is passed to GetAllRecipientGroups. A null dictionary leaves the node
        /// as it is.
        /// </summary>
        public void UpdateAllRecipientsGroup(bool refresh)
        {
            // Find Node to Put Items into
            UserExplorerNode node = null;
            foreach (TreeNodeAdv rootNode in m_userTree.Nodes)
            {
                UserExplorerNode userExplorerNode = rootNode as UserExplorerNode;
                if (NodeHelper.IsAllRecipientsGroup(userExplorerNode))
                {
                    node = userExplorerNode;
                    break;
                }
            }

            Dictionary<int, RecipientGroupEntity> recipientGroups = m_userManager.GetAllRecipientGroups(refresh);
            if (recipientGroups != null)
            {
                CreateAllRecipientGroupsTree(node, recipientGroups);
            }
        }

        /// <summary>
        /// Same shape as the recipient update: finds the top-level all-workstations node and
        /// rebuilds its children from the manager. A null dictionary changes nothing.
        /// </summary>
        public void UpdateAllWorkstationsGroup()
        {
            // Find Node to Put Items into
            UserExplorerNode node = null;
            foreach (TreeNodeAdv rootNode in m_userTree.Nodes)
            {
                UserExplorerNode userExplorerNode = rootNode as UserExplorerNode;
                if (NodeHelper.IsAllWorkstationsGroup(userExplorerNode))
                {
                    node = userExplorerNode;
                    break;
                }
            }

            Dictionary<int, WorkstationEntity> workstations = m_userManager.GetAllWorkstations();
            if (workstations != null)
            {
                CreateAllWorkstationsTree(node, workstations);
            }
        }

        /// <summary>
        /// Clears and refills a group node's children; non-group nodes and nodes without an entity
        /// are left unchanged. In Windows or custom authentication the All Users group shows no
        /// members, and user members appear only as administrator users inside the Administrators
        /// group. In other modes every member the filter lets through is shown. Example: in Windows
        /// mode a group with user U and keyboard K shows only K, while the Administrators group
        /// with admin user X and K shows both.
        /// </summary>
        private static void PopulateGroupMembers(UserExplorerNode groupNode, GroupAndMembersFilter entityFilter)
        {
            if ((groupNode == null) || (groupNode.Entity == null) || (!NodeHelper.IsGroup(groupNode)))
            {
                return;
            }

            // Clearing first means a rebuild never leaves stale member nodes next to new ones.
            groupNode.Nodes.Clear(); // A group is always refreshed completly
            groupNode.SortType = TreeNodeAdvSortType.None;
            // Sort members (groups have to be sorted this way)
            groupNode.SortOrder = SortOrder.Ascending;
            GroupSecurityEntity group = groupNode.Entity as GroupSecurityEntity;

            if (UserManager.IsWindowsAuthentication() || UserManager.IsCustomAuthentication())
            {
                if (!group.IsAllUsersGroup) // All users is never displayed
                {
                    List<SecurityEntity> members = group.GetMembers();
                    foreach (SecurityEntity userOrGroup in members)
                    {
                        // Non-user members such as nested groups and keyboards always pass this
                        // test. A user passes only if it is an administrator user and the group is
                        // the Administrators group.
                        if (!userOrGroup.IsUser || (userOrGroup.IsUserAdministrator && group.IsAdministratorsGroup)) // no mapped global users
                        {
                            bool hasPermission = entityFilter.HasPermissionsToSee(userOrGroup);
                            if (hasPermission)
                            {
                                UserExplorerNode newNode = new UserExplorerNode(userOrGroup);
                                groupNode.Nodes.Add(newNode);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (SecurityEntity userOrGroup in group.GetMembers())
                {
                    bool hasPermission = entityFilter.HasPermissionsToSee(userOrGroup);
                    if (hasPermission)
                    {
                        UserExplorerNode newNode = new UserExplorerNode(userOrGroup);
                        groupNode.Nodes.Add(newNode);
                    }
                }
            }
     
            // Sorting happens once after all members are added, using the ascending order
            // configured above.
            groupNode.Nodes.Sort();
        }

        /// <summary>
        /// The tree is cleared first, and repainting is suspended between BeginUpdate and
        /// EndUpdate. When forced, or when the manager has no data, only a loading placeholder is
        /// shown and a load is requested; the DataLoadedEvent handler later calls back here with
        /// forceRefresh false. Otherwise nodes are built in this order: groups, All Users,
        /// keyboards, workstations, recipient groups. ReorderTree then fixes the final order, and
        /// the editor is cleared because the old nodes are gone. Exceptions are logged and
        /// EndUpdate still runs.
        /// </summary>
        private void PopulateTree(bool forceRefresh)
        {
            // Creating users is offered only when the mode is neither Windows nor custom
            // authentication, matching the rule that those modes hide ordinary users in groups.
            createANewUserToolStripMenuItem.Visible = !UserManager.IsWindowsAuthentication() && !UserManager.IsCustomAuthentication();

            m_userTree.BeginUpdate();
            try
            {
                m_userTree.Nodes.Clear();

                if (forceRefresh || !m_userManager.IsDataAvailable)
                {
                    TreeNodeAdv loading = new TreeNodeAdv(AssemblyStrings.UserInterface.Loading);
                    m_userTree.Nodes.Add(loading);

                    // The tree stays on the placeholder until the manager raises DataLoadedEvent,
                    // whose handler clears it and builds the real nodes.
                    m_userManager.Initialize();
                }
                else
                {
                    using (HourGlassCursor cursor = new HourGlassCursor())
                    {
                        GroupAndMembersFilter entityFilter = new GroupAndMembersFilter(m_userManager);

                        //--  Groups
                        Dictionary<string, GroupSecurityEntity> groups = m_userManager.GetAllSecurityGroups();
                        if (groups != null)
                        {
                            // Groups are built, sorted and reordered under a detached scratch
                            // node, and then moved into the tree.
                            TreeNodeAdv root = new TreeNodeAdv();
                            //--1 Populate Tree (order Groups, Users within Groups first)
                            if (CreateGroupTree(root, groups, entityFilter))
                            {
                                // The count is captured once and index 0 is read each time. This
                                // relies on each Add detaching the node from the scratch root, so
                                // the next group moves into position 0. With three groups there
                                // are three passes, each moving the current first group.
                                for (Int32 index = root.Nodes.Count, i = 0; i < index; ++i)
                                {
                                    m_userTree.Nodes.Add(root.Nodes[0]);
                                }
                            }
                        }

                        //--2 Populate AllUsers (if yes this has to be altered 2 Create (see Create)
                        int allUsersNodeIndex = -1;
                        // Stays -1 unless UpdateAllUsersGroup inserts the All Users node, in which
                        // case it becomes 0.
                        UpdateAllUsersGroup(entityFilter, ref allUsersNodeIndex);

                        //--3 Populate Virtual Matrix Tree   KEYBOARDS
                        Dictionary<string, KeyboardSecurityEntity> keyboards = m_userManager.GetAllKeyboards();
                        if (keyboards != null)
                        {
                            UserExplorerNode node = new UserExplorerNode(new SpecialGroupEntity(HierarchicalEntity.SPECIAL_GROUP_ALLKEYBOARDS_ID, AssemblyStrings.UserInterface.AllKeyboardsNode_61));
                            CreateAllKeyboardsTree(node, keyboards);

                            // With All Users at 0, pre-increment places keyboards at 1, then
                            // workstations at 2 and recipients at 3. With -1 each special node is
                            // inserted at 0, so each later one lands in front of the earlier ones;
                            // ReorderTree puts them back in order.
                            int insert_position = (allUsersNodeIndex == -1) ? 0 : ++allUsersNodeIndex;

                            m_userTree.Nodes.Insert(insert_position, node);
                        }

                        //--4 Populate Virtual Matrix Tree   WORKSTATIONS
                        Dictionary<int, WorkstationEntity> workstations = m_userManager.GetAllWorkstations();
                        if (workstations != null)
                        {
                            UserExplorerNode node = new UserExplorerNode(new SpecialGroupEntity(HierarchicalEntity.SPECIAL_GROUP_ALLWORKSTATIONS_ID, AssemblyStrings.UserInterface.AllWorkstationsNode));
                            CreateAllWorkstationsTree(node, workstations);

                            int insert_position = (allUsersNodeIndex == -1) ? 0 : ++allUsersNodeIndex;

                            m_userTree.Nodes.Insert(insert_position, node);
                        }

                        //--4 Populate Virtual Matrix Tree   ALARM RECIPIENT GROUPS
                        Dictionary<int, RecipientGroupEntity> recipientGroups = m_userManager.GetAllRecipientGroups();
                        if (recipientGroups != null)
                        {
                            UserExplorerNode node = new UserExplorerNode(new SpecialGroupEntity(HierarchicalEntity.SPECIAL_GROUP_ALLRECIPIENTGROUPS_ID, AssemblyStrings.UserInterface.AllRecipientGroupsNode));
                            CreateAllRecipientGroupsTree(node, recipientGroups);

                            int insert_position = (allUsersNodeIndex == -1) ? 0 : ++allUsersNodeIndex;

                            m_userTree.Nodes.Insert(insert_position, node);
                        }

                        //--5 reorder tree (Groups,AllUsers,Keybds,Workstation,AlarmRecipientGroups)
                        ReorderTree(m_userTree.Root);


                        // Clears the editor because the entities it showed are now attached to
                        // discarded nodes.
                        m_userEditorsPanelController.ClearView();
                    }
                }
            }
            catch (Exception e)
            {
                // Logged only; the partly built tree stays visible, and EndUpdate below still
                // runs.
                m_logger.Error("An error occured while filling user tree", e);
            }
            m_userTree.EndUpdate();
        }

        /// <summary>
        /// Builds one node per visible group under root, with its members filled in. Because
        /// &amp;&amp; binds tighter than ||, a group is kept when it is not the All Users group, or
        /// when the mode is neither Windows nor custom. So All Users is skipped only in those two
        /// modes. Groups the filter hides are logged at debug level. The children are sorted and
        /// then reordered. The method returns true in every case.
        /// </summary>
        private static bool CreateGroupTree(TreeNodeAdv root, Dictionary<string, GroupSecurityEntity> groups, GroupAndMembersFilter entityFilter)
        {
            root.Nodes.Clear();

            foreach (GroupSecurityEntity groupEntity in groups.Values)
            {
                if (!groupEntity.IsAllUsersGroup || !UserManager.IsWindowsAuthentication() && !UserManager.IsCustomAuthentication()) // All users
                {
                    bool hasPermission = entityFilter.HasPermissionsToSee(groupEntity);
                    if (hasPermission)
                    {
                        UserExplorerNode groupMemberNode = new UserExplorerNode(groupEntity);
                        PopulateGroupMembers(groupMemberNode, entityFilter);
                        root.Nodes.Add(groupMemberNode);
                    }
                    else
                    {
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(string.Format("UserExplorer: Not enough privileges to view group '{0}'; not displayed.", groupEntity.Name));
                        }
                    }
                }
            }

            root.Nodes.Sort(SortOrder.Ascending);
            ReorderTree(root);

            return true;
        }

        /// <summary>
        /// Rebuilds the All Users children from the dictionary. Only users that pass the permission
        /// filter get a node, and the others are logged at debug level. The node text is reset to
        /// the entity name. The method returns true in every case.
        /// </summary>
        private static bool CreateAllUsersTree(UserExplorerNode root, Dictionary<string, UserSecurityEntity> users,
            GroupAndMembersFilter entityFilter)
        {
            root.Nodes.Clear();
            root.Text = root.Entity.Name;
            root.SortType = TreeNodeAdvSortType.None;
            root.SortOrder = SortOrder.Ascending;

            foreach (UserSecurityEntity userEntity in users.Values)
            {
                bool hasPermission = entityFilter.HasPermissionsToSee(userEntity);
                if (hasPermission)
                {
                    UserExplorerNode newNode = new UserExplorerNode(userEntity);
                    root.Nodes.Add(newNode);
                }
                else
                {
                    if (m_logger.IsDebugEnabled)
                    {
                        m_logger.Debug(string.Format("UserExplorer: Not enough privileges to view user '{0}' in group '{1}'; not displayed (maybe it's a Global User) .", userEntity.Name, root.Text));                    
                    }
                }
            }

            root.Nodes.Sort(); // we sort according to tree node structure
            return true;
        }

        /// <summary>
        /// Rebuilds the keyboard list with no permission filter: every keyboard in the dictionary
        /// gets a node, sorted once after all are added. The method returns true in every case.
        /// </summary>
        private static bool CreateAllKeyboardsTree(UserExplorerNode root, Dictionary<string, KeyboardSecurityEntity> keyboards)
        {
            root.Nodes.Clear();
            root.Text = root.Entity.Name;
            root.SortType = TreeNodeAdvSortType.None;
            root.SortOrder = SortOrder.Ascending;

            foreach (KeyboardSecurityEntity keyboardEntity in keyboards.Values)
            {
                UserExplorerNode newNode = new UserExplorerNode(keyboardEntity);
                root.Nodes.Add(newNode);
            }

            root.Nodes.Sort(); // we sort according to tree node structure

            return true;
        }

        /// <summary>
        /// Same pattern for workstations: one node per dictionary value with no filter, then one
        /// sort. The method returns true in every case.
        /// </summary>
        private static bool CreateAllWorkstationsTree(UserExplorerNode root, Dictionary<int, WorkstationEntity> workstations)
        {
            root.Nodes.Clear();
            root.Text = root.Entity.Name;
            root.SortType = TreeNodeAdvSortType.None;
            root.SortOrder = SortOrder.Ascending;

            foreach (WorkstationEntity workstationEntity in workstations.Values)
            {
                UserExplorerNode newNode = new UserExplorerNode(workstationEntity);
                root.Nodes.Add(newNode);
            }

            root.Nodes.Sort(); // we sort according to tree node structure

            return true;
        }

        /// <summary>
        /// Same pattern for recipient groups. Both the initial build and UpdateAllRecipientsGroup
        /// call it, which is why it clears the node's existing children first. The method returns
        /// true in every case.
        /// </summary>
        private static bool CreateAllRecipientGroupsTree(UserExplorerNode root, Dictionary<int, RecipientGroupEntity> recipientGroups)
        {
            root.Nodes.Clear();
            root.Text = root.Entity.Name;
            root.SortType = TreeNodeAdvSortType.None;
            root.SortOrder = SortOrder.Ascending;

            foreach (RecipientGroupEntity recipientGroup in recipientGroups.Values)
            {
                UserExplorerNode newNode = new UserExplorerNode(recipientGroup);
                root.Nodes.Add(newNode);
            }

            root.Nodes.Sort(); // we sort according to tree node structure

            return true;
        }

        /// <summary>
        /// Root order is with the exception of one item by type, random. This function re-arranges it to
        /// these categories:
        /// - AllUsers
        /// - Administrators
        /// - KBDTree
        /// - Workstation Tree
        /// - Alarm Recipient Groups
        /// </summary>
        /// <param name="objTree">TreeNodeAdv to re-arrange</param>
        private static void ReorderTree(TreeNodeAdv objTree)
        {
            // index is the next slot to fill. Each of the five passes moves the first node of its
            // kind to that slot and breaks at once, so the loop never continues over a collection
            // it has just changed. A missing kind does not use up a slot. Example: [GroupB,
            // AllKeyboards, Administrators, AllUsers] becomes [AllUsers, GroupB, AllKeyboards,
            // Administrators], then [AllUsers, Administrators, GroupB, AllKeyboards], then
            // [AllUsers, Administrators, AllKeyboards, GroupB].
            int index = 0;
            // AllUsers 
            foreach (TreeNodeAdv node in objTree.Nodes)
            {
                UserExplorerNode subNode = node as UserExplorerNode;
                if (NodeHelper.IsAllUsersGroup(subNode))
                {
                    objTree.Nodes.Move(subNode.Index, index++, 1);
                    break;
                }
            }
            // Administrators
            foreach (TreeNodeAdv node in objTree.Nodes)
            {
                UserExplorerNode subNode = node as UserExplorerNode;
                if (NodeHelper.IsAdministratorsGroup(subNode))
                {
                    objTree.Nodes.Move(subNode.Index, index++, 1);
                    break;
                }
            }
            // allKeyboards
            foreach (TreeNodeAdv node in objTree.Nodes)
            {
                UserExplorerNode subNode = node as UserExplorerNode;
                if (NodeHelper.IsAllKeyboardsGroup(subNode))
                {
                    objTree.Nodes.Move(subNode.Index, index++, 1);
                    break;
                }
            }
            // All Workstations
            foreach (TreeNodeAdv node in objTree.Nodes)
            {
                UserExplorerNode subNode = node as UserExplorerNode;
                if (NodeHelper.IsAllWorkstationsGroup(subNode))
                {
                    objTree.Nodes.Move(subNode.Index, index++, 1);
                    break;
                }
            }
            // All AlarmRecipientGroups
            foreach (TreeNodeAdv node in objTree.Nodes)
            {
                UserExplorerNode subNode = node as UserExplorerNode;
                if (NodeHelper.IsAllRecipientsGroup(subNode))
                {
                    objTree.Nodes.Move(subNode.Index, index++, 1);
                    break;
                }
            }
        }

        /// <summary>
        /// All flags start permissive and each selected node can only turn them off. Rename needs
        /// exactly one node. Remove is cleared by any keyboard or non-deletable entity. Detach is
        /// cleared by an administrator under Administrators, by any node under a special group, or
        /// by a top-level node. Delete stays enabled while either remove or detach survives.
        /// Example: a keyboard under an ordinary group clears remove but keeps detach, so Delete
        /// remains enabled. Nodes without a SecurityEntity, such as the loading placeholder, change
        /// nothing.
        /// </summary>
        private void RefreshToolbarButtons(SelectedNodesCollection selectedNodes)
        {
            bool create = true;
            bool remove = true;
            bool rename = (selectedNodes != null && selectedNodes.Count == 1);
            bool detach = true;

            if (selectedNodes != null && selectedNodes.Count > 0)
            {
                foreach (TreeNodeAdv node in selectedNodes)
                {
                    UserExplorerNode e = node as UserExplorerNode;
                    SecurityEntity entity = (e != null) ? e.Entity as SecurityEntity : null;
                    if (entity != null)
                    {
                        if (!entity.IsRenamable)
                        {
                            rename = false;
                        }
                        if (entity.IsKeyboard || !entity.IsDeletable)
                        {
                            remove = false;
                        }
                        // Top-level nodes hang from the tree root, which is not a
                        // UserExplorerNode, so this cast gives null and detach is cleared below.
                        UserExplorerNode nodeEntryPoint = e.Parent as UserExplorerNode;
                        if (nodeEntryPoint != null)
                        {
                            if (entity.IsUserAdministrator && NodeHelper.IsAdministratorsGroup(nodeEntryPoint))
                            {
                                detach = false;
                            }
                            else if (NodeHelper.IsSpecialGroup(nodeEntryPoint))
                            {
                                detach = false;
                            }
                        }
                        else
                        {
                            detach = false;
                        }
                    }

                }
            }
            else
            {
                // With nothing selected only Add can be on. It is turned off while the editor
                // holds a new object that has not been persisted yet, so a second new entity
                // cannot be started on top of it.
                remove = false;
                rename = false;
                detach = false;
                if (m_userEditorsPanelController != null && m_userEditorsPanelController.EditingObject != null && !m_userEditorsPanelController.EditingObject.Persisted)
                {
                    create = false;
                }
            }
            m_deleteButton.Enabled = remove || (detach);
            m_renameButton.Enabled = rename;
            m_addButton.Enabled = create;
        }
		
        #region Event handlers

		/// <summary>
		/// The Insert key also reaches this handler through PerformClick, so the Enabled check
		/// guards both paths. The dropdown opens 10 pixels in from the toolbar's left edge, just
		/// below it.
		/// </summary>
		private void m_addButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_addButton.Enabled)
				{
                    m_addButtonDropdownMenu.Show(controlCenterXPToolbar1, new Point(10, controlCenterXPToolbar1.Size.Height));
                }
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}

        /// <summary>
        /// First the selection is snapshotted into UserEntry pairs; then each pair is handled by
        /// kind with its own confirmation. Cancel at any prompt stops all remaining deletions,
        /// while No skips only the current one. Afterwards the tree is reloaded fully when users
        /// were deleted system-wide in a multi-selection; otherwise the first node's parent is
        /// reselected if still set. Buttons are refreshed and recipient groups reloaded in all
        /// non-throwing cases.
        /// </summary>
        private void DeleteSelectedNodes()
        {
            try
            {
                // create list of all relevant deletions
                bool refresh = false;
                // Parent of the first selected node, reselected at the end. It is set to null
                // whenever a deletion removes nodes from view or the user cancels, so a stale node
                // is not selected.
                TreeNodeAdv selectedNode = m_userTree.SelectedNodes.Count > 0 ? m_userTree.SelectedNodes[0].Parent : null;
                List<UserEntry> toDelete = new List<UserEntry>();
                foreach (UserExplorerNode node in m_userTree.SelectedNodes)
                {
                    // Skips nodes whose parent is also selected, because they are covered by the
                    // parent's deletion. Example: selecting group G and its member U gives only
                    // one entry, for G.
                    if (node.Entity != null && node.Parent != null && !m_userTree.SelectedNodes.Contains(node.Parent))
                    {
                        if (!(node.Parent is UserExplorerNode))
                        {
                            toDelete.Add(new UserEntry(node.Entity, null));
                        }
                        else
                        {
                            toDelete.Add(new UserEntry(node.Entity, (node.Parent as UserExplorerNode).Entity));
                        }
                    }
                }

                // remove the ones selected
                {
                    List<HierarchicalEntity> removedEntities = new List<HierarchicalEntity>();
                    foreach (UserEntry entry in toDelete)
                    {
                        // A user picked in several groups is deleted from the system once; later
                        // entries for the same entity are skipped without another dialog.
                        if (removedEntities.Contains(entry.Entity))
                        {
                            continue;
                        }
                        if (entry.Entity.IsUser) //-- User
                        {
                            DeleteUserDialog deleteUserDialog = new DeleteUserDialog(m_userManager,
                                entry.Entity as UserSecurityEntity, entry.Parent as SecurityEntity);
                            if (deleteUserDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                if (deleteUserDialog.DeletedFromSystem)
                                {
                                    // Set on each system-wide user deletion from the selection
                                    // count at that moment, so a mixed multi-selection ends in a
                                    // full tree reload instead of a single reselection.
                                    refresh = m_userTree.SelectedNodes.Count > 1; // multiselection of both users and groups
                                    removedEntities.Add(entry.Entity);
                                }
                            }
                            else if (deleteUserDialog.DialogResult == DialogResult.Cancel)
                            {
                                selectedNode = null;
                                break; // stop removing
                            }
                        }
                        else if (entry.Entity.IsSecurityGroup) //-- Group
                        {
                            string message = string.Format(AssemblyStrings.UserInterface.ConfirmGroupRemoval, entry.Entity.Name);
                            DialogResult result = SkippableMessageBox.Show(this,
                                                                            message,
                                                                            AssemblyStrings.UserInterface.ImportantWarningTitle,
                                                                            MessageBoxButtons.YesNoCancel,
                                                                            MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // A failed DeleteGroup keeps selectedNode, so the parent is
                                // reselected after the warning.
                                if (!m_userManager.DeleteGroup(entry.Entity as GroupSecurityEntity))
                                {
                                    SkippableMessageBox.Show(this,
                                                            AssemblyStrings.UserInterface.CannotDeleteThatGroup,
                                                            AssemblyStrings.UserInterface.Nextiva,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    selectedNode = null; // group removed
                                }
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                selectedNode = null;
                                break; // stop removing
                            }
                        }
                        else if (entry.Entity.IsKeyboard) //-- Keyboard
                        {
                            // Keyboards are detached, not deleted. A Yes removes the keyboard from
                            // the group it was selected under, named by entry.Parent, and
                            // selectedNode is kept, so that group is reselected.
                            string message = string.Format(AssemblyStrings.UserInterface.ConfirmKeyboardRemoval, entry.Entity.Name, entry.Parent.Name);
                            DialogResult result = SkippableMessageBox.Show(this,
                                                                            message,
                                                                            AssemblyStrings.UserInterface.ImportantWarningTitle,
                                                                            MessageBoxButtons.YesNoCancel,
                                                                            MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                if (!m_userManager.RemoveFromGroup(entry.Entity as KeyboardSecurityEntity, entry.Parent as GroupSecurityEntity))
                                {
                                    SkippableMessageBox.Show(this,
                                                            AssemblyStrings.UserInterface.CannotDetachThatKeyboard,
                                                            AssemblyStrings.UserInterface.Nextiva,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Warning);
                                }
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                selectedNode = null;
                                break; // stop removing
                            }
                        }
                        else if (entry.Entity.IsWorkstation) //-- Workstation
                        {
                            string message = string.Format(AssemblyStrings.UserInterface.ConfirmWorkstationRemoval, entry.Entity.Name);
                            DialogResult result = MessageBox.Show(this,
                                                                    message,
                                                                    AssemblyStrings.UserInterface.ImportantWarningTitle,
                                                                    MessageBoxButtons.YesNoCancel,
                                                                    MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // A successful delete clears selectedNode because the workstation
                                // node disappears. After a failure the parent is reselected.
                                if (!m_userManager.Delete(entry.Entity as WorkstationEntity))
                                {
                                    MessageBox.Show(this,
                                                    AssemblyStrings.UserInterface.CannotDeleteThatWorkstation,
                                                    AssemblyStrings.UserInterface.Nextiva,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    selectedNode = null; // workstation removed
                                }
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                selectedNode = null;
                                break; // stop removing
                            }
                        }
                        else if (entry.Entity.IsRecipientGroup) //-- Recipient Group
                        {
                            string message = string.Format(AssemblyStrings.UserInterface.ConfirmRecipientGroupRemoval, entry.Entity.Name);
                            DialogResult result = MessageBox.Show(this,
                                                                    message,
                                                                    AssemblyStrings.UserInterface.ImportantWarningTitle,
                                                                    MessageBoxButtons.YesNoCancel,
                                                                    MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // Same handling as workstations: the deletion is done by the
                                // manager, and only success clears selectedNode.
                                if (!m_userManager.Delete(entry.Entity as RecipientGroupEntity))
                                {
                                    MessageBox.Show(this,
                                                    AssemblyStrings.UserInterface.CannotDeleteThatRecipientGroup,
                                                    AssemblyStrings.UserInterface.Nextiva,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    selectedNode = null; // group removed
                                }
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                selectedNode = null;
                                break; // stop removing
                            }
                        }
                    }

                    // A full reload goes through the refresh button so the save prompt and reload
                    // steps of that handler also run.
                    if (refresh)
                    {
                        m_refreshButton.PerformClick();
                    }
                    else if (selectedNode != null)
                    {
                        SelectNode(selectedNode);
                    }
                    RefreshToolbarButtons(m_userTree.SelectedNodes);
                    // Runs whether or not anything was deleted, so recipient groups that depend on
                    // deleted users or groups are refreshed from the manager.
                    m_userManager.ReloadRecipientGroups();
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
		}

		/// <summary>
		/// Logs every trigger, including a disabled Delete key press, but deletes only while the
		/// button is enabled.
		/// </summary>
		private void m_deleteButton_Click(object sender, EventArgs e)
		{
			try
			{
                m_logger.Info("The Delete operation was triggered (button or shortcut) in User Explorer");
				if (m_deleteButton.Enabled)
				{
                    DeleteSelectedNodes();
                }
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}

		/// <summary>
		/// Starts in-place editing only. BeforeEdit decides whether it is allowed, and
		/// NodeEditorValidating performs the rename.
		/// </summary>
		private void m_renameButton_Click(object sender, EventArgs e)
		{
			try
			{
                m_logger.Info("The Rename operation was triggered (button or shortcut) in User Explorer");
				if (m_renameButton.Enabled)
				{
					m_userTree.BeginEdit(); 
				}
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}

		/// <summary>
		/// Editing is allowed only for a selected node whose entity is renamable. If the user lacks
		/// the ManageSystemConfiguration permission, a non-keyboard node for which
		/// NodeHelper.HasSystemConfigurationPermission is true is refused with a message. Keyboards
		/// are never refused by this second check. Exceptions are published and leave e.Cancel
		/// untouched.
		/// </summary>
		private void m_userTree_BeforeEdit(object sender, TreeNodeAdvBeforeEditEventArgs e)
		{
            try
			{
                // disable rename when no Manage System configuration permission and node is security group
                bool allow = false;
                UserExplorerNode node = m_userTree.SelectedNode as UserExplorerNode;
                if (node != null && node.Entity != null && node.Entity.IsRenamable)
                {
                    allow = true;
                    m_logger.Info(string.Format("Item '{0}' starting renaming in User Explorer", node.Entity.Name));
                }

                if (allow && !NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.ManageSystemConfiguration) && node != null && node.Entity != null && !NodeHelper.IsKeyboard(node) && NodeHelper.HasSystemConfigurationPermission(node))
                {
                    allow = false;
                    SkippableMessageBox.Show(this,
                        AssemblyStrings.UserInterface.InsufficientPrivilegesOperation,
                        AssemblyStrings.UserInterface.Nextiva,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                e.Cancel = !allow;
			}
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
		}

        /// <summary>
        /// Clicking anywhere in the tree ends an open in-place edit, so a label edit does not stay
        /// open while the user clicks elsewhere.
        /// </summary>
        private void m_userTree_Click(object sender, EventArgs e)
        {
            Console.WriteLine("m_userTree_Click");
            try
            {
                if (m_userTree.IsEditing)
                {
                    m_userTree.EndEdit(false);
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

		/// <summary>
		/// The rename is committed inside validation, and the checks run in a fixed order. An empty
		/// trimmed name shows a type-specific message and keeps the editor open; it is the only
		/// case that does. An unchanged name cancels quietly. A duplicate name, invalid characters
		/// or a failed manager Rename show a message and close the editor. Uniqueness and validity
		/// are checked before Rename is attempted. Example: a label of "  Ops " trims to "Ops", and
		/// if the node already reads "Ops" nothing happens.
		/// </summary>
		private void m_userTree_NodeEditorValidating(object sender, TreeNodeAdvCancelableEditEventArgs e)
		{
            Console.WriteLine("m_userTree_NodeEditorValidating: {0}", e.Node.Text);
            try
			{
				UserExplorerNode node = e.Node as UserExplorerNode;
				if (e.Node == null)
				{
                    m_logger.Error("Unexpected <null> node parameter while validating a node rename in Explorer view");
					e.Cancel = true;
					e.ContinueEditing = false;
					return;
				}

                m_logger.Info(string.Format("Item '{0}' validating renaming to '{1}' in User Explorer", node.Entity.Name, e.Label));

                // note, we don't trim on end of line, but before the validation, we might add automatic white-spaces and we don't want to find annoying naming in the future
				string name = e.Label.Trim();

				if (name.Length == 0)
				{
					if (IsSecurityGroupNode(e.Node))
					{
                        SkippableMessageBox.Show(this,
							                    AssemblyStrings.Warning.NullGroup,
							                    AssemblyStrings.UserInterface.RenameGroupError,
							                    MessageBoxButtons.OK,
							                    MessageBoxIcon.Information);
					}
                    else if (IsKeyboardNode(e.Node))
                    {
                        SkippableMessageBox.Show(this,
                            AssemblyStrings.UserInterface.KeyboardNameEmpty,
                            AssemblyStrings.UserInterface.RenameKeyboardError,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
					else if (IsUserNode(e.Node))
                    {
                        SkippableMessageBox.Show(this,
                                                AssemblyStrings.Warning.NullUser,
                                                AssemblyStrings.UserInterface.RenameUserError,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);
                    }
                    else
                    {
                        m_logger.Error(string.Format("Unexpected node type: {0}", e.Node.GetType()));
                    }
					e.Cancel = true;
					// Keeps the editor open so the user can type a name rather than restart the
					// rename.
					e.ContinueEditing = true;
					return;
				}
				else if (name == e.Node.Text)
				{
					// The trimmed name equals the current text, so there is nothing to rename and
					// no message is shown.
					e.Cancel = true;
					e.ContinueEditing = false;
					return;
				}
				else if (!m_userManager.IsUniqueName(node.Entity, name))
				{
                    SkippableMessageBox.Show(this,
						AssemblyStrings.UserInterface.NameAlreadyUsed,
						AssemblyStrings.UserInterface.Nextiva,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					e.Cancel = true;
					e.ContinueEditing = false;
					return;
				}
				else if (!Identifier.IsValid(name))
				{
                    SkippableMessageBox.Show(this,
						AssemblyStrings.UserInterface.InvalidCharacters,
						AssemblyStrings.UserInterface.Nextiva,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					e.Cancel = true;
					e.ContinueEditing = false;
					return;
				}
                else if (!m_userManager.Rename(node.Entity, name))
				{
					// remote error
                    SkippableMessageBox.Show(this,
						AssemblyStrings.UserInterface.RenameEntityError,
						AssemblyStrings.UserInterface.Nextiva,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					e.Cancel = true;
					e.ContinueEditing = false;
					return;
				}
				else if (IsSecurityGroupNode(e.Node))
				{
					// After a successful group rename the clone menu visibility is recomputed for
					// this group, and its text is formatted with the name just typed.
					List<HierarchicalEntity> selectedEntities = new List<HierarchicalEntity>(1);
					selectedEntities.Add(node.Tag as SecurityEntity);
					UpdateCloneMenuItem(selectedEntities);
                    cloneGroupsToolStripMenuItem.Text = string.Format(m_cloneGroupFormat, name);
				}
			}
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
		}

        /// <summary>
        /// Asks the editor to save first, and a cancelled prompt aborts the refresh. Otherwise the
        /// editor and buttons are cleared and PopulateTree(true) requests a full reload from the
        /// manager. F5 and the post-delete reload also come through here.
        /// </summary>
        private void m_refreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                m_logger.Info("The Refresh operation was triggered (button or shortcut) in User Explorer");
                CancelEventArgs args = new CancelEventArgs();
                m_userEditorsPanelController.AskToSave(sender, args);
                if (args.Cancel) return;

                m_userEditorsPanelController.ClearView();
                RefreshToolbarButtons(null);
                PopulateTree(true);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// The payload is the array of dragged nodes. Any group or special group in the selection
        /// rejects the whole drag. Users are rejected in Windows or custom authentication, while
        /// keyboards are accepted in every mode. DoDragDrop blocks until the drop or cancel
        /// completes, so the two log lines bracket the entire operation.
        /// </summary>
        void m_userTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                TreeViewAdv tree = sender as TreeViewAdv;
                TreeNodeAdv[] nodes = e.Item as TreeNodeAdv[];
                if (nodes == null)
                {
                    return;
                }
                // we accept dragging of users and keyboards but not groups
                bool accept = true;
                foreach (TreeNodeAdv node in nodes)
                {
                    if (IsSecurityGroupNode(node) || IsSpecialGroupNode(node))
                    {
                        accept = false;
                        break;
                    }
                    else if (IsUserNode(node))
                    {
                        // move on windows/custom is not allowed
                        if (UserManager.IsWindowsAuthentication() || UserManager.IsCustomAuthentication())
                        {
                            accept = false;
                            break;
                        }
                    }
                }

                if (accept)
                {
                    m_logger.Info("A drag operation was started in User Explorer");
                    // not group nor special group
                    tree.DoDragDrop(nodes, DragDropEffects.All);
                    m_logger.Info("A drag operation ended in User Explorer");
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// The screen coordinates are turned into a destination node. For each dragged node, a Move
        /// becomes a copy if the node may not leave its current group. If the destination group
        /// accepts the entity, a new membership list is built and set. Modified entities are then
        /// saved, one audit entry names the destination group, and the dropped users are selected
        /// under the expanded destination. EndUpdate sits in finally so repainting resumes even
        /// after an error.
        /// </summary>
        void m_userTree_DragDrop(object sender, DragEventArgs dragEventArgs)
        {
            m_userTree.BeginUpdate();
            using (HourGlassCursor cursor = new HourGlassCursor())
            {
                try
                {
                    m_logger.Info("A drop operation was triggered in User Explorer");
                    TreeViewAdv tree = sender as TreeViewAdv;
                    if (tree == null)
                    {
                        return;
                    }
                    Point point = tree.PointToClient(new Point(dragEventArgs.X, dragEventArgs.Y));
                    TreeNodeAdv destinationNode = tree.GetNodeAtPoint(point);
                    if (dragEventArgs.Data.GetDataPresent(typeof(TreeNodeAdv[])))
                    {
                        // the users/keyboards were modified
                        List<HierarchicalEntity> modifiedEntities = new List<HierarchicalEntity>();
                        TreeNodeAdv[] sourceNodes = (TreeNodeAdv[])dragEventArgs.Data.GetData(typeof(TreeNodeAdv[]));
                        foreach (TreeNodeAdv node in sourceNodes)
                        {
                            UserExplorerNode e = node as UserExplorerNode;
                            bool move = (dragEventArgs.Effect == DragDropEffects.Move);
                            if (e != null)
                            {
                                if (move && !CanRemoveFromParentGroup(e))
                                {
                                    move = false;
                                }

                                if (CanAddToGroup(e.Entity, destinationNode.Tag as GroupSecurityEntity))
                                {
                                    List<GroupSecurityEntity> membership = null;
                                    if (e.Entity is UserSecurityEntity)
                                    {
                                        membership = m_userManager.GetGroups(e.Entity as UserSecurityEntity);
                                    }
                                    else if (e.Entity is KeyboardSecurityEntity)
                                    {
                                        membership = m_userManager.GetGroups(e.Entity as KeyboardSecurityEntity);
                                    }
                                    // Example: a user in groups A and B dragged from A onto C. A
                                    // Move gives [A, B] plus C minus A = [B, C], while a Copy
                                    // gives [A, B, C].
                                    membership.Add(destinationNode.Tag as GroupSecurityEntity); // addition to tree group
                                    if (move) // we remove from source if a move is issued
                                    {
                                        membership.Remove(e.Parent.Tag as GroupSecurityEntity);
                                    }

                                    if (e.Tag is UserSecurityEntity)
                                    {
                                        (e.Entity as UserSecurityEntity).SetGroups(membership);
                                    }
                                    else if (e.Tag is KeyboardSecurityEntity)
                                    {
                                        (e.Entity as KeyboardSecurityEntity).SetGroups(membership);
                                    }

                                    if (e.Entity is UserSecurityEntity || e.Entity is KeyboardSecurityEntity)
                                    {
                                        modifiedEntities.Add(e.Entity);
                                    }
                                    else
                                    {
                                        m_logger.Error(string.Format("Cannot add non keyboard/user '{0}' to group '{1}'", e.Entity.Name, (destinationNode.Tag as SecurityEntity).Name));
                                    }
                                }
                                else
                                {
                                    m_logger.Warn(string.Format("Cannot add '{0}' to group '{1}'", e.Entity.Name, (destinationNode.Tag as SecurityEntity).Name));
                                }
                            }
                        }

                        // persist the modifications (could be done also on the fly during the drop)
                        if (modifiedEntities.Count > 0)
                        {
                            foreach (HierarchicalEntity entity in modifiedEntities)
                            {
                                // Each entity is saved after the loop, so the nodes are all
                                // processed before any save is made.
                                m_userManager.Save(entity, false);
                            }

                            GroupSecurityEntity group = destinationNode.Tag as GroupSecurityEntity;
                            // One audit entry per drop, naming only the destination group, however
                            // many entities moved.
                            SystemAuditor.GetInstance(). Audit( Syravex.Video.Data.DataAccess.AssemblyStrings.Audit.UserGroupModified.Format( group.Name ) );
                        }

                        // relocate userExplorerNodes (after addition)
                        TreeNodeAdvCollection nodesToSelect = new TreeNodeAdvCollection();
                        // Only user nodes are reselected under the destination; keyboards dropped
                        // with them are saved but not selected.
                        foreach (TreeNodeAdv sourceNode in destinationNode.Nodes)
                        {
                            UserExplorerNode e = sourceNode as UserExplorerNode;
                            if (e != null && e.Entity is UserSecurityEntity && modifiedEntities.Contains(e.Entity as UserSecurityEntity))
                            {
                                nodesToSelect.Add(sourceNode);
                            }
                        }
                        SelectNodes(nodesToSelect);
                        destinationNode.Expand();
                    }
                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex);
                }
                finally
                {
                    m_userTree.EndUpdate();
                }
            }
        }

        /// <summary>
        /// The effect is None unless CanDrop accepts the drop. It becomes Copy when Ctrl is held or
        /// when some dragged node cannot be removed from its parent group, and Move otherwise.
        /// Example: dragging a user out of a group that refuses its removal shows Copy even without
        /// Ctrl, and DragDrop then adds the membership without removing the old one.
        /// </summary>
        private void m_userTree_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                bool canDrop = false;
                bool moveable = false;
                bool movedOrCopy = true;
                TreeViewAdv tree = sender as TreeViewAdv;
                if (tree != null)
                {
                    Point point = tree.PointToClient(new Point(e.X, e.Y));
                    TreeNodeAdv overNode = tree.GetNodeAtPoint(point);
                    if (e.Data.GetDataPresent(typeof(TreeNodeAdv[])))
                    {
                        TreeNodeAdv[] modifiedNodes = (TreeNodeAdv[])e.Data.GetData(typeof(TreeNodeAdv[]));
                        canDrop = CanDrop(overNode, modifiedNodes, ref movedOrCopy);
                        // is copy requested ?
                        KeyStateInfo keyInfo = KeyboardInfo.GetKeyState(Keys.ControlKey);
                        if (keyInfo.IsPressed || !movedOrCopy)
                        {
                            moveable = true;
                        }
                        
                    }
                }
                DragDropEffects effect = DragDropEffects.None;
                if (canDrop)
                {
                    effect = moveable ? DragDropEffects.Copy : DragDropEffects.Move;
                }
                e.Effect = effect;
                Console.WriteLine("m_userTree_DragOver: Effect = {0}, Moveable = {1}", e.Effect, movedOrCopy.ToString());
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        // due to licensing problems, we cannot allow the security entities to be dropped out of their govern groups
        private bool CanDrop(TreeNodeAdv destNode, TreeNodeAdv[] srcNodes, ref bool moveable)
        {
            // A drop is accepted only on a group whose CanAddMember is set, and only if every
            // dragged node is a user or keyboard and at least one of them comes from a different
            // parent. Dropping a node back onto its own group alone is therefore refused. moveable
            // is reset to true on every call and turns false as soon as one source cannot be
            // removed from its group.
            bool canDrop = false;
            moveable = true;
            bool dropped = false;

            GroupSecurityEntity group = destNode == null || destNode.Tag == null ? null : destNode.Tag as GroupSecurityEntity;
            if (group != null && group.CanAddMember)
            {
                bool dropOnlyUserOrKeyboard = true;
                foreach (UserExplorerNode node in srcNodes)
                {
                    if (moveable && !CanRemoveFromParentGroup(node))
                    {
                        moveable = false;
                    }
                    if (node.Parent != destNode)
                    {
                        dropped = true;
                    }
                    if (!NodeHelper.IsKeyboard(node) && !NodeHelper.IsUser(node))
                    {
                        dropOnlyUserOrKeyboard = false;
                    }
                }
                canDrop = dropped ? dropOnlyUserOrKeyboard : false;
            }

            return canDrop;
        }

        /// <summary>
        /// These four helpers cast to UserExplorerNode and let NodeHelper classify the node; a node
        /// of any other type reaches NodeHelper as null.
        /// </summary>
        private bool IsSpecialGroupNode(TreeNodeAdv node)
        {
            UserExplorerNode userExplorerNode = null;
            userExplorerNode = node as UserExplorerNode;
            return NodeHelper.IsSpecialGroup(userExplorerNode);
        }

        private bool IsSecurityGroupNode(TreeNodeAdv node)
        {
            UserExplorerNode userExplorerNode = null;
            userExplorerNode = node as UserExplorerNode;
            return NodeHelper.IsGroup(userExplorerNode);
        }

        private bool IsUserNode(TreeNodeAdv node)
        {
            UserExplorerNode userExplorerNode = null;
            userExplorerNode = node as UserExplorerNode;
            return NodeHelper.IsUser(userExplorerNode);
        }

        private bool IsKeyboardNode(TreeNodeAdv node)
        {
            UserExplorerNode userExplorerNode = null;
            userExplorerNode = node as UserExplorerNode;
            return NodeHelper.IsKeyboard(userExplorerNode);
        }

        /// <summary>
        /// A missing destination group, such as a drop on a non-group node, or a group that refuses
        /// members answers false without asking the manager. Otherwise the manager's permission
        /// check decides.
        /// </summary>
        private bool CanAddToGroup(HierarchicalEntity entity, GroupSecurityEntity group)
        {
            bool canAdd = false;
            if (group != null && group.CanAddMember)
            {
                canAdd = m_userManager.HasPermissionToAddToGroup(entity, group);
            }
            return canAdd;
        }

        /// <summary>
        /// The group checked is the node itself if it is a group, and otherwise its parent. Removal
        /// needs both the group's own CanRemoveThisMember rule and the manager's permission to
        /// agree. If that node is not a security group, the answer is false.
        /// </summary>
        private bool CanRemoveFromParentGroup(TreeNodeAdv node)
        {
            // copy node relationship (drag & drop)
            TreeNodeAdv subNode = node;
            if (!IsSecurityGroupNode(node))
            {
                node = node.Parent;
            }
            bool canRemove = false;
            if (IsSecurityGroupNode(node))
            {
                SecurityEntity entity = subNode.Tag as SecurityEntity;
                GroupSecurityEntity group = node.Tag as GroupSecurityEntity;
                if (group != null && entity != null)
                {
                    canRemove = group.CanRemoveThisMember(entity);
                    if (canRemove)
                    {
                        canRemove = m_userManager.HasPermissionToRemoveFromGroup(entity, group);
                    }
                }
            }

            return canRemove;
        }

		/// <summary>
		/// Runs the save prompt and the group limit check first. SelectNode(null) then clears the
		/// selection, and the new-group editor opens only if the selection actually became empty,
		/// since the selection handlers can refuse the change. Buttons are refreshed afterwards so
		/// Add reflects the unsaved new group.
		/// </summary>
		private void createANewGroupToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
                m_logger.Info("The Create New Group operation was triggered (button or shortcut) in User Explorer");
                CancelEventArgs args = new CancelEventArgs();
                m_userEditorsPanelController.AskToSave(sender, args);
                if (args.Cancel) return;

                if (m_userManager.IsMaxGroupsReached())
                {
                    SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.MaxGroupsReached,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

				// clear any selection
				SelectNode(null);

				if (m_userTree.SelectedNode == null)
				{
					m_userEditorsPanelController.NewSecurityGroup();
				}
				RefreshToolbarButtons(m_userTree.SelectedNodes);
			}
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
		}

		/// <summary>
		/// Same sequence as creating a group, but checked against the user limit; the menu item
		/// itself is visible only outside Windows and custom authentication.
		/// </summary>
		private void createANewUserToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
                m_logger.Info("The Create New User operation was triggered (button or shortcut) in User Explorer");
                CancelEventArgs args = new CancelEventArgs();
                m_userEditorsPanelController.AskToSave(sender, args);
                if (args.Cancel) return;

                if (m_userManager.IsMaxUsersReached())
                {
                    SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.MaxUsersReached,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

				// clear any selection
				SelectNode(null);
				
				if (m_userTree.SelectedNode == null)
				{
					m_userEditorsPanelController.NewUser();
				}
				RefreshToolbarButtons(m_userTree.SelectedNodes);
			}
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
		}

        /// <summary>
        /// Acts only when a node is selected. The selection is cleared before the editor gets the
        /// group, and the node reference is kept in a local so its entity can still be read. The
        /// cast gives null for a non-group node; UpdateCloneMenuItem shows this item only while
        /// exactly one ordinary group is selected.
        /// </summary>
        private void cloneGroupsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
                m_logger.Info("The Clone a Group operation was triggered (button or shortcut) in User Explorer");
                CancelEventArgs args = new CancelEventArgs();
                m_userEditorsPanelController.AskToSave(sender, args);
                if (args.Cancel) return;

				if (m_userManager.IsMaxGroupsReached())
				{
                    SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.MaxGroupsReached,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

                GroupSecurityEntity oldGroup = null;
                UserExplorerNode userExplorerNode = m_userTree.SelectedNode as UserExplorerNode;
                if (userExplorerNode != null)
                {
                    // clear any selection
                    SelectNode(null);

                    oldGroup = userExplorerNode.Entity as GroupSecurityEntity;
                    m_userEditorsPanelController.CloneGroup(oldGroup);
                }

                RefreshToolbarButtons(m_userTree.SelectedNodes);
			}
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
		}

		/// <summary>
		/// Same sequence as the other create commands, checked against the workstation limit.
		/// </summary>
		private void createANewWorkstationToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
                m_logger.Info("The Create New Workstation operation was triggered (button or shortcut) in User Explorer");
                CancelEventArgs args = new CancelEventArgs();
                m_userEditorsPanelController.AskToSave(sender, args);
                if (args.Cancel) return;

                if (m_userManager.IsMaxWorkstationsReached())
                {
                    MessageBox.Show(this, AssemblyStrings.UserInterface.MaxWorkstationsReached,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

				// clear any selection
				SelectNode(null);

				if (m_userTree.SelectedNode == null)
				{
					m_userEditorsPanelController.NewWorkstation();
				}
				RefreshToolbarButtons(m_userTree.SelectedNodes);
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}

		/// <summary>
		/// Same sequence as the other create commands, checked against the recipient group limit.
		/// </summary>
		private void createANewRecipientGroupToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
                m_logger.Info("The Create New Recipient Group operation was triggered (button or shortcut) in User Explorer");
                CancelEventArgs args = new CancelEventArgs();
                m_userEditorsPanelController.AskToSave(sender, args);
                if (args.Cancel) return;

                if (m_userManager.IsMaxRecipientGroupsReached())
                {
                    MessageBox.Show(this, AssemblyStrings.UserInterface.MaxRecipientGroupsReached,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

				// clear any selection
				SelectNode(null);

				if (m_userTree.SelectedNode == null)
				{
					m_userEditorsPanelController.NewRecipientGroup();
				}
				RefreshToolbarButtons(m_userTree.SelectedNodes);
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}

		/// <summary>
		/// A mouse selection is refused while the editor cannot be left and no override is active.
		/// Then every proposed selection, including keyboard and programmatic ones, goes to
		/// PrepareToEdit, which can veto it. If an exception is published, the selection proceeds.
		/// </summary>
		private void m_userTree_BeforeSelect(object sender, TreeViewAdvCancelableSelectionEventArgs args)
		{
            Console.WriteLine("User Explorer TreeView BeforeSelect: {0}", (args.SelectedNodes == null || args.SelectedNodes.Count < 1) ? "None" : args.SelectedNodes[0].Text);

            if (args.Action == TreeViewAdvAction.ByMouse
                && !m_userEditorsPanelController.AllowEditOverride
                && !m_userEditorsPanelController.CanExit)
            {
                Console.WriteLine("m_userTree_BeforeSelect: Selection cancelled");
                args.Cancel = true;
                return;
            }

            try
            {
                List<HierarchicalEntity> selectedEntities = new List<HierarchicalEntity>();
                if (args.SelectedNodes != null && args.SelectedNodes.Count > 0)
                {
                    foreach (TreeNodeAdv node in args.SelectedNodes)
                    {
                        UserExplorerNode userExplorerNode = node as UserExplorerNode;
                        if (userExplorerNode != null)
                        {
                            selectedEntities.Add(userExplorerNode.Entity);
                        }
                    }
                }

                if (!m_userEditorsPanelController.PrepareToEdit(selectedEntities))
                {
				    args.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// The item is shown only for exactly one security group that is not special, not
        /// Administrators and not global. Its text is then the format pattern with that group's
        /// name. Any other selection, including two groups, hides the item and leaves its text
        /// unchanged.
        /// </summary>
        private void UpdateCloneMenuItem(List<HierarchicalEntity> selectedEntities)
		{
			// case: single selected item
			bool cloneMenuItem = false;
			if (selectedEntities.Count == 1)
			{
				SecurityEntity selectedEntity = selectedEntities[0] as SecurityEntity;

				// case: Security Group item not admin group (globalgroup)
				if ((selectedEntity != null) && (selectedEntity.IsSecurityGroup && !selectedEntity.IsSpecialGroup &&
					!selectedEntity.IsAdministratorsGroup && !selectedEntity.IsGlobalSecurityGroup))
				{
                    cloneMenuItem = true;
                    cloneGroupsToolStripMenuItem.Text = string.Format(m_cloneGroupFormat, selectedEntities[0].Name);
				}
			}
			cloneGroupsToolStripMenuItem.Visible = cloneMenuItem;
		}

		/// <summary>
		/// Stores the first selected node as the one to return to and drops any pending
		/// m_nodeToSelect. It then logs the selection, updates the clone item, create-user
		/// visibility and buttons, and hands the entities to the editor. An empty selection keeps
		/// the old m_previousSelectedNode.
		/// </summary>
		private void m_userTree_AfterSelect(object sender, EventArgs e)
		{
            Console.WriteLine("User Explorer TreeView AfterSelect: {0}", (m_userTree.SelectedNodes == null || m_userTree.SelectedNodes.Count < 1) ? "None" : m_userTree.SelectedNodes[0].Text);

            try
			{
				List<HierarchicalEntity> selectedEntities = new List<HierarchicalEntity>();
				if (m_userTree.SelectedNodes.Count > 0)
				{
					m_previousSelectedNode = m_userTree.SelectedNodes[0]; // save this a possible revert for wrong name enters
					m_nodeToSelect = null;
					foreach (TreeNodeAdv node in m_userTree.SelectedNodes)
					{
						UserExplorerNode userExplorerNode = node as UserExplorerNode;
						if (userExplorerNode != null)
						{
							selectedEntities.Add(userExplorerNode.Entity);
						}
					}
				}

                if (selectedEntities.Count == 0)
                {
                    m_logger.Info("The User Explorer has no item selected");
                }
                else if (selectedEntities.Count == 1)
                {
                    m_logger.Info(string.Format("The User Explorer '{0}' item '{1}' was selected", selectedEntities[0], selectedEntities[0].Name));
                }
                else
                {
                    m_logger.Info(string.Format("The User Explorer has '{0}' items selected", selectedEntities.Count));
                }
			
				UpdateCloneMenuItem(selectedEntities);
                createANewUserToolStripMenuItem.Visible = !UserManager.IsWindowsAuthentication() && !UserManager.IsCustomAuthentication();
				RefreshToolbarButtons(m_userTree.SelectedNodes);
				m_userEditorsPanelController.Edit(selectedEntities);	
			}
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// Maps Insert, Delete and F5 without modifiers to the toolbar buttons through
        /// PerformClick, so the same enabled checks, logging and handlers apply. Combinations such
        /// as Shift+Delete fall through untouched.
        /// </summary>
        private void m_userTree_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // handle some keys here
                switch (e.KeyCode)
                {
                    case Keys.Insert:
                        if (e.Modifiers == Keys.None)
                        {
                            m_addButton.PerformClick();
                            e.Handled = true;
                        }
                        break;
                    case Keys.Delete:
                        if (e.Modifiers == Keys.None)
                        {
                            m_deleteButton.PerformClick();
                            e.Handled = true;
                        }
                        break;
                    case Keys.F5:
                        if (e.Modifiers == Keys.None)
                        {
                            m_refreshButton.PerformClick();
                            e.Handled = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// Clicking the toolbar ends any in-place rename before a toolbar command runs.
        /// </summary>
        private void controlCenterXPToolbar1_Click(object sender, EventArgs e)
        {
            m_userTree.EndEdit(false);
        }

        private void m_userTree_Enter(object sender, EventArgs e)
        {
            Console.WriteLine("m_userTree_Enter");
        }

        private void m_userTree_Leave(object sender, EventArgs e)
        {
            Console.WriteLine("m_userTree_Leave");
        }

        private void m_userTree_MouseCaptureChanged(object sender, EventArgs e)
        {
            Console.WriteLine("m_userTree_MouseCaptureChanged");
        }

        #endregion Event Handlers

        #region Utility Methods

        /// <summary>
        /// Sets both SelectedNode and ActiveNode; null clears both. Callers that depend on the
        /// result check SelectedNode afterwards instead of assuming the change happened.
        /// </summary>
        private void SelectNode(TreeNodeAdv node)
        {
            m_userTree.SelectedNode = node;
            m_userTree.ActiveNode = node;
        }

        /// <summary>
        /// Clears the selection, then adds the nodes as a range and makes the first one active. The
        /// AfterSelect handler is called directly so the editor, buttons and remembered node follow
        /// the new set. An empty or null collection just clears the selection.
        /// </summary>
        private void SelectNodes(TreeNodeAdvCollection nodes)
        {
            m_userTree.SelectedNode = null;
            if (nodes != null && nodes.Count > 0)
            {
                m_userTree.SelectedNodes.AddRange(nodes);
                m_userTree.ActiveNode = nodes[0];
                m_userTree_AfterSelect(m_userTree, new EventArgs());
            }
        }

		#endregion Utility Methods


        #region Not Serializable

        /// <summary>
        /// Deferred-refresh state for IDeferRefresh: multi-site changes only set it, and the owner
        /// decides when RefreshIfRequired rebuilds.
        /// </summary>
        private bool m_needRefresh = false;

        public void NeedRefresh()
        {
            m_needRefresh = true;
        }

        /// <summary>
        /// The flag is cleared before PopulateTree(true), so a reload requests one fresh load and a
        /// second call does nothing until NeedRefresh is raised again.
        /// </summary>
        public void RefreshIfRequired()
        {
            if (m_needRefresh)
            {
                m_needRefresh = false;
                PopulateTree(true);
            }
        }

        #endregion


        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Configured in InitializeComponent for drop targets, in-place label editing and
        /// multi-selection, which the drag, rename and delete handlers rely on.
        /// </summary>
        private PrivateTreeView m_userTree;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar controlCenterXPToolbar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_addButton;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_deleteButton;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_renameButton;
        private System.Windows.Forms.ImageList m_MenuIcons;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_refreshButton;
        private System.Windows.Forms.ImageList m_userExplorerIcons;
        private System.Windows.Forms.ContextMenuStrip m_addButtonDropdownMenu;
        private System.Windows.Forms.ToolStripMenuItem createANewUserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createANewGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cloneGroupsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createANewWorkstationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createANewRecipientGroupToolStripMenuItem;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the two image lists and the dropdown menu created with it, so
            // disposing it releases them along with this panel.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserExplorerPanel));
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.m_addButton = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_MenuIcons = new System.Windows.Forms.ImageList(this.components);
            this.m_deleteButton = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_renameButton = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_refreshButton = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_userExplorerIcons = new System.Windows.Forms.ImageList(this.components);
            this.m_addButtonDropdownMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createANewGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createANewUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createANewWorkstationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createANewRecipientGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlCenterXPToolbar1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar();
            this.m_userTree = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.PrivateTreeView();
            this.m_addButtonDropdownMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_userTree)).BeginInit();
            this.SuspendLayout();
            // 
            // m_addButton
            // 
            this.m_addButton.CategoryIndex = -1;
            this.m_addButton.ID = "";
            resources.ApplyResources(this.m_addButton, "m_addButton");
            this.m_addButton.ImageList = this.m_MenuIcons;
            this.m_addButton.Click += new System.EventHandler(this.m_addButton_Click);
            // 
            // m_MenuIcons
            // 
            this.m_MenuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_MenuIcons.ImageStream")));
            this.m_MenuIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_MenuIcons.Images.SetKeyName(0, "");
            this.m_MenuIcons.Images.SetKeyName(1, "");
            this.m_MenuIcons.Images.SetKeyName(2, "");
            this.m_MenuIcons.Images.SetKeyName(3, "");
            this.m_MenuIcons.Images.SetKeyName(4, "");
            this.m_MenuIcons.Images.SetKeyName(5, "");
            this.m_MenuIcons.Images.SetKeyName(6, "");
            this.m_MenuIcons.Images.SetKeyName(7, "");
            this.m_MenuIcons.Images.SetKeyName(8, "");
            // 
            // m_deleteButton
            // 
            this.m_deleteButton.CategoryIndex = -1;
            this.m_deleteButton.ID = "";
            resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
            this.m_deleteButton.ImageList = this.m_MenuIcons;
            this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
            // 
            // m_renameButton
            // 
            this.m_renameButton.CategoryIndex = -1;
            this.m_renameButton.ID = "";
            resources.ApplyResources(this.m_renameButton, "m_renameButton");
            this.m_renameButton.ImageList = this.m_MenuIcons;
            this.m_renameButton.Click += new System.EventHandler(this.m_renameButton_Click);
            // 
            // m_refreshButton
            // 
            this.m_refreshButton.CategoryIndex = -1;
            this.m_refreshButton.ID = "";
            resources.ApplyResources(this.m_refreshButton, "m_refreshButton");
            this.m_refreshButton.ImageList = this.m_MenuIcons;
            this.m_refreshButton.Click += new System.EventHandler(this.m_refreshButton_Click);
            // 
            // m_userExplorerIcons
            // 
            this.m_userExplorerIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_userExplorerIcons.ImageStream")));
            this.m_userExplorerIcons.TransparentColor = System.Drawing.Color.White;
            this.m_userExplorerIcons.Images.SetKeyName(0, "");
            this.m_userExplorerIcons.Images.SetKeyName(1, "");
            this.m_userExplorerIcons.Images.SetKeyName(2, "");
            this.m_userExplorerIcons.Images.SetKeyName(3, "");
            this.m_userExplorerIcons.Images.SetKeyName(4, "keyboard16.bmp");
            this.m_userExplorerIcons.Images.SetKeyName(5, "mappedGlobalGroup.bmp");
            this.m_userExplorerIcons.Images.SetKeyName(6, "unMappedGlobalGroup_16x16.bmp");
            this.m_userExplorerIcons.Images.SetKeyName(7, "workstation.bmp");
            this.m_userExplorerIcons.Images.SetKeyName(8, "RecipientGroup.bmp");
            this.m_userExplorerIcons.Images.SetKeyName(9, "User_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(10, "Workstation_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(11, "Keyboard_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(12, "AllKeyboards_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(13, "AllWorkstations_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(14, "AllGlobalUsers_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(15, "AllUsers_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(16, "AllUsers_unmapped16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(17, "AllGlobalUsers_unmapped16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(18, "User_unmapped16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(19, "Global_user_unmapped16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(20, "Global_user_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(21, "AllAlarmRecipients_16x16.png");
            this.m_userExplorerIcons.Images.SetKeyName(22, "AlarmRecipient_16x16.png");
            // 
            // m_addButtonDropdownMenu
            // 
            this.m_addButtonDropdownMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createANewGroupToolStripMenuItem,
            this.createANewUserToolStripMenuItem,
            this.cloneGroupsToolStripMenuItem,
            this.createANewWorkstationToolStripMenuItem,
            this.createANewRecipientGroupToolStripMenuItem});
            this.m_addButtonDropdownMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.m_addButtonDropdownMenu, "m_addButtonDropdownMenu");
            // 
            // createANewGroupToolStripMenuItem
            // 
            resources.ApplyResources(this.createANewGroupToolStripMenuItem, "createANewGroupToolStripMenuItem");
            this.createANewGroupToolStripMenuItem.Name = "createANewGroupToolStripMenuItem";
            this.createANewGroupToolStripMenuItem.Click += new System.EventHandler(this.createANewGroupToolStripMenuItem_Click);
            // 
            // createANewUserToolStripMenuItem
            // 
            resources.ApplyResources(this.createANewUserToolStripMenuItem, "createANewUserToolStripMenuItem");
            this.createANewUserToolStripMenuItem.Name = "createANewUserToolStripMenuItem";
            this.createANewUserToolStripMenuItem.Click += new System.EventHandler(this.createANewUserToolStripMenuItem_Click);
            // 
            // cloneGroupsToolStripMenuItem
            // 
            resources.ApplyResources(this.cloneGroupsToolStripMenuItem, "cloneGroupsToolStripMenuItem");
            this.cloneGroupsToolStripMenuItem.Name = "cloneGroupsToolStripMenuItem";
            this.cloneGroupsToolStripMenuItem.Click += new System.EventHandler(this.cloneGroupsToolStripMenuItem_Click);
            // 
            // createANewWorkstationToolStripMenuItem
            // 
            resources.ApplyResources(this.createANewWorkstationToolStripMenuItem, "createANewWorkstationToolStripMenuItem");
            this.createANewWorkstationToolStripMenuItem.Name = "createANewWorkstationToolStripMenuItem";
            this.createANewWorkstationToolStripMenuItem.Click += new System.EventHandler(this.createANewWorkstationToolStripMenuItem_Click);
            // 
            // createANewRecipientGroupToolStripMenuItem
            // 
            resources.ApplyResources(this.createANewRecipientGroupToolStripMenuItem, "createANewRecipientGroupToolStripMenuItem");
            this.createANewRecipientGroupToolStripMenuItem.Name = "createANewRecipientGroupToolStripMenuItem";
            this.createANewRecipientGroupToolStripMenuItem.Click += new System.EventHandler(this.createANewRecipientGroupToolStripMenuItem_Click);
            // 
            // controlCenterXPToolbar1
            // 
            this.controlCenterXPToolbar1.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(232)))), ((int)(((byte)(248))))), System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(184)))), ((int)(((byte)(248))))));
            resources.ApplyResources(this.controlCenterXPToolbar1, "controlCenterXPToolbar1");
            this.controlCenterXPToolbar1.ForeColor = System.Drawing.Color.Black;
            this.controlCenterXPToolbar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.m_addButton,
            this.m_deleteButton,
            this.m_renameButton,
            this.m_refreshButton});
            this.controlCenterXPToolbar1.Name = "controlCenterXPToolbar1";
            this.controlCenterXPToolbar1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.controlCenterXPToolbar1.Click += new System.EventHandler(this.controlCenterXPToolbar1_Click);
            // 
            // m_userTree
            // 
            this.m_userTree.AllowDrop = true;
            this.m_userTree.BackColor = System.Drawing.Color.White;
            this.m_userTree.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(226)))), ((int)(((byte)(243))))));
            resources.ApplyResources(treeNodeAdvStyleInfo1, "treeNodeAdvStyleInfo1");
            treeNodeAdvStyleInfo1.EnsureDefaultOptionedChild = true;
            this.m_userTree.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
            resources.ApplyResources(this.m_userTree, "m_userTree");
            // 
            // 
            // 
            this.m_userTree.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_userTree.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_userTree.HelpTextControl.Location = ((System.Drawing.Point)(resources.GetObject("m_userTree.HelpTextControl.Location")));
            this.m_userTree.HelpTextControl.Name = "helpText";
            this.m_userTree.HelpTextControl.Size = ((System.Drawing.Size)(resources.GetObject("m_userTree.HelpTextControl.Size")));
            this.m_userTree.HelpTextControl.TabIndex = ((int)(resources.GetObject("m_userTree.HelpTextControl.TabIndex")));
            this.m_userTree.HelpTextControl.Text = resources.GetString("m_userTree.HelpTextControl.Text");
            this.m_userTree.HideSelection = false;
            this.m_userTree.LabelEdit = true;
            this.m_userTree.LeftImageList = this.m_userExplorerIcons;
            this.m_userTree.Name = "m_userTree";
            this.m_userTree.SelectionMode = Syncfusion.Windows.Forms.Tools.TreeSelectionMode.MultiSelectAll;
            // 
            // 
            // 
            this.m_userTree.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.m_userTree.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_userTree.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_userTree.ToolTipControl.Location = ((System.Drawing.Point)(resources.GetObject("m_userTree.ToolTipControl.Location")));
            this.m_userTree.ToolTipControl.Name = "toolTip";
            this.m_userTree.ToolTipControl.Size = ((System.Drawing.Size)(resources.GetObject("m_userTree.ToolTipControl.Size")));
            this.m_userTree.ToolTipControl.TabIndex = ((int)(resources.GetObject("m_userTree.ToolTipControl.TabIndex")));
            this.m_userTree.ToolTipControl.Text = resources.GetString("m_userTree.ToolTipControl.Text");
            this.m_userTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_userTree_ItemDrag);
            this.m_userTree.NodeEditorValidating += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvCancelableEditEventHandler(this.m_userTree_NodeEditorValidating);
            this.m_userTree.BeforeEdit += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeEditEventHandler(this.m_userTree_BeforeEdit);
            this.m_userTree.BeforeSelect += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvBeforeSelectEventHandler(this.m_userTree_BeforeSelect);
            this.m_userTree.AfterSelect += new System.EventHandler(this.m_userTree_AfterSelect);
            this.m_userTree.AfterExpand += new Syncfusion.Windows.Forms.Tools.TreeViewAdvNodeEventHandler(this.m_userTree_AfterExpand);
            this.m_userTree.Click += new System.EventHandler(this.m_userTree_Click);
            this.m_userTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_userTree_DragDrop);
            this.m_userTree.DragOver += new System.Windows.Forms.DragEventHandler(this.m_userTree_DragOver);
            this.m_userTree.Enter += new System.EventHandler(this.m_userTree_Enter);
            this.m_userTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_userTree_KeyDown);
            this.m_userTree.Leave += new System.EventHandler(this.m_userTree_Leave);
            this.m_userTree.MouseCaptureChanged += new System.EventHandler(this.m_userTree_MouseCaptureChanged);
            // 
            // UserExplorerPanel
            // 
            this.Controls.Add(this.m_userTree);
            this.Controls.Add(this.controlCenterXPToolbar1);
            this.Name = "UserExplorerPanel";
            resources.ApplyResources(this, "$this");
            this.m_addButtonDropdownMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_userTree)).EndInit();
            this.ResumeLayout(false);
        }

        
        #endregion
    }
}
