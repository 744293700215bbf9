/*
 * Builds the lower results tree, which shows investigations and their attachments and accepts
 * drops from workspace tiles. Init creates the tree with name and creator columns, shows it in the
 * bottom workspace, calls base.Init and then enables drag and drop. Pressing a node sets the
 * controller's description context and controls label editing; child investigations are never
 * editable. Drag-over and drop both read the investigation selected in the top tree service, so
 * the two trees share that selection. A video player tile or a receipt tile can be dropped to
 * become an attachment of that investigation. A double-click on an investigation raises an event
 * only when the user holds the privilege for its site.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.InvestigationManagement.Services
{
    public class InvestigationSearchResultsBottomTreeService : BaseTreeViewService, IInvestigationSearchResultBottomTreeService
    {
        /// <summary>
        /// Created in Init; the drag and edit handlers assume it is set.
        /// </summary>
        InvestigationSearchResultTreeView m_TreeView = null;

        protected override void Init()
        {
            m_TreeView = m_WorkItem.SmartParts.AddNew<InvestigationSearchResultTreeView>("InvestigationSearchResultBottomTreeView");
            m_TreeView.Presenter.WorkItem = WorkItem;

            m_TreeView.SelectionMode = TreeSelectionMode.MultiSimple;
            m_TreeView.ShowColumnsHeader = true;
            m_TreeView.ShowPlusMinus = true;
            m_TreeView.ShowLines = false;
            m_TreeView.ShowRootLines = true;
            m_TreeView.LabelEdit = true;

            var nameColumn = new TreeColumnAdv();
            nameColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Name");
            nameColumn.Width = 200;

            var createdByColumn = new TreeColumnAdv();
            createdByColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Created By");
            createdByColumn.Width = 100;

            m_TreeView.Columns.AddRange(new TreeColumnAdv[] { nameColumn, createdByColumn });

            // Unlike the top tree, this tree is shown in its workspace before base.Init runs.
            m_WorkItem.WorkItems["InvestigationWorkItem"].Workspaces["InvestigationSearchResultsBottomWorkspace"].Show(m_TreeView);
            base.Init(m_TreeView);

            // A WinForms control raises DragOver and DragDrop only when AllowDrop is true.
            m_TreeView.AllowDrop = true;
            m_TreeView.DragOver += new DragEventHandler(m_TreeView_DragOver);
            m_TreeView.DragDrop += new DragEventHandler(m_TreeView_DragDrop);
            m_TreeView.NodeEditorValidated += new TreeNodeAdvEditEventHandler(m_TreeView_NodeEditorValidated);
            m_TreeView.MouseDown += new MouseEventHandler(m_TreeView_MouseDown);            
        }

        /// <summary>
        /// Works like the top tree's edit handler but renames the attachment entity. A label made
        /// only of spaces restores the node text, and any other label is stored untrimmed.
        /// </summary>
        void m_TreeView_NodeEditorValidated(object sender, TreeNodeAdvEditEventArgs e)
        {
            IReviewInvestigationAttachmentTreeNode attachmentInvestigation = e.Node as IReviewInvestigationAttachmentTreeNode;
            if (attachmentInvestigation != null)
            {
                if (e.Label.Trim() == string.Empty)
                {
                    e.Node.Text = attachmentInvestigation.Data.Name;
                    return;
                }

                attachmentInvestigation.Data.Name = e.Label;
            }            
        }

        /// <summary>
        /// Attachment nodes take their edit permission from the controller. Investigation nodes do
        /// too, unless they are child investigations, which are always read-only. Both kinds become
        /// the description context. A press on empty space or another node type changes nothing, so
        /// LabelEdit keeps the value from the previous press, or true right after Init.
        /// </summary>
        void m_TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            var controller = (WorkItem.WorkItems["InvestigationWorkItem"] as ControlledWorkItem<InvestigationModuleController>).Controller;
            
            Point clickPoint = new Point(e.X, e.Y);
            TreeNodeAdv node = m_TreeView.PointToNode(clickPoint);
            var curNode = node as IReviewInvestigationAttachmentTreeNode;
            if (curNode != null)
            {
                m_TreeView.LabelEdit = controller.CanEditInvestigation;
                controller.SetDescriptionContext(curNode.Data);
            }
            else
            {
                var investigationTreeNode = node as InvestigationTreeNode;
                if (investigationTreeNode != null)
                {
                    controller.SetDescriptionContext(investigationTreeNode.Data);
                    if (investigationTreeNode.ISChildInvestigation == false)
                    {
                        m_TreeView.LabelEdit = controller.CanEditInvestigation;
                    }
                    else
                    {
                        m_TreeView.LabelEdit = false;
                    }
                }
            }
        }

        protected override void OnAfterSelect(object sender, EventArgs e)
        {
            base.OnAfterSelect(sender, e);
            // The selected node is passed as-is, whatever its type, or null, and the event is
            // published globally.
            m_WorkItem.EventTopics["SearchBottomInvestigationTreeNodeSelectedEvent"].Fire(this, new EventArgs<NGTreeNode>(this.SelectedNode), m_WorkItem, PublicationScope.Global);
            
        }

        /// <summary>
        /// An investigation needs the "PriviligeInvestigationManagement" action to be allowed for
        /// its SiteID. If it is denied, nothing happens and base is not called. If it is allowed,
        /// the event goes only to descendant work items. All other nodes fall through to the base
        /// behavior.
        /// </summary>
        protected override void OnItemDoubleClicked(NGTreeNode node)
        {
            var actionCatalogService = ReviewHelper.Instance.WorkItem.Services.Get<IActionCatalogService>();

            if (node is InvestigationTreeNode)
            {
                if (actionCatalogService.CanExecute("PriviligeInvestigationManagement", WorkItem, ((InvestigationTreeNode)node).Data.SiteID) == false) return;

                m_WorkItem.EventTopics["InvestigationSearchBottomTreeNodeDoubleClickedEvent"].Fire(this, new EventArgs<ReviewTreeNode>(node as ReviewTreeNode), m_WorkItem, PublicationScope.Descendants);
            }
            else
                base.OnItemDoubleClicked(node);
        }

        /// <summary>
        /// A receipt attachment node adds its own attachment entity before whatever base.Add
        /// contributes; every other node gets only the base behavior.
        /// </summary>
        protected override void Add(NGTreeNode node, List<IDisplayable> list)
        {
            if (node is ReviewInvestigationReceiptAttachmentTreeNode)
            {
                var receiptAttachment = (ReviewInvestigationReceiptAttachmentTreeNode)node;
                list.Add(receiptAttachment.Data);

                base.Add(node, list);
            }
            else
            {
                base.Add(node, list);
            }
        }

        /// <summary>
        /// With no investigation selected in the top tree the effect is None. A player tile gives
        /// Copy only when its recorded or live item yields a camera whose SiteID equals the
        /// investigation's: camera site 3 with investigation site 3 gives Copy, site 4 gives None.
        /// Otherwise the tile must be a receipt tile from the same site. If no tile is found in the
        /// drag data, the effect is left unchanged.
        /// </summary>
        void m_TreeView_DragOver(object sender, DragEventArgs e)
        {
            // The top tree is reached through the service registered on the shared work item and
            // cast to the concrete class to read its SelectedNode.
            var topTreeService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationSearchResultTopTreeService>() as InvestigationSearchResultTopTreeService;
            var selectedNode = topTreeService.SelectedNode as InvestigationTreeNode;
            if (selectedNode != null)
            {
                var tile = GetType<IWorkspaceTile>(e);
                IReviewCamera camera = null;
                if (tile != null)
                {
                    

                    var continuousPlayer = tile.Content as IPlayer;
                    if (continuousPlayer != null)
                    {
                    if (continuousPlayer.PlayingItem is ReviewRecordedMediaContent)
                    {
                        var recContent = continuousPlayer.PlayingItem as ReviewRecordedMediaContent;
                        camera = recContent.ContentItem as IReviewCamera;
                    }
                    else if(continuousPlayer.PlayingItem is ReviewLiveMediaContent)
                    {
                        var liveContent = continuousPlayer.PlayingItem as ReviewLiveMediaContent;
                        camera = liveContent.ContentItem as IReviewCamera;
                    }

                    // The camera stays null when the playing item is neither recorded nor live
                    // content, or its item is not a camera, and that gives None.
                    if (camera != null && camera.SiteID == selectedNode.Data.SiteID)
                       e.Effect = DragDropEffects.Copy;
                    else
                        e.Effect = DragDropEffects.None;
                }
                    else
                    {
                        var receiptTile = tile as IReceiptTile;
                        if (receiptTile != null && receiptTile.Receipt.SiteID == selectedNode.Data.SiteID)                            
                            e.Effect = DragDropEffects.Copy;
                        else
                            e.Effect = DragDropEffects.None;
                    }
                }
            }
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// The drop handler repeats the selection and tile lookups done during drag-over. A player
        /// tile is wrapped in a one-item list and passed to the controller with the selected
        /// investigation. A receipt tile is added only when its receipt's SiteID matches the
        /// investigation's.
        /// </summary>
        void m_TreeView_DragDrop(object sender, DragEventArgs e)
        {
            var controller = (WorkItem.WorkItems["InvestigationWorkItem"] as ControlledWorkItem<InvestigationModuleController>).Controller;
            var topTreeService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationSearchResultTopTreeService>() as InvestigationSearchResultTopTreeService;
            var selectedNode = topTreeService.SelectedNode as InvestigationTreeNode;
            if (selectedNode != null)
            {
                var tile = GetType<IWorkspaceTile>(e);
                if (tile != null)
                {
                    var continuousPlayer = tile.Content as IPlayer;
                    if (continuousPlayer != null)
                    {
                        var players = new List<IPlayer>();
                        players.Add(continuousPlayer);
                        controller.AddVideoAttachmentsFromPlayers(players, selectedNode.Data);
                    }
                    else
                    {
                        var receiptTile = tile as IReceiptTile;
                        if (receiptTile != null && receiptTile.Receipt.SiteID == selectedNode.Data.SiteID)
                            controller.AddReceiptAttachments(new List<IReviewReceipt> { receiptTile.Receipt }, selectedNode.Data);
                    }
                }
            }
        }

        /// <summary>
        /// Tries the formats in the order GetFormats returns them and gives back the first payload
        /// that is a T, or null if none matches.
        /// </summary>
        T GetType<T>(DragEventArgs e) where T : class
        {
            String[] formats = e.Data.GetFormats();
            T result = null;
            foreach (var format in formats)
            {
                result = e.Data.GetData(format) as T;
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }
    }
}
