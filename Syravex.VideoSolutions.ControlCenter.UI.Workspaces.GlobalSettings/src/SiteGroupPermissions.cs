/*
 * Edits which global groups a site group is linked to, shown as one checkbox node per global
 * group. UpdateData builds the nodes from the manager, and SaveData sends back the IDs of the
 * checked nodes the user can change. A node whose Name holds the text returned by QueryParentLink
 * is shown in italic and kept checked. BeforeCheck and the CheckNodes visitor both refuse to clear
 * such a node. The manager must be set through IObserver.Subject before UpdateData, SaveData or
 * any uncheck runs, because they call it directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Provides the editor interface for the SiteGroup member object within the ControlCenter framework.  
    /// </summary>
    public partial class SiteGroupPermissionsPage : ControlCenterEditorPage, IObserver
    {
        #region Fields

        private MultiSitesManager m_manager;
        /// <summary>
        /// Site group being edited; while it is null, SaveData does nothing.
        /// </summary>
        private SiteGroupEntity m_siteGroup;
        /// <summary>
        /// Italic copy of the tree font, used to mark nodes whose check comes from QueryParentLink.
        /// </summary>
        private Font m_inheritedNodeFont;

        #endregion

        #region Constructors / Initialization

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SiteGroupPermissionsPage()
        {
            // Call Designer generated code
            InitializeComponent();
            // Removes the three sample nodes the designer loads from resources, so the list stays
            // empty until UpdateData fills it.
            m_globalGroupsTreeView.Nodes.Clear();
            // Using SizeInPoints with this constructor, which measures in points, keeps the italic
            // copy the same size as the tree font.
            m_inheritedNodeFont = new Font(m_globalGroupsTreeView.Font.Name, m_globalGroupsTreeView.Font.SizeInPoints, FontStyle.Italic);
            FinalizeInitialization(true);
        }

        #endregion

        #region IObserver Members

        ISubject IObserver.Subject
        {
            // The 'as' cast leaves the field null, instead of throwing, when the subject is of
            // another type.
            set { m_manager = value as MultiSitesManager; }
        }

        #endregion

        #region Event Handlers

        private void m_globalGroupsTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Only unchecking is guarded; checking a node always goes through. CanUnlink is asked
            // first, so a node that fails both tests shows only the first message.
            if (e.Node.Checked)
            {
                // We are removing a link between the site group and the global group
                if (!m_manager.CanUnlink(e.Node.Tag as GlobalGroupEntity, m_siteGroup))
                {
                    NonFocusMsgBox.Show(this, ControlCenter.Workspaces.AssemblyStrings.UserInterface.CannotDissociateGlobalGroup, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    return;
                }

                // A non-empty Name marks a node filled from QueryParentLink; that text goes into
                // the message, and cancelling keeps the box checked.
                if (e.Node.Name != string.Empty)
                {
                    NonFocusMsgBox.Show(this, string.Format(ControlCenter.Workspaces.AssemblyStrings.UserInterface.CannotUncheckSiteGroupPermission, e.Node.Name), MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void m_globalGroupsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Also runs when select all or select none changes a node, because setting Checked in
            // code raises the same check events as a click.
            base.Page_Changed(sender, e);
        }

        private void m_selectAllButton_Click(object sender, EventArgs e)
        {
            CheckNodes checkNodesVisitor = new CheckNodes(true);
            this.m_globalGroupsTreeView.VisitAll(checkNodesVisitor);
        }

        private void m_selectNoneButton_Click(object sender, EventArgs e)
        {
            CheckNodes checkNodesVisitor = new CheckNodes(false);
            this.m_globalGroupsTreeView.VisitAll(checkNodesVisitor);
        }

        #endregion
        
        #region IControlCenterEditorPage Members

        /// <summary>
        /// Initializes the strings
        /// </summary>
        protected override void InitializeLabels()
        {
        }

        /// <summary>
        /// Binds the relevant controls to their help topics.
        /// </summary>
        protected override void BindHelpID()
        {
        }

        /// <summary>
        /// Registers to relevant controls changed events
        /// </summary>
        public override void RegisterToChangedEvents()
        {
        }

        /// <summary>
        /// Updates the page controls to display the parent data.
        /// </summary>
        /// <param name="data">Expected a <c>SiteGroupEntity</c> type object.</param>
        public override void UpdateData(object data)
        {
            // Stops redrawing while the list is rebuilt; EndUpdate below turns it back on.
            m_globalGroupsTreeView.BeginUpdate();
            m_globalGroupsTreeView.Nodes.Clear();
            // Null or any other type leaves the list empty, and SaveData then does nothing.
            m_siteGroup = data as SiteGroupEntity;
            if (m_siteGroup != null)
            {
                foreach (GlobalGroupEntity globalGroup in m_manager.QueryGlobalGroups())
                {
                    TreeNode node = new TreeNode(globalGroup.Name);
                    node.Tag = globalGroup;
                    node.ImageIndex = node.SelectedImageIndex = 0;
                    // For example, if AreLinked is false but QueryParentLink returns "North", the
                    // node ends up checked, italic and named "North", and SaveData leaves it out.
                    node.Checked = m_manager.AreLinked(m_siteGroup, globalGroup);
                    string siteGroupName = m_manager.QueryParentLink(m_siteGroup, globalGroup);
                    if (!string.IsNullOrEmpty(siteGroupName))
                    {
                        node.NodeFont = m_inheritedNodeFont;
                        node.Checked = true;
                        node.Name = siteGroupName;
                    }
                    m_globalGroupsTreeView.Nodes.Add(node);              
                }
            }
            m_globalGroupsTreeView.EndUpdate();
        }

        /// <summary>
        /// Validates the page controls.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        public override void ValidateData(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Updates the parent object with the page data.
        /// </summary>
        public override void SaveData(object sender, CancelEventArgs e)
        {
            // No site group is loaded, or CancelData has cleared it.
            if (m_siteGroup == null)
                return;

            List<int> localUserConfigProfileIds = new List<int>();
            foreach (TreeNode childNode in m_globalGroupsTreeView.Nodes)
            {
                // Only checked nodes with an empty Name are collected, so nodes checked because of
                // QueryParentLink are never sent.
                if (childNode.Checked && childNode.Name == string.Empty && childNode.Tag is GlobalGroupEntity)
                    localUserConfigProfileIds.Add((childNode.Tag as GlobalGroupEntity).Id);
            }
            // The list is sent even when it is empty, which happens when no changeable node is
            // checked.
            m_manager.ModifyGlobalGroupAssociations(m_siteGroup, localUserConfigProfileIds);
        }

        /// <summary>
        /// Handles page cancel event.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        public override void CancelData(object sender, EventArgs e)
        {
            // The tree keeps its nodes, but a later SaveData does nothing until UpdateData loads a
            // site group again.
            m_siteGroup = null;
        }

        public override void SyncData(object data)
        {
        }

        #endregion
    }

    /// <summary>
    /// Tree visitor that sets every node it visits to one check state.
    /// </summary>
    class CheckNodes : ITreeNodeVisitor
    {
        private bool m_checked;
        public CheckNodes(bool checkState)
        {
            this.m_checked = checkState;
        }

        #region ITreeNodeVisitor Members

        public bool Visit(TreeNode node)
        {
            if (node.Checked != m_checked)
            {
                // A node with a non-empty Name is never cleared, matching BeforeCheck, so select
                // none skips it instead of raising that message.
                if (!m_checked && node.Name != string.Empty)
                {
                    return false;
                }
                node.Checked = m_checked;
            }
            // Returns false on every path, whether or not the node changed.
            return false;
        }

        #endregion
    }

}
