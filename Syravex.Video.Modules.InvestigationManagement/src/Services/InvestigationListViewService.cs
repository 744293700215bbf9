/*
 * Drives the center tree of the investigation view: Init builds and shows a multi-column tree,
 * then the handlers react to mouse, drag and edit events on it. Drops are checked and applied
 * against the investigation selected in the sites tree service, not the node under the cursor, and
 * are handed to the investigation controller to add as attachments. Selection, double-click and
 * context-menu actions are published as event topics on the work item. Add flattens an
 * investigation node into the list of its attachments before passing it to the base tree service.
 */
using Microsoft.Practices.CompositeUI.Services;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infrastructure = Syravex.Video.Modules.Infrastructure.Interface;
using Infrastructure_Library = Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using Microsoft.Practices.CompositeUI.TaskRunner;
using Constants = Syravex.Video.Modules.InvestigationManagement.Constants;
using Syravex.Video.Modules.Infrastructure.UI.Properties;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using EventArgs = System.EventArgs;
using Microsoft.Practices.CompositeUI;
using VMSCommon = Syravex.VideoSolutions.Business.Common;
using System.Data;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;

namespace Syravex.Video.Modules.InvestigationManagement.Services
{
    /// <summary>
    /// Owns one investigations tree created in Init; every handler below reads m_TreeView, and they
    /// are only attached in Init after it is set.
    /// </summary>
    class InvestigationListViewService : Infrastructure_Library.Services.BaseTreeViewService, IInvestigationListViewService
    {
        /// <summary>
        /// Null until Init runs; set once there and never replaced.
        /// </summary>
        InvestigationsTreeView m_TreeView;

        public InvestigationListViewService()
        {

        }

        protected override void Init()
        {
            // Adds the tree as a smart part under the fixed ID "InvestigationsTreeView", then
            // points its presenter at this service's work item.
            m_TreeView = m_WorkItem.SmartParts.AddNew<InvestigationsTreeView>("InvestigationsTreeView");
            m_TreeView.Presenter.WorkItem = this.WorkItem;
            m_TreeView.SelectionMode = TreeSelectionMode.MultiSelectAll;
            m_TreeView.ShowColumnsHeader = true;
            m_TreeView.ShowPlusMinus = true;
            m_TreeView.ShowLines = false;
            m_TreeView.ShowRootLines = true;
            // Label editing starts enabled; MouseDown later switches it on or off for each clicked
            // node.
            m_TreeView.LabelEdit = true;
            // Three columns, 100 pixels wide each, with localized headers for name, creator and
            // timestamp.
            TreeColumnAdv column1 = new TreeColumnAdv();
            column1.Text = ReviewLocalizationManager.Instance.LocalizeString("Name");
            column1.Width = 100;
            TreeColumnAdv column2 = new TreeColumnAdv();
            column2.Text = ReviewLocalizationManager.Instance.LocalizeString("Created By");
            column2.Width = 100;
            TreeColumnAdv column3 = new TreeColumnAdv();
            column3.Text = ReviewLocalizationManager.Instance.LocalizeString("TimeStamp");
            column3.Width = 100;
            m_TreeView.Columns.AddRange(new TreeColumnAdv[] { column1, column2, column3 });

            // The tree is shown in the investigation work item's center workspace and only then
            // passed to base.Init.
            m_WorkItem.WorkItems[WorkItemNames.InvestigationWorkItem].Workspaces["InvestigationViewPaneViewCenterWorkspace"].Show(m_TreeView);
            base.Init(m_TreeView);

            // Drop support and these four handlers are attached after base.Init has taken the
            // tree.
            m_TreeView.AllowDrop = true;
            m_TreeView.NodeEditorValidated += new TreeNodeAdvEditEventHandler(m_TreeView_NodeEditorValidated);
            m_TreeView.DragOver += new DragEventHandler(m_TreeView_DragOver);
            m_TreeView.DragDrop += new DragEventHandler(m_TreeView_DragDrop);
            m_TreeView.MouseDown += new MouseEventHandler(m_TreeView_MouseDown);
        }

        /// <summary>
        /// Sets LabelEdit for the node under the cursor, so an edit started from this click follows
        /// it. Attachment nodes and top-level investigations follow the controller's
        /// CanEditInvestigation, while child investigations are never editable. When a node was
        /// already selected, the controller's description context is switched to the clicked node's
        /// data.
        /// </summary>
        void m_TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            InvestigationModuleController investigationController = (m_WorkItem.WorkItems[WorkItemNames.InvestigationWorkItem] as Infrastructure.Interface.ControlledWorkItem<InvestigationModuleController>).Controller;
            Point point = new Point(e.X, e.Y);
            // PointToNode gives null on empty space; then neither cast below matches and LabelEdit
            // keeps its last value.
            TreeNodeAdv node = m_TreeView.PointToNode(point);
            TreeNodeAdv selectedNode = m_TreeView.SelectedNode;
            Infrastructure.Interface.BusinessEntities.Interfaces.IReviewInvestigationAttachmentTreeNode tmpAttachmentTreeNode = node as Infrastructure.Interface.BusinessEntities.Interfaces.IReviewInvestigationAttachmentTreeNode;
            if (tmpAttachmentTreeNode != null)
            {
                m_TreeView.LabelEdit = investigationController.CanEditInvestigation;
                if (selectedNode != null)
                {
                    investigationController.SetDescriptionContext(tmpAttachmentTreeNode.Data);
                }
            }
            else
            {
                InvestigationTreeNode tmpNode = node as InvestigationTreeNode;
                if (tmpNode != null)
                {
                    if (selectedNode != null)
                    {
                        investigationController.SetDescriptionContext(tmpNode.Data);
                    }
                    if (!tmpNode.ISChildInvestigation)
                    {
                        m_TreeView.LabelEdit = investigationController.CanEditInvestigation;
                    }
                    else
                    {
                        m_TreeView.LabelEdit = false;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Decides the drop effect from the investigation selected in the sites tree service, not
        /// from the node under the cursor. Copy is offered only when the dragged item belongs to
        /// that investigation's site. That means a player tile whose recorded or live content is a
        /// camera with the same SiteID, a receipt tile with the same SiteID, or face crops accepted
        /// by GetFaceDrops. Everything else, including having no investigation selected, gets None.
        /// </summary>
        void m_TreeView_DragOver(object sender, DragEventArgs e)
        {
            InvestigationSitesTreeViewService investigationSitesTreeViewService = Infrastructure.Interface.Helpers.ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationSitesTreeViewService>() as InvestigationSitesTreeViewService;
            InvestigationTreeNode tmpNode = investigationSitesTreeViewService.SelectedNode as InvestigationTreeNode;
            if (tmpNode!=null)
            {       
                // GetType picks the first data format holding a workspace tile; when none does,
                // the drag is treated as a possible face crop list.
                Infrastructure.Interface.BusinessEntities.Interfaces.IWorkspaceTile workspaceTile = GetType<Infrastructure.Interface.BusinessEntities.Interfaces.IWorkspaceTile>(e);
                Infrastructure.Interface.BusinessEntities.IReviewCamera camera = null;
                if (workspaceTile != null)
                {
                    Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer tmpControlVideo = workspaceTile.Content as Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer;
                    if (tmpControlVideo != null)
                    {
                        if (tmpControlVideo.PlayingItem is Infrastructure.Interface.BusinessEntities.ReviewRecordedMediaContent)
                        {
                            Infrastructure.Interface.BusinessEntities.ReviewRecordedMediaContent reviewRecordedMediaContent = tmpControlVideo.PlayingItem as Infrastructure.Interface.BusinessEntities.ReviewRecordedMediaContent;
                            camera = reviewRecordedMediaContent.ContentItem as Infrastructure.Interface.BusinessEntities.IReviewCamera;

                        }
                        else if (tmpControlVideo.PlayingItem is Infrastructure.Interface.BusinessEntities.ReviewLiveMediaContent)
                        {
                            Infrastructure.Interface.BusinessEntities.ReviewLiveMediaContent reviewLiveMediaContent = tmpControlVideo.PlayingItem as Infrastructure.Interface.BusinessEntities.ReviewLiveMediaContent;
                            camera = reviewLiveMediaContent.ContentItem as Infrastructure.Interface.BusinessEntities.IReviewCamera;
                        }
                        // A player showing anything other than recorded or live camera content
                        // leaves camera null and is refused.
                        if (camera != null && camera.SiteID == tmpNode.Data.SiteID)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        Infrastructure.Interface.IReceiptTile receiptTile = workspaceTile as Infrastructure.Interface.IReceiptTile;
                        // Receipt tiles are matched on the receipt's own SiteID against the
                        // selected investigation's SiteID.
                        if (receiptTile != null && receiptTile.Receipt.SiteID == tmpNode.Data.SiteID)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    //drag face crops
                    List<Infrastructure.Interface.BusinessEntities.Interfaces.IReviewFaceCrop> faceCropList = GetFaceDrops(e, tmpNode.Data.SiteID);
                    if (faceCropList!=null)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

        }

        /// <summary>
        /// Applies the drop, through the controller, to the same selected investigation that
        /// DragOver checked. Player tiles are added here without a site check, relying on the
        /// effect DragOver set. Receipt tiles and face crops repeat their site checks. With no
        /// selected investigation the drop does nothing.
        /// </summary>
        void m_TreeView_DragDrop(object sender, DragEventArgs e)
        {
            InvestigationModuleController investigationController = (m_WorkItem.WorkItems[WorkItemNames.InvestigationWorkItem] as Infrastructure.Interface.ControlledWorkItem<InvestigationModuleController>).Controller;
            InvestigationSitesTreeViewService investigationSitesTreeViewService = Infrastructure.Interface.Helpers.ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationSitesTreeViewService>() as InvestigationSitesTreeViewService;
            InvestigationTreeNode tmpNode = investigationSitesTreeViewService.SelectedNode as InvestigationTreeNode;
            if (tmpNode!=null)
            {
                Infrastructure.Interface.BusinessEntities.Interfaces.IWorkspaceTile workspaceTile = GetType<Infrastructure.Interface.BusinessEntities.Interfaces.IWorkspaceTile>(e);
                if (workspaceTile != null)
                {
                    Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer tmpControlVideo = workspaceTile.Content as Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer;
                    if (tmpControlVideo != null)
                    {
                        // The controller takes a list, so the single dropped player is wrapped in
                        // a one-item list.
                        List<Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer> lstPlayers = new List<Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer>();
                        lstPlayers.Add(tmpControlVideo);
                        investigationController.AddVideoAttachmentsFromPlayers(lstPlayers, tmpNode.Data);
                    }
                    else
                    {
                        Infrastructure.Interface.IReceiptTile receiptTile = workspaceTile as Infrastructure.Interface.IReceiptTile;
                        if (receiptTile != null && receiptTile.Receipt.SiteID == tmpNode.Data.SiteID)
                        {
                            investigationController.AddReceiptAttachments(new List<Infrastructure.Interface.IReviewReceipt> { receiptTile.Receipt }, tmpNode.Data);
                        }
                    }
                }
                else
                {
                    // Same GetFaceDrops filter as in DragOver; a null result means nothing is
                    // added.
                    List<Infrastructure.Interface.BusinessEntities.Interfaces.IReviewFaceCrop> faceCropList = GetFaceDrops(e, tmpNode.Data.SiteID);
                    if (faceCropList != null)
                    {
                        investigationController.AddFaceCropAttachments(faceCropList, tmpNode.Data);
                    }
                }

            }
        }

        /// <summary>
        /// Returns the face crops from a dragged list of displayable items. It returns null when
        /// there is no such list, when the list holds no face crop, or when the first crop's site
        /// differs. Only the first crop's SiteID is compared, case-insensitively, and a null or
        /// empty SiteID is accepted. For example, crops from "ab" dropped on site "AB" are all
        /// returned, whatever the later crops' sites are.
        /// </summary>
        private List<Infrastructure.Interface.BusinessEntities.Interfaces.IReviewFaceCrop> GetFaceDrops(DragEventArgs e, string siteId)
        {
            List<Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable> displayableItems = GetType<List<Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable>>(e);
            if (displayableItems != null)
            {
                List<Infrastructure.Interface.BusinessEntities.Interfaces.IReviewFaceCrop> reviewFaceCrops = new List<IReviewFaceCrop>();
                foreach (Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable displayableItem in displayableItems)
                {
                    if (displayableItem is Infrastructure.Interface.BusinessEntities.Interfaces.IReviewFaceCrop)
                    {
                        reviewFaceCrops.Add(displayableItem as Infrastructure.Interface.BusinessEntities.Interfaces.IReviewFaceCrop);
                    }
                }
                if (reviewFaceCrops.Count > 0)
                {
                    if (string.IsNullOrEmpty(reviewFaceCrops[0].SiteID) || string.Compare(reviewFaceCrops[0].SiteID, siteId, true) == 0)
                    {
                        return reviewFaceCrops;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the data object for each of its formats in GetFormats order and returns the first
        /// value that casts to T, or null when none does. If an earlier format holds an unrelated
        /// object, a later format holding a T is still found.
        /// </summary>
        private T GetType<T>(DragEventArgs e) where T :class 
        {
            string[] availableformats = e.Data.GetFormats();
            T t = default(T);
            foreach (string format in availableformats)
            {
                t = e.Data.GetData(format) as T;
                if (t != null)
                {
                    break;
                }
            }
            return t;
        }       

        /// <summary>
        /// Commits an in-place rename to the node's data. A label that is empty or only whitespace
        /// restores the node text from the data's current name. Any other label is stored exactly
        /// as typed, without trimming, so " Case 1 " keeps its spaces. Nodes that are neither
        /// attachments nor investigations are left alone.
        /// </summary>
        void m_TreeView_NodeEditorValidated(object sender, TreeNodeAdvEditEventArgs e)
        {
            Infrastructure.Interface.BusinessEntities.Interfaces.IReviewInvestigationAttachmentTreeNode tmpAttachmentTreeNode = e.Node as Infrastructure.Interface.BusinessEntities.Interfaces.IReviewInvestigationAttachmentTreeNode;
            if (tmpAttachmentTreeNode != null)
            {
                if (e.Label.Trim() == string.Empty)
                {
                    //Cancel and reset to old name
                    e.Node.Text = tmpAttachmentTreeNode.Data.Name;
                }
                else
                {

                    Infrastructure.Interface.BusinessEntities.Interfaces.IReviewInvestigationAttachment attachment = tmpAttachmentTreeNode.Data;
                    attachment.Name = e.Label;
                }
            }
            else
            {
                InvestigationTreeNode tmpNode = e.Node as InvestigationTreeNode;
                if (tmpNode != null)
                {
                    if (e.Label.Trim() == string.Empty)
                    {
                        //Cancel and reset to old name
                        e.Node.Text = tmpNode.Data.Name;
                    }
                    else
                    {
                        tmpNode.Data.Name = e.Label;
                    }                   
                }
            }         
        }



        /// <summary>
        /// The privilege check runs only when the controller has a current investigation, and it
        /// uses that investigation's SiteID; with no current investigation the double-click goes
        /// ahead unchecked. Investigation, site and site-group nodes are published under the
        /// list-view double-click topic to descendant subscribers. All other nodes fall back to the
        /// base handling.
        /// </summary>
        protected override void OnItemDoubleClicked(Infrastructure.Interface.UIEntities.NGTreeNode node)
        {
            IActionCatalogService actionCatalog = (ReviewHelper.Instance.WorkItem.Services.Get<IActionCatalogService>());

            InvestigationModuleController investigationController = (m_WorkItem.WorkItems[WorkItemNames.InvestigationWorkItem] as Infrastructure.Interface.ControlledWorkItem<InvestigationModuleController>).Controller;

            if (investigationController.CurrentInvestigation!=null && !actionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, investigationController.CurrentInvestigation.SiteID, null))
            {
                return;
            }

            if (node is InvestigationTreeNode || node is Infrastructure.Interface.BusinessEntities.ReviewTreeNode<Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSiteInformation>
                || node is Infrastructure.Interface.BusinessEntities.IReviewItem<Infrastructure.Interface.BusinessEntities.IReviewSiteGroup>)
            {
                m_WorkItem.EventTopics[Infrastructure.Interface.Constants.EventTopicNames.InvestigationListViewNodeDoubleClicked]
                                              .Fire(this, new Infrastructure.Interface.EventArgs<Infrastructure.Interface.BusinessEntities.ReviewTreeNode>(node as Infrastructure.Interface.BusinessEntities.ReviewTreeNode), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Descendants);
            }
            else
            {
                base.OnItemDoubleClicked(node);
            }
        }

        /// <summary>
        /// Publishes the newly selected node to descendant subscribers before the base selection
        /// handling runs.
        /// </summary>
        protected override void OnAfterSelect(object sender, EventArgs e)
        {
            m_WorkItem.EventTopics[Infrastructure.Interface.Constants.EventTopicNames.ListViewInvestigationNodeSelected].Fire(this, new Infrastructure.Interface.EventArgs<Infrastructure.Interface.UIEntities.NGTreeNode>(SelectedNode), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Descendants);

            base.OnAfterSelect(sender, e);
        }

        public List<object> DeleteSelectedEntities()
        {
            return new List<object>();
        }

        /// <summary>
        /// Fills list with the displayable items a node stands for, then lets the base service
        /// handle the node. Site and site-group nodes add nothing and skip the base call entirely.
        /// An investigation node is flattened in a fixed order: image attachments, video
        /// attachments and every attachment of each alarm. Then come each receipt followed by its
        /// videos and each face crop followed by its videos, so a receipt with two videos adds
        /// three entries.
        /// </summary>
        protected override void Add(Infrastructure.Interface.UIEntities.NGTreeNode node, List<Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable> list)
        {
            if (node is Infrastructure.Interface.BusinessEntities.ReviewTreeNode<Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSiteInformation>
                || node is Infrastructure.Interface.BusinessEntities.ReviewGroupTreeNode<Infrastructure.Interface.BusinessEntities.IReviewSiteGroup>)
            {
                return;
            }

            ReviewInvestigationReceiptAttachmentTreeNode tmpReceiptAttachmentTreeNode = node as ReviewInvestigationReceiptAttachmentTreeNode;
            ReviewInvestigationFaceCropAttachmentTreeNode tmpfaceCropTreeNode = node as ReviewInvestigationFaceCropAttachmentTreeNode;
            // A face crop node adds its own item and is handled only here.
            if (tmpfaceCropTreeNode!=null)
            {
                list.Add(tmpfaceCropTreeNode.Data);
                base.Add(node, list);
            }

            else if (tmpReceiptAttachmentTreeNode != null)
            {
                list.Add(tmpReceiptAttachmentTreeNode.Data);
                base.Add(node, list);
            }
            else if (node is InvestigationTreeNode)
            {
                InvestigationTreeNode investigationNode = (InvestigationTreeNode)node;

                Infrastructure.Interface.BusinessEntities.IReviewInvestigation inv = investigationNode.Data;

                foreach (Infrastructure.Interface.BusinessEntities.IReviewInvestigationImageAttachment img in inv.ImageAttachments)
                {
                    list.Add(img);
                }

                foreach (Infrastructure.Interface.BusinessEntities.IReviewInvestigationVideoAttachment vid in inv.VideoAttachments)
                {
                    list.Add(vid);
                }

                foreach (Infrastructure.Interface.BusinessEntities.IReviewInvestigationAlarmAttachment alarmAttachment in inv.AlarmAttachments)
                {
                    foreach (Infrastructure.Interface.BusinessEntities.Interfaces.IReviewAttachment alarmItems in alarmAttachment.Alarm.Attachments)
                    {
                        // A direct cast: an alarm attachment that does not implement IDisplayable
                        // raises InvalidCastException here instead of being skipped.
                        list.Add((IDisplayable)alarmItems);
                    }
                }

                foreach (Infrastructure.Interface.BusinessEntities.Interfaces.IReviewInvestigationReceiptAttachment item in inv.ReceiptAttachments)
                {
                    list.Add(item);
                    foreach (Infrastructure.Interface.BusinessEntities.IReviewReceiptVideoAttachment attachment in item.ReceiptVideoAttachments)
                    {
                        list.Add(attachment);
                    }
                }
                foreach (Infrastructure.Interface.BusinessEntities.IReviewInvestigationFaceCropAttachment item in inv.FaceCropAttachments)
                {
                    list.Add(item);
                    foreach (Infrastructure.Interface.BusinessEntities.IReviewFaceCropVideoAttachment attachment in item.VideoAttachments)
                    {
                        list.Add(attachment);
                    }
                }
                
                base.Add(node, list);
            }
            else
            {
                // Any other node adds nothing itself and is left to the base service.
                base.Add(node, list);
            }
        }

        /// <summary>
        /// Publishes the node with global scope under this module's list context-menu topic; the
        /// base handler is not called.
        /// </summary>
        protected override void OnContextMenuOpening(Infrastructure.Interface.UIEntities.NGTreeNode node)
        {
            m_WorkItem.EventTopics[Constants.EventTopicNames.InvestigationListContextMenuOpening]
                                           .Fire(this, new Infrastructure.Interface.EventArgs<Infrastructure.Interface.UIEntities.NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }
    }

}
