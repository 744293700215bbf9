/*
 * Builds and wires the investigation sites tree. Init creates the tree view and the navigation bar
 * as smart parts, shows them in two workspaces of the "InvestigationWorkItem" child work item,
 * hands them to the base class, then hooks label-edit validation and mouse-down. Each mouse-down
 * decides whether labels may be edited and sets the controller's description context. A validated
 * edit writes the new name into the node's data, or restores the old text when the label is blank.
 * Selection and context-menu opening are republished as global event topics, and site and
 * site-group nodes are kept out of dragging and of Add.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using System.Windows.Forms;
using Syravex.Video.Modules.InvestigationManagement.Properties;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.Services
{
    public class InvestigationSitesTreeViewService : BaseTreeViewService, IInvestigationSitesTreeViewService
    {
        private InvestigationSiteTreeView m_TreeView;

        protected override void Init()
        {
            //// Create tree view
            m_TreeView = m_WorkItem.SmartParts.AddNew<InvestigationSiteTreeView>("InvestigationSitesTreeView");
            m_TreeView.Presenter.WorkItem = WorkItem;
            m_TreeView.SelectionMode = Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeSelectionMode.Single;
            m_TreeView.ShowColumnsHeader = false;
            m_TreeView.ShowPlusMinus = true;
            m_TreeView.ShowLines = false;
            m_TreeView.ShowRootLines = true;

            //// Create navigation bar
            m_NavigationBar = m_WorkItem.SmartParts.AddNew<InvestigationNavigationBarView>("InvestigationNavigationBar");

            //// Show views
            m_WorkItem.WorkItems["InvestigationWorkItem"].Workspaces["InvestigationViewPaneViewTopWorkspace"].Show(m_TreeView);
            m_WorkItem.WorkItems["InvestigationWorkItem"].Workspaces["InvestigationNavigationWorkspace"].Show(m_NavigationBar);

            //// Init tree
            base.Init(m_TreeView);
            //// Init navigation bar
            Init(m_NavigationBar);

            m_TreeView.NodeEditorValidated += new TreeNodeAdvEditEventHandler(m_TreeView_NodeEditorValidated);
            m_TreeView.MouseDown += new MouseEventHandler(m_TreeView_MouseDown);
        }

        /// <summary>
        /// Attachment nodes are checked first and return early. Investigation nodes get the same
        /// blank-label handling but are refreshed through UpdateNodeText in both branches. Nodes of
        /// any other type are ignored.
        /// </summary>
        private void m_TreeView_NodeEditorValidated(object sender, TreeNodeAdvEditEventArgs e)
        {
            IReviewInvestigationAttachmentTreeNode attachmentTreeNode = e.Node as IReviewInvestigationAttachmentTreeNode;

            if (attachmentTreeNode != null)
            {
                IReviewInvestigationAttachment attachment = attachmentTreeNode.Data;

                // Trim makes a whitespace-only label such as "   " count as empty, so the node
                // text goes back to the stored name and the data is left unchanged.
                if (e.Label.Trim() == string.Empty)
                {
                    e.Node.Text = attachmentTreeNode.Data.Name;
                    return;
                }

                // The label is stored as typed, without trimming, so " Lobby " keeps its spaces.
                attachment.Name = e.Label;
                return;
            }

            InvestigationTreeNode investigationTreeNode = e.Node as InvestigationTreeNode;

            if (investigationTreeNode != null)
            {
                if (e.Label.Trim() == string.Empty)
                {
                    investigationTreeNode.Text = investigationTreeNode.Data.Name;
                }
                else
                {
                    investigationTreeNode.Data.Name = e.Label;
                }

                UpdateNodeText(investigationTreeNode);
            }
        }

        /// <summary>
        /// Hit-tests the click point, and only an InvestigationTreeNode counts as a hit. Empty
        /// space or any other node type turns label editing off and clears the description context,
        /// so a later edit can only start on an investigation node.
        /// </summary>
        private void m_TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            Point loc = new Point(e.X, e.Y);

            InvestigationTreeNode treeNode = m_TreeView.PointToNode(loc) as InvestigationTreeNode;

            InvestigationModuleController controller = (WorkItem.WorkItems["InvestigationWorkItem"] as ControlledWorkItem<InvestigationModuleController>).Controller;

            if (treeNode == null)
            {
                m_TreeView.LabelEdit = false;
                controller.SetDescriptionContext(null);
                return;
            }

            // Label editing is enabled only when the controller allows investigations to be
            // edited.
            m_TreeView.LabelEdit = controller.CanEditInvestigation;
            controller.SetDescriptionContext(treeNode.Data);
        }

        /// <summary>
        /// After the base handling, the selected node is published under
        /// "InvestigationSiteTreeNodeSelectedEvent" with global scope, so subscribers outside this
        /// work item receive it.
        /// </summary>
        protected override void OnAfterSelect(object sender, EventArgs e)
        {
            base.OnAfterSelect(sender, e);

            NGTreeNode node = SelectedNode;

            EventArgs<NGTreeNode> args = new EventArgs<NGTreeNode>(node);
            m_WorkItem.EventTopics["InvestigationSiteTreeNodeSelectedEvent"].Fire(this, args, m_WorkItem, PublicationScope.Global);
        }

        protected override void OnBeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
        {
            base.OnBeforeExpand(sender, e);
        }

        /// <summary>
        /// The body is empty and the base is not called, so double-clicking a node triggers no
        /// action from this service.
        /// </summary>
        protected override void OnItemDoubleClicked(NGTreeNode node)
        {
        }

        protected override void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            // Returning before the base call means no drag starts for site or site-group nodes.
            if (e.Item is ReviewTreeNode<IReviewSiteInformation> || e.Item is ReviewGroupTreeNode<IReviewSiteGroup>)
            {
                return;
            }

            base.OnItemDrag(sender, e);
        }

        /// <summary>
        /// Site and site-group nodes contribute nothing, and even base.Add is skipped for them. For
        /// an investigation node the order is: image attachments, video attachments, the
        /// attachments of each attached alarm, then each receipt attachment followed by its receipt
        /// videos. After that, base.Add still runs for investigation nodes and for any other node
        /// type.
        /// </summary>
        protected override void Add(NGTreeNode node, List<IDisplayable> list)
        {
            if (node is ReviewTreeNode<IReviewSiteInformation> || node is ReviewGroupTreeNode<IReviewSiteGroup>)
            {
                return;
            }

            if (node is InvestigationTreeNode)
            {
                InvestigationTreeNode investigationTreeNode = (InvestigationTreeNode)node;

                IReviewInvestigation investigation = investigationTreeNode.Data;

                foreach (IReviewInvestigationImageAttachment attachment in investigation.ImageAttachments)
                {
                    list.Add(attachment);
                }

                foreach (IReviewInvestigationVideoAttachment attachment in investigation.VideoAttachments)
                {
                    list.Add(attachment);
                }

                foreach (IReviewInvestigationAlarmAttachment attachment in investigation.AlarmAttachments)
                {
                    foreach (IReviewAttachment alarmAttachment in attachment.Alarm.Attachments)
                    {
                        // The alarm attachment object itself is not added, only the attachments of
                        // its alarm, each cast to IDisplayable.
                        list.Add((IDisplayable)alarmAttachment);
                    }
                }

                foreach (IReviewInvestigationReceiptAttachment attachment in investigation.ReceiptAttachments)
                {
                    list.Add(attachment);
                    foreach (IReviewReceiptVideoAttachment reciptAttachment in attachment.ReceiptVideoAttachments)
                    {
                        list.Add(reciptAttachment);
                    }
                }
            }

            base.Add(node, list);
        }


        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            //// When the context menu is opening, fire an application event so that other items can alter it if needed
            EventArgs<NGTreeNode> e = new EventArgs<NGTreeNode>(node);
            m_WorkItem.EventTopics["InvestigationTreeContextMenuOpening"].Fire(this, e, m_WorkItem, PublicationScope.Global);
        }
    }
}
