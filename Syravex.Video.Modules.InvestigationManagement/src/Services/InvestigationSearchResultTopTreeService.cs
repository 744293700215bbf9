/*
 * Builds and runs the upper tree of investigation search results. Init creates the tree as a smart
 * part, sets multi-select and editable labels, adds four localized columns, shows the tree in the
 * investigation work item's top results workspace and wires the edit and mouse handlers. Pressing
 * on an investigation node passes that investigation to the module controller as description
 * context and allows label editing only when the controller permits it. A validated edit writes
 * the new name back to the investigation unless the label is blank. Each selection is published
 * globally, and Add expands an investigation node into its attachments for display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.InvestigationManagement.Services
{
    class InvestigationSearchResultTopTreeService : BaseTreeViewService, IInvestigationSearchResultTopTreeService
    {
        /// <summary>
        /// Created in Init; every handler below reads it and assumes Init has already run.
        /// </summary>
        InvestigationSearchResultTreeView m_TreeView = null;

        protected override void Init()
        {
            m_TreeView = m_WorkItem.SmartParts.AddNew<InvestigationSearchResultTreeView>("InvestigationSearchResultTopTreeView");
            m_TreeView.Presenter.WorkItem = WorkItem;
            m_TreeView.SelectionMode = TreeSelectionMode.MultiSimple;
            m_TreeView.ShowColumnsHeader = true;
            m_TreeView.ShowPlusMinus = true;
            m_TreeView.ShowLines = false;
            m_TreeView.ShowRootLines = true;
            // This is only the starting value; the MouseDown handler resets LabelEdit on every
            // press based on the node under the cursor.
            m_TreeView.LabelEdit = true;

            base.Init(m_TreeView);
            m_TreeView.MaintainSortOrder = true;

            var nameColumn = new TreeColumnAdv();
            nameColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Name");
            nameColumn.Width = 100;

            var siteColumn = new TreeColumnAdv();
            siteColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Site");
            siteColumn.Width = 100;

            var createdByColumn = new TreeColumnAdv();
            createdByColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Created By");
            createdByColumn.Width = 100;

            var timeStampColumn = new TreeColumnAdv();
            timeStampColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("TimeStamp");
            timeStampColumn.Width = 100;

            // The array order fixes the column order: name, site, creator, timestamp.
            m_TreeView.Columns.AddRange(new TreeColumnAdv[] { nameColumn, siteColumn, createdByColumn, timeStampColumn });

            // Depends on the parent holding a child work item named "InvestigationWorkItem" that
            // has this workspace.
            m_WorkItem.WorkItems["InvestigationWorkItem"].Workspaces["InvestigationSearchResultsTopWorkspace"].Show(m_TreeView);
            m_TreeView.NodeEditorValidated += new TreeNodeAdvEditEventHandler(m_TreeView_NodeEditorValidated);
            m_TreeView.MouseDown += new MouseEventHandler(m_TreeView_MouseDown);

            // AutoSort
            m_TreeView.AutoSortFirstTimeColumn = timeStampColumn;
        }

        /// <summary>
        /// Only investigation nodes are handled. A blank or whitespace-only label such as "   "
        /// puts the node text back to the stored name and leaves the name as it was. Any other
        /// label is stored untrimmed, so "Case A " keeps its trailing space.
        /// </summary>
        void m_TreeView_NodeEditorValidated(object sender, TreeNodeAdvEditEventArgs e)
        {
            var investigationNode = e.Node as InvestigationTreeNode;
            if (investigationNode != null)
            {
                if (e.Label.Trim() == string.Empty)
                {
                    e.Node.Text = investigationNode.Data.Name;
                    return;
                }

                investigationNode.Data.Name = e.Label;
            }            
        }

        void m_TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // The controller is looked up again on each press instead of being cached.
            var controller = (WorkItem.WorkItems["InvestigationWorkItem"] as ControlledWorkItem<InvestigationModuleController>).Controller;

            Point clickPoint = new Point(e.X, e.Y);
            TreeNodeAdv node = m_TreeView.PointToNode(clickPoint);
            var curNode = node as InvestigationTreeNode;
            if (curNode != null)
            {
                controller.SetDescriptionContext(curNode.Data);
                // Empty space or a node of another type turns editing off, so an edit cannot start
                // on those nodes.
                m_TreeView.LabelEdit = controller.CanEditInvestigation;
            }
            else
            {
                m_TreeView.LabelEdit = false;
            }
        }


        /// <summary>
        /// The selected node is cast with as, so subscribers receive null when the selection is not
        /// an investigation node. Global scope delivers the event outside this work item.
        /// </summary>
        protected override void OnAfterSelect(object sender, EventArgs e)
        {
            base.OnAfterSelect(sender, e);
            var node = this.SelectedNode;
            m_WorkItem.EventTopics["SearchTopInvestigationTreeNodeSelectedEvent"].Fire(this, new EventArgs<InvestigationTreeNode>(node as InvestigationTreeNode), m_WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// The base method is not called, so double-clicking in this tree does nothing.
        /// </summary>
        protected override void OnItemDoubleClicked(NGTreeNode node)
        {
        }

        /// <summary>
        /// Site and site-group nodes add nothing and also skip base.Add. For an investigation,
        /// items are appended in this order: images, videos, every attachment of each attached
        /// alarm, then each receipt followed by its own videos; base.Add runs after that. For
        /// example, one image, one alarm with two attachments and one receipt with one video give:
        /// image, alarm item 1, alarm item 2, receipt, receipt video.
        /// </summary>
        protected override void Add(NGTreeNode node, List<IDisplayable> list)
        {
            if (node is ReviewTreeNode<IReviewSiteInformation> || node is ReviewGroupTreeNode<IReviewSiteGroup>)
                return;

            if (node is InvestigationTreeNode)
            {
                var investigationNode = (InvestigationTreeNode)node;
                var investigation = investigationNode.Data;

                foreach (var imageAttachment in investigation.ImageAttachments)
                {
                    list.Add(imageAttachment);
                }

                foreach (var videoAttachment in investigation.VideoAttachments)
                {
                    list.Add(videoAttachment);
                }

                foreach (var alarmAttachment in investigation.AlarmAttachments)
                {
                    foreach (var attachment in alarmAttachment.Alarm.Attachments)
                    {
                        // The explicit cast throws InvalidCastException for any alarm attachment
                        // that does not implement IDisplayable.
                        list.Add((IDisplayable)attachment);
                    }
                }

                foreach (var receiptAttachment in investigation.ReceiptAttachments)
                {
                    list.Add(receiptAttachment);
                    foreach (var receiptVideoAttachment in receiptAttachment.ReceiptVideoAttachments)
                    {
                        list.Add(receiptVideoAttachment);
                    }
                }

            }

            base.Add(node, list);
        }
    }
}
