/*
 * Gets the security entity being edited from an editor page and builds Syncfusion checkbox trees
 * of privileges and components for it, with each leaf marked from a permission container.
 * FillPermissionsTree and FillComponentsTree recurse over Node<T> hierarchies. Only leaves are
 * kept or dropped by MatchFilter or MatchFilterComponent; every branch is added. After each node
 * is filled, DetermineState sets its check state from its children, so parents resolve only after
 * their whole subtree exists. FillPrivilegesTree builds a flat standard tree instead.
 * ReplaceTreeViewControl swaps a tree view for a fresh one with the same settings and hands it
 * back through the ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    internal class SecurityEditorHelper
    {
        static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Returns the editing object only when the page is an EditorsPanelController. For any
        /// other page, or a null page, the `as` cast yields null, so the result is null.
        /// </summary>
        public static IHierarchicalEntity GetEntity(ControlCenterEditorPage editor)
        {
            IHierarchicalEntity entity = null;
            EditorsPanelController ctrlgroup = editor as EditorsPanelController;
            if (ctrlgroup != null && ctrlgroup.EditingObject != null)
			{
                entity = ctrlgroup.EditingObject;
            }
            return entity;
        }

        /// <summary>
        /// These typed accessors cast the shared entity lookup and return null when the edited
        /// object is of a different type or there is none.
        /// </summary>
        public static GroupSecurityEntity GetGroup(ControlCenterEditorPage editor)
        {
            return GetEntity(editor) as GroupSecurityEntity;
        }

        public static UserSecurityEntity GetUser(ControlCenterEditorPage editor)
        {
            return GetEntity(editor) as UserSecurityEntity;
        }

        public static KeyboardSecurityEntity GetKeyboard(ControlCenterEditorPage editor)
        {
            return GetEntity(editor) as KeyboardSecurityEntity;
        }

        public static WorkstationEntity GetWorkstation(ControlCenterEditorPage editor)
        {
            return GetEntity(editor) as WorkstationEntity;
        }

        public static RecipientGroupEntity GetRecipientGroup(ControlCenterEditorPage editor)
        {
            return GetEntity(editor) as RecipientGroupEntity;
        }

        /// <summary>
        /// Filter_all keeps every leaf, Filter_allowed keeps leaves with a matching permission, and
        /// Filter_notAllowed keeps the remaining leaves.
        /// </summary>
        public enum FilterPermissionContent { Filter_all, Filter_allowed, Filter_notAllowed }
        /// <summary>
        /// Compares through Permission.IsSamePermission. A component privilege passes its own Id as
        /// the component id; any other privilege passes an empty string. With a null container,
        /// both Filter_allowed and Filter_notAllowed return false, so neither keeps any leaf.
        /// </summary>
        private static bool MatchFilter(PermissionContainer permissions, Privilege privilege, FilterPermissionContent filter)
		{
            switch (filter)
			{
                case FilterPermissionContent.Filter_all:
                    return true;
                case FilterPermissionContent.Filter_allowed:
                    if (permissions != null)
					{
                        foreach(Permission permission in permissions.Permissions)
						{
                            if (permission.IsSamePermission(privilege, privilege.IsComponentPrivilege ? privilege.Id : string.Empty)==true)
							{
                                return true;
                            }
                        }
                    }
                    else
					{
                        return false;
                    }
                    // The break is reached only when no permission matched, and control then falls
                    // to the final false.
                    break;
                case FilterPermissionContent.Filter_notAllowed:
                    if (permissions != null)
					{
                        // Not-allowed is the negation of allowed. It needs the null guard: allowed
                        // also returns false on null, and negating that would wrongly give true.
                        return !MatchFilter(permissions, privilege, FilterPermissionContent.Filter_allowed);
                    }
                    else
					{
                        return false;
                    }
                default:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same shape as MatchFilter, but a permission matches when its ComponentId equals the id
        /// under ordinal, case-sensitive string equality.
        /// </summary>
        private static bool MatchFilterComponent(PermissionContainer permissions, string componentId, FilterPermissionContent filter)
		{
            switch (filter)
			{
                case FilterPermissionContent.Filter_all:
                    return true;
                case FilterPermissionContent.Filter_allowed:
                    if (permissions != null)
					{
                        foreach(Permission permission in permissions.Permissions)
						{
                            if (permission.ComponentId == componentId)
							{
                                return true;
                            }
                        }
                    }
                    else
					{
                        return false;
                    }
                    break;
                case FilterPermissionContent.Filter_notAllowed:
                    if (permissions != null)
					{
                        return !MatchFilterComponent(permissions, componentId, FilterPermissionContent.Filter_allowed);
                    }
                    else
					{
                        return false;
                    }
                default:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Leaves are left untouched. A node with children gets an interactive checkbox, is
        /// expanded, and takes the children's common state, or Indeterminate if they differ.
        /// </summary>
        private static void DetermineState(TreeNodeAdv node)
        {
            if (node.Nodes.Count > 0)
            {
                node.InteractiveCheckBox = true;
                node.Expand();
                CheckState state = node.Nodes[0].CheckState;
                // Comparing each child with its neighbour is enough, because any difference from
                // the first child shows up between some adjacent pair. For example, children
                // Checked, Checked, Unchecked differ at index 2, which gives Indeterminate.
                for (int childStateIndex = 1; childStateIndex < node.Nodes.Count; ++childStateIndex)
                {
                    if (node.Nodes[childStateIndex].CheckState != node.Nodes[childStateIndex - 1].CheckState)
                    {
                        state = CheckState.Indeterminate;
                        break;
                    }
                }
                node.CheckState = state;
            }
        }

        /// <summary>
        /// workaround to fix the repaint issue
        /// </summary>
        public static void ReplaceTreeViewControl(ref ControlCenterTreeViewAdv treeView)
        {
            // The old control must have a parent, because the new one is inserted into that
            // parent's Controls.
            Control treeViewParent = treeView.Parent;
            ControlCenterTreeViewAdv treeViewAnother = new ControlCenterTreeViewAdv();
            ((System.ComponentModel.ISupportInitialize)(treeViewAnother)).BeginInit();
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            // Only appearance and behaviour settings are copied; no nodes are carried over, so the
            // returned tree starts empty.
            treeViewAnother.BackColor = treeView.BackColor;
            treeViewAnother.EnsureVisibleSelectedNode = false;
            treeViewAnother.FullRowSelect = treeView.FullRowSelect;
            treeViewAnother.KeepDottedSelection = false;
            treeViewAnother.Location = treeView.Location;
            treeViewAnother.ShowCheckBoxes = treeView.ShowCheckBoxes;
            treeViewAnother.ShouldSelectNodeOnEnter = treeView.ShouldSelectNodeOnEnter;
            treeViewAnother.Size = treeView.Size;
            treeViewAnother.TabIndex = treeView.TabIndex;
            treeViewAnother.ThemesEnabled = treeView.ThemesEnabled;
            treeViewAnother.Anchor = treeView.Anchor;
            treeViewAnother.Dock = treeView.Dock;
            treeViewAnother.AllowMouseBasedSelection = treeView.AllowMouseBasedSelection;
            treeViewAnother.HideSelection = treeView.HideSelection;
            //InteractiveCheckBoxes is the key to be able to isolate the Indeterminate state ...
            treeViewAnother.InteractiveCheckBoxes = treeView.InteractiveCheckBoxes;
            treeViewAnother.SelectionMode = treeView.SelectionMode;
            treeViewAnother.SelectOnCollapse = treeView.SelectOnCollapse;
            treeViewAnother.ShowDragNodeCue = treeView.ShowDragNodeCue;
            treeViewAnother.ShowPlusMinus = treeView.ShowPlusMinus;
            treeViewAnother.TransparentControls = treeView.TransparentControls;

            // In a TableLayoutPanel, the old control's cell and column span are set on the new
            // control before it is added, so it takes the same cell. In any other parent, the
            // copied Location, Size, Anchor and Dock place it.
            TableLayoutPanel parentTableLayoutPanel = treeViewParent as TableLayoutPanel;
            if (parentTableLayoutPanel != null)
            {
                int colSpan = parentTableLayoutPanel.GetColumnSpan(treeView);
                TableLayoutPanelCellPosition cellPos = parentTableLayoutPanel.GetCellPosition(treeView);
                parentTableLayoutPanel.SetColumnSpan(treeViewAnother, colSpan);
                parentTableLayoutPanel.SetCellPosition(treeViewAnother, cellPos);
                parentTableLayoutPanel.Controls.Add(treeViewAnother);
            }
            else
            {
                treeViewParent.Controls.Add(treeViewAnother);
            }
            // The new control is added first and the old one removed after it, so the parent never
            // lacks the slot's control.
            treeViewParent.Controls.Remove(treeView);
            // Reassigning the ref argument makes the caller's variable point at the new control.
            treeView = treeViewAnother;
            treeView.Refresh();
            ((System.ComponentModel.ISupportInitialize)(treeViewAnother)).EndInit();
        }

        /// <summary>
        /// Runs once per tree: any existing node makes it return at once, so a second call never
        /// rebuilds or duplicates the list.
        /// </summary>
        public static void FillPrivilegesTree(UserManager manager, ControlCenterTreeView tree, Type entityType)
        {
            if (tree.Nodes.Count > 0)
            {
                return;
            }
            tree.Nodes.Clear();
            // The returned root is not shown itself; its children become the top-level items.
            Node<Privilege> node = manager.GetAllPrivileges(entityType);
            foreach (Node<Privilege> subnode in node.Children)
            {
                // A component privilege is replaced by its own children, one level down. For
                // example, root children A (plain) and C (component with c1 and c2) give the items
                // A, c1, c2. Tags hold the Node<Privilege>, not the Privilege.
                if (subnode.Data.IsComponentPrivilege == true)
                {
                    foreach (Node<Privilege> subsubnode in subnode.Children)
                    {
                        TreeNode treenode = new TreeNode(subsubnode.Data.DisplayName);
                        treenode.ToolTipText = subsubnode.Data.Description;
                        treenode.Tag = subsubnode;
                        tree.Nodes.Add(treenode);
                    }

                    continue;
                }
                TreeNode newnode = new TreeNode(subnode.Data.DisplayName);
                newnode.ToolTipText = subnode.Data.Description;
                newnode.Tag = subnode;
                tree.Nodes.Add(newnode);
            }
        }

        /// <summary>
        /// In checkAll mode, leaves are checked wholesale instead of read from permissions, with
        /// MultiSiteAdministration as the one exception. Otherwise each leaf is filtered and
        /// checked from the container.
        /// </summary>
        public static void FillPermissionsTree(TreeNodeAdvCollection parent, Node<Privilege> node, PermissionContainer permissions, bool checkAll, FilterPermissionContent filter)
        {
            if (node != null)
			{
                foreach (Node<Privilege> subnode in node.Children)
				{
                    // Only leaves pass through the filter. A branch is always added, even if every
                    // child is later skipped; such a branch keeps its own state.
                    if (subnode.Children.Count < 1)
					{
                        if (checkAll == true)
						{
                            // Under checkAll with Filter_notAllowed, the only leaf kept is
                            // MultiSiteAdministration, and only when it is not allowed. Under
                            // checkAll with any other filter, every leaf is kept.
                            if (filter == FilterPermissionContent.Filter_notAllowed)
                            {
                                if (subnode.Data.Id != PrivilegeTypes.Operations.AdministratorOperations.MultiSiteAdministration.UniqueID || MatchFilter(permissions,subnode.Data,filter) == false)
								{
                                    continue;
                                }
                            }
                        }
                        else
						{
                            // Without checkAll, the filter decides for each leaf, and a null
                            // container drops every leaf unless the filter is Filter_all.
                            if (MatchFilter(permissions,subnode.Data,filter) == false)
							{
                                continue;
                            }
                        }
                    }
                    TreeNodeAdv treenode = new TreeNodeAdv(subnode.Data.DisplayName);
                    // Unlike FillPrivilegesTree, the Tag here holds the Privilege itself, not its
                    // Node.
                    treenode.Tag = subnode.Data;
                    treenode.HelpText = subnode.Data.Description;
                    parent.Add(treenode);
                    
                    // The recursion fills the new node's children before DetermineState runs on it
                    // below, so the parent sees its final child states.
                    if (subnode.Children != null && subnode.Children.Count > 0)
					{
                        FillPermissionsTree(treenode.Nodes, subnode, permissions, checkAll, filter);
                    }
                    else
					{
                        if (checkAll == true)
						{
                            // Even under checkAll, MultiSiteAdministration is checked only when
                            // the container holds a permission with the same PrivilegeId, compared
                            // ignoring case.
                            if (subnode.Data.Id == PrivilegeTypes.Operations.AdministratorOperations.MultiSiteAdministration.UniqueID)
                            {
                                if (permissions !=null)
                                {
                                    foreach (Permission permission in permissions.Permissions)
                                    {
                                        if (string.Compare(permission.PrivilegeId, subnode.Data.Id, true) ==0)
										{
                                            treenode.Checked = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other leaves are checked unless the filter is Filter_notAllowed.
                                treenode.Checked = filter != FilterPermissionContent.Filter_notAllowed;
                            }
                        }
                        else
						{
                            if (permissions != null)
							{
                                // The first permission whose PrivilegeId matches, ignoring case,
                                // sets Checked to its FullAccess flag. With no match or a null
                                // container, the leaf's initial state stays.
                                foreach (Permission permission in permissions.Permissions)
								{
                                    if (string.Compare(permission.PrivilegeId, subnode.Data.Id, true) == 0)
									{
                                        treenode.Checked = permission.FullAccess;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // This runs for every added node, leaf or branch, but only changes nodes that
                    // have children.
                    DetermineState(treenode);
                }
            }
        }

        /// <summary>
        /// Mirrors FillPermissionsTree for component hierarchies, with no MultiSiteAdministration
        /// exception. Node text comes from Name, and the Tag holds the ISecurityComponent.
        /// </summary>
        public static void FillComponentsTree(TreeNodeAdvCollection parent, Node<ISecurityComponent> node, PermissionContainer permissions, bool checkAll, FilterPermissionContent filter)
        {
            if (node != null)
			{
                foreach (Node<ISecurityComponent> subnode in node.Children)
				{
                    if (subnode.Children.Count < 1)
					{
                        if (checkAll == true)
						{
                            // Under checkAll with Filter_notAllowed, every leaf is dropped, so the
                            // tree holds only branches.
                            if (filter == FilterPermissionContent.Filter_notAllowed)
							{
                                continue;
                            }
                        }
                        else
						{
                            // The filter matches on ComponentId equality, while the check state
                            // below uses HasAccess, so the two tests can disagree for the same id.
                            if (MatchFilterComponent(permissions, subnode.Data.Id, filter) == false)
                            {
                                continue;
                            }
                        }
                    }
                    TreeNodeAdv treenode = new TreeNodeAdv(subnode.Data.Name);
                    treenode.Tag = subnode.Data;
                    parent.Add(treenode);
                    if (subnode.Children != null && subnode.Children.Count > 0)
					{
                        FillComponentsTree(treenode.Nodes, subnode, permissions, checkAll, filter);
                    }
                    else
					{
                        if (checkAll == true)
						{
                            // Leaves that reach here under checkAll were not dropped by
                            // Filter_notAllowed above, so this assignment checks them.
                            treenode.Checked = filter != FilterPermissionContent.Filter_notAllowed;
                        }
                        else if (permissions != null)
						{
                            // A null or empty component id is left unchecked without asking the
                            // container.
                            treenode.Checked = (!string.IsNullOrEmpty(subnode.Data.Id) && permissions.HasAccess(subnode.Data.Id));
                        }
                    }
                    DetermineState(treenode);
                }
            }
        }
    }
}
