/*
 * Handles the investigation pane's commands and events on the module controller. The delete and
 * new-investigation handlers edit the current investigation and keep the tree views in step, and a
 * revert helper resets tree nodes to the last saved state. The pane-switch handlers activate
 * workspaces and work out the current investigation, attachment and description context from
 * whichever tree nodes are selected. The display handlers loop over a DisplayEventArgs list: video
 * and image attachments each get a player tile, and file and image data is written under the
 * application folder through GetAttachmentLocalPath.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {
        #region Command Handlers

        /// <summary>
        /// Removes CurrentAttachment from CurrentInvestigation. CurrentAttachment can hold either
        /// an attachment or a child investigation, so the model collection to edit is chosen by
        /// type, and then the matching rows are removed from the two trees that can show it.
        /// </summary>
        [CommandHandler("InvestigationDeleteAttachmentCommand")]
        public void OnAttachmentDeleteRequest(object sender, EventArgs e)
        {
            if (CurrentAttachment is IReviewInvestigationAttachment)
            {
                IReviewInvestigationAttachment att = CurrentAttachment as IReviewInvestigationAttachment;
                // The privilege check is made against the site of the current investigation, and
                // sub-investigation removal below makes the same check.
                if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, this.CurrentInvestigation.SiteID, null)) return;

                // The model is updated first, so the investigation reflects the deletion even when
                // neither tree holds a node for it.
                CurrentInvestigation.InvestigationAttachments.Remove(att);
                string key = att.UniquID.ToString();
                // Tree nodes are keyed by the item's UniquID as a string. The same key is looked
                // up in the list view tree and in the search result bottom tree, so both panes
                // drop the row and neither keeps showing a deleted item.
                NGTreeNode nodeToRemove = m_InvestigationListViewService.GetNodeByKey(key);
                
                if (nodeToRemove != null)
                {
                    m_InvestigationListViewService.Remove(nodeToRemove);
                }
                
                
                // The search result bottom tree only holds this node when the same investigation
                // is open there, so a missing node is simply skipped.
                NGTreeNode nodeToRemoveSearch = m_InvestigationSearchResultBottomTreeService.GetNodeByKey(key);
                if (nodeToRemoveSearch != null)
                {
                    m_InvestigationSearchResultBottomTreeService.Remove(nodeToRemoveSearch);
                }

            }
            else
            {
                // Anything in CurrentAttachment that is not an investigation attachment is handled
                // as a child investigation of the current one.
                IReviewInvestigation investigation = CurrentAttachment as IReviewInvestigation;
                if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, this.CurrentInvestigation.SiteID, null)) return;
                // Child investigations live in ChildrenInvestigations, not in
                // InvestigationAttachments. Their tree nodes use the same UniquID key scheme as
                // attachments.
                CurrentInvestigation.ChildrenInvestigations.Remove(investigation);
                NGTreeNode nodeToRemove = m_InvestigationListViewService.GetNodeByKey(investigation.UniquID.ToString());
                if (nodeToRemove != null)
                {
                    m_InvestigationListViewService.Remove(nodeToRemove);
                }

                NGTreeNode nodeToRemoveSearch = m_InvestigationSearchResultBottomTreeService.GetNodeByKey(investigation.UniquID.ToString());
                if (nodeToRemoveSearch != null)
                {
                    m_InvestigationSearchResultBottomTreeService.Remove(nodeToRemoveSearch);
                }
            }
        }


        /// <summary>
        /// Starts a new investigation. Before it does, it checks the privilege and, if the current
        /// investigation has unsaved changes, asks the user whether to save them.
        /// </summary>
        [CommandHandler("NewInvestigationCommand")]
        public void OnNewInvestigationRequest(object sender, EventArgs e)
        {             

            AuthorizationService.SitesHasPrivilege(ReviewPrivilegeTypes.Operations.InvestigationManagement);
            // Returns without any UI change when SitesHasPrivilege reports no site with
            // investigation management rights.
            if (!AuthorizationService.SitesHasPrivilege(ReviewPrivilegeTypes.Operations.InvestigationManagement)) return;
                        
            // The save prompt appears only when an investigation is open and HasChanges is true.
            // In every other case the new investigation is shown straight away.
            if (CurrentInvestigation != null && CurrentInvestigation.HasChanges)
            {
                // Yes: the save button is disabled and the add-comments view is opened before the
                // new investigation is shown. No: the object's changes are accepted and the tree
                // nodes are re-pointed to the last saved copy, so the edits that were turned down
                // stop showing in the trees.
                if (ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Do you want to save changes for investigation:") + " " + CurrentInvestigation.Name + " ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    m_SaveButton.Enabled = false;
                    
                    ShowAddCommentsView(); 
                    ShowNewInvestigation();
                }
                else 
                {
                    ((ReviewInvestigation)CurrentInvestigation).AcceptChanges();
                    m_SaveButton.Enabled = false;
                    CancelUIChangesOnSaveCancelRequest(CurrentInvestigation);
                    ShowNewInvestigation();
                }
            }
            else
            {                
                ShowNewInvestigation();
            }
        }

        /// <summary>
        /// Reverts the tree views to the last saved version of an investigation. The entity stored
        /// in the investigation's ExtensionData is translated back into an IReviewInvestigation.
        /// Every tree node with the same UniquID key then gets that object as its Data and its name
        /// as its Text.
        /// </summary>
        private void CancelUIChangesOnSaveCancelRequest(IReviewInvestigation investigation)
        {
            
            IEntityTranslatorService entityTranslator = WorkItem.RootWorkItem.Services.Get<IEntityTranslatorService>();

            IInvestigation investigationEntity = investigation.ExtensionData["NextivaInvestigationExtenstion"] as IInvestigation;

            InvestigationTreeNode node = null;

            // A fresh object is translated from the stored entity, so nothing edited on the
            // in-memory investigation carries over. The same object is assigned to every node
            // found below.
            IReviewInvestigation lastSavedInvestigation = entityTranslator.Translate<IReviewInvestigation>(investigationEntity);


            //revert UI changes

            
            
            
            node  = m_InvestigationSearchResultTopTreeService.GetNodeByKey(investigation.UniquID.ToString()) as InvestigationTreeNode;
            
            // The search result top tree is checked first. If its selected node is this
            // investigation, the bottom tree is refilled, so the attachments it lists match the
            // reverted data and not the dropped edits.
            if (node != null)
            {

                node.Data = lastSavedInvestigation;
                ((TreeNodeAdv)node).Text = node.Data.Name;
                
                if (m_InvestigationSearchResultTopTreeService.SelectedNode == node)
                {
                     FillInvestigationAttachmentsInTree(node.Data, m_InvestigationSearchResultBottomTreeService); //Selected Item in search View
                }
            }

            node = null;
            
            // Next comes the sites tree, refilling the view pane's list when this node is selected
            // there. Only when the sites tree has no such node does the list view node get rebound
            // and renamed, without a refill.
            node = m_InvestigationSitesTreeViewService.GetNodeByKey(investigation.UniquID.ToString()) as InvestigationTreeNode;
            
            if (node != null)
            {

                node.Data = lastSavedInvestigation;
                ((TreeNodeAdv)node).Text = node.Data.Name;
                
                if (m_InvestigationSitesTreeViewService.SelectedNode == node)
                {
                    FillInvestigationAttachmentsInTree(node.Data, m_InvestigationListViewService); //Selected Item in view pane             
                }
            }
            else
            {
                node = m_InvestigationListViewService.GetNodeByKey(investigation.UniquID.ToString()) as InvestigationTreeNode;
                if (node != null)
                {

                    node.Data = lastSavedInvestigation;
                    ((TreeNodeAdv)node).Text = node.Data.Name;
                }
            }
        }
        
        #region Events Subscriptions

        /// <summary>
        /// Runs on the UI thread when the application mode changes. When entering Find mode from
        /// another mode, it restores the last selected tab and the bottom workspace visibility
        /// saved in m_LastSelectedTabName and m_LastStateMainBottomWorkspace.
        /// </summary>
        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnApplicationStateChanged(object sender, StateChangedEventArgs<ApplicationMode> eArgs)
        {		
            if(eArgs.NewValue != eArgs.OldValue )
            {
                IShellLayoutViewService layoutService = WorkItem.Services.Get<IShellLayoutViewService>();
                if (eArgs.NewValue == ApplicationMode.Find)
                {
                    if (!string.IsNullOrEmpty(m_LastSelectedTabName))
                    {
                        // ShowTabOnSelect is turned off only while the saved tab name is assigned,
                        // and is set back to true afterwards.
                        layoutService.ShowTabOnSelect = false;
                        layoutService.SelectedTabName = m_LastSelectedTabName;
                        layoutService.ShowTabOnSelect = true;
                    }

                    // An empty or null saved tab name skips the tab restore, but the bottom
                    // workspace is still shown or hidden from the saved flag.
                    if (m_LastStateMainBottomWorkspace)
                        layoutService.ShowBottomMainWorkSpace();
                    else
                        layoutService.HideBottomMainWorkSpace();
                }
            }          
            // This check sits outside the changed-value test. A Find notification always runs
            // SwitchToInvestigationView, even when the old and new modes are equal.
            if (eArgs.NewValue == ApplicationMode.Find)
            {
                WorkItem.Commands["SwitchToInvestigationView"].Execute();
            }            
        }

        /// <summary>
        /// Brings the investigation pane into the left main workspace. It activates the pane only
        /// when it is not already active, and it loads sites only the first time, since
        /// m_IsFirstLoad is cleared before LoadSites runs.
        /// </summary>
        [CommandHandler("SwitchToInvestigationView")]
        public void SwitchToInvestigationView(object sender, EventArgs e)
        {
            if (WorkItem.Workspaces["LeftMainWorkSpace"].ActiveSmartPart != m_InvestigationPaneView)
            {
                WorkItem.Workspaces["LeftMainWorkSpace"].Activate(m_InvestigationPaneView);                
                
            }

            if (m_IsFirstLoad)
            {
                m_IsFirstLoad = false;
                LoadSites();
            }
        }

        /// <summary>
        /// Activates the view pane and sets the current investigation, description context and
        /// attachment from the tree selections. A selection in the sites tree wins over one in the
        /// list view.
        /// </summary>
        [CommandHandler("ShowInvestigationViewPane")]
        public void SwitchToViewPane(object sender, EventArgs e)
        {

            if (WorkItem.Workspaces["InvestigationPaneMainWorkspace"].ActiveSmartPart != m_InvestigationViewPaneView)
                WorkItem.Workspaces["InvestigationPaneMainWorkspace"].Activate(m_InvestigationViewPaneView);    

        
            InvestigationTreeNode selectedSitesNode = m_InvestigationSitesTreeViewService.SelectedNode as InvestigationTreeNode;
            
            // With no sites tree selection, the list view's selected investigation node alone sets
            // the current investigation. The current attachment is always cleared on this path.
            if (selectedSitesNode == null)
            {

                InvestigationTreeNode selectedInvestigationOnline =
                    m_InvestigationListViewService.SelectedNode as InvestigationTreeNode;
                if (selectedInvestigationOnline == null)
                {
                    SetCurrentInvestigation(null);
                    SetDescriptionContext(null);
                    
                }
                else
                {
                    SetCurrentInvestigation(selectedInvestigationOnline.Data);
                    SetDescriptionContext(selectedInvestigationOnline.Data);
                }
                SetCurrentAttachment(null);
            }
            else
            {

                SetCurrentInvestigation(selectedSitesNode.Data);
                SetDescriptionContext(selectedSitesNode.Data);
                // With a sites tree selection, the list view selection becomes the current
                // attachment. An attachment node is tried first, then a child investigation node,
                // and null is used when neither is selected. For example, a selected child
                // investigation row makes that child the current attachment while its parent stays
                // the current investigation.
                IReviewInvestigationAttachmentTreeNode selecteAttachmentTabNode =
                    m_InvestigationListViewService.SelectedNode as IReviewInvestigationAttachmentTreeNode;
                if (selecteAttachmentTabNode != null)
                {
                    SetCurrentAttachment(selecteAttachmentTabNode.Data);
                }
                else
                {
                    InvestigationTreeNode selectedInvestigationNode =
                        m_InvestigationListViewService.SelectedNode as InvestigationTreeNode;
                    if (selectedInvestigationNode != null)
                    {
                        SetCurrentAttachment(selectedInvestigationNode.Data);
                    }
                    else
                    {
                        SetCurrentAttachment(null);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Activates the search pane. While the search form view is the active smart part in the
        /// search workspace, no result is selected, so all three pieces of context are cleared.
        /// </summary>
        [CommandHandler("ShowInvestigationSearchPane")]
        public void SwitchToSearchPane(object sender, EventArgs e)
        {
            if (WorkItem.Workspaces["InvestigationPaneMainWorkspace"].ActiveSmartPart != m_InvestigationSearchPaneView)
            {
                WorkItem.Workspaces["InvestigationPaneMainWorkspace"].Activate(m_InvestigationSearchPaneView);
            }

            if (WorkItem.Workspaces["InvestigationSearchPaneViewWorkspace"].ActiveSmartPart == m_InvestigationSearchView)
            {
                SetDescriptionContext(null);
                SetCurrentInvestigation(null);
                SetCurrentAttachment(null);
               
            }
            else
            {

                // On the results view, the top tree selection supplies the investigation. Without
                // one, all context is cleared.
                InvestigationTreeNode searchResultTopTreeService =
                    m_InvestigationSearchResultTopTreeService.SelectedNode as InvestigationTreeNode;

                if (searchResultTopTreeService == null)
                {
                    SetDescriptionContext(null);
                    SetCurrentInvestigation(null);
                    SetCurrentAttachment(null);
                }
                else
                {
                    SetDescriptionContext(searchResultTopTreeService.Data);
                    SetCurrentInvestigation(searchResultTopTreeService.Data);
                
                    // The description context is first set to the investigation and then replaced
                    // by the selected bottom tree item. The order matters: the attachment, or
                    // child investigation, is what the description finally shows.
                    IReviewInvestigationAttachmentTreeNode selecteAttachmentTabNode =
                        m_InvestigationSearchResultBottomTreeService.SelectedNode as IReviewInvestigationAttachmentTreeNode;
                    if (selecteAttachmentTabNode != null)
                    {
                        SetDescriptionContext(selecteAttachmentTabNode.Data);
                        SetCurrentAttachment(selecteAttachmentTabNode.Data);
                    }
                    else
                    {
                        InvestigationTreeNode selecteAttachmentNode =
                            m_InvestigationSearchResultBottomTreeService.SelectedNode as InvestigationTreeNode;

                        if (selecteAttachmentNode != null)
                        {
                            SetDescriptionContext(selecteAttachmentNode.Data);
                            SetCurrentAttachment(selecteAttachmentNode.Data);                        
                        }
                        else
                        {
                            // With nothing selected in the bottom tree, the description context
                            // stays on the investigation and only the attachment is cleared.
                            SetCurrentAttachment(null);
                        }
                    }
                }
            }
        }
        
        #endregion


        /// <summary>
        /// Plays video attachments. For each item in the event list it picks or creates a player
        /// tile and then plays the attachment's camera recording between its Start and End.
        /// </summary>
        [EventSubscription("DisplayInvestigationVideoAttachment", ThreadOption.UserInterface)]
        public void OnDisplayInvestigationVideoAttachment(object sender, EventArgs e)
        {
            try
            {
                DisplayEventArgs eArg = e as DisplayEventArgs;
                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                IPlayerService playerService = WorkItem.RootWorkItem.Services.Get<IPlayerService>();

                IEntityTranslatorService translator = WorkItem.RootWorkItem.Services.Get<IEntityTranslatorService>();



                IReviewInvestigationVideoAttachment attachment;

                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> kv in eArg.List)
                {
                    // Items that are not video attachments give a null here. The inner catch then
                    // rethrows, and the outer catch ends the whole loop.
                    attachment = kv.Key as IReviewInvestigationVideoAttachment;

                    try
                    {
                        IPlayerTile PlayerTile = null;
                        Cell placment = Cell.Empty;
                        string modeName = null;


                        // There are three cases for the tile. An existing player tile is reused
                        // and un-maximized if needed. Any other workspace tile is closed and
                        // replaced by a cached player tile at the same location. With no tile, a
                        // cached player tile is shown at the cell and mode named in the extended
                        // data, or at Cell.Empty with a null mode when those entries are missing.
                        if (kv.Value != null && kv.Value["TileExtenstion"] is IWorkspaceTile)
                        {
                            if (kv.Value["TileExtenstion"] is IPlayerTile)
                            {
                                PlayerTile = (IPlayerTile)kv.Value["TileExtenstion"];

                                if (PlayerTile.IsMaximazed)
                                {
                                    workSpaceService.UnMaximizeTile(PlayerTile);
                                }
                            }
                            else
                            {
                                IWorkspaceTile exportTile = kv.Value["TileExtenstion"] as IWorkspaceTile;

                                // The location is read before exportTile.Close(), so the new
                                // player tile takes the same place in the workspace.
                                PlayerTile = playerService.GetPlayerTileFromCache();
                                placment = workSpaceService.GetTileLocation(exportTile);
                                exportTile.Close();
                                workSpaceService.Show(PlayerTile, placment);
                            }
                        }
                        else
                        {
                            PlayerTile = playerService.GetPlayerTileFromCache();
                            if (kv.Value != null && kv.Value["CellExtension"] != null)
                            {
                                placment = (Cell)kv.Value["CellExtension"];
                            }
                            if (kv.Value != null && kv.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                modeName = kv.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            workSpaceService.Show(PlayerTile, placment, modeName);
                        }
                        
                        
                        
                        IReviewCamera camera = attachment.Camera;
                        DateTime start = attachment.Start;
                        DateTime end = attachment.End;
                        DateTime current = DateTime.MinValue;

                        string[] attachmentIcon = new string[]{"RecordedTile.png", "InvestigationTile.png"}; 
                        string[] attachmentOverlayIcon = new string[] { "RecordedTileOverlay.png", "InvestigationTileOverlay.png"};

                        ReviewRecordedMediaContent content = new ReviewRecordedMediaContent(camera, start, end, current, attachmentIcon, attachmentOverlayIcon, false);
                        
                        content.TimeZoneMode = ReviewHelper.Instance.DateTimeManager.TimeZoneMode;
                        // The digital preset is translated from the attachment. When it is not
                        // null, its name becomes the media title.
                        content.DigitalPreset = translator.Translate<IReviewDigitalPreset>(attachment);
                        if (content.DigitalPreset != null)
                            content.MediaTitle = content.DigitalPreset.Name;
                        PlayerTile.PlayRecorded(content);
                    }
                     catch (Exception exp)
                    {
                        // A failure on one known attachment shows a message naming it and is
                        // logged, and the loop moves on to the next item. When the item was not an
                        // attachment, the exception goes up to the outer catch, which shows a
                        // general message and stops any remaining items.
                        if (attachment != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm video attachment") + ": " + attachment.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            throw;
                        }
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exp.ToString());
                    }
                }
            }
            catch (Exception exp)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm video attachment"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exp.ToString());
            }
        }

        /// <summary>
        /// Shows image attachments in player tiles. It uses the same three-way tile choice as the
        /// video handler, then either saves image data already loaded or asks the service to fetch
        /// it.
        /// </summary>
        [EventSubscription("DisplayInvestigationImageAttachment", ThreadOption.UserInterface)]
        public void OnDisplayInvestigationImageAttachment(object sender, EventArgs e)
        {
            try
            {
                DisplayEventArgs eArg = e as DisplayEventArgs;
                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                IPlayerService playerService = WorkItem.RootWorkItem.Services.Get<IPlayerService>();
                


                IReviewInvestigationImageAttachment attachment = null;

                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> kv in eArg.List)
                {
                    // Reset on each pass, so the catch never names the previous item when the cast
                    // on this pass gives null.
                    attachment = null;

                    try
                    {
                        attachment = kv.Key as IReviewInvestigationImageAttachment;

                        IPlayerTile PlayerTile = null;
                        Cell placment = Cell.Empty;
                        string modeName = null;


                        if (kv.Value != null && kv.Value["TileExtenstion"] is IWorkspaceTile)
                        {
                            if (kv.Value["TileExtenstion"] is IPlayerTile)
                            {
                                PlayerTile = (IPlayerTile)kv.Value["TileExtenstion"];

                                if (PlayerTile.IsMaximazed)
                                {
                                    workSpaceService.UnMaximizeTile(PlayerTile);
                                }
                            }
                            else
                            {
                                IWorkspaceTile exportTile = kv.Value["TileExtenstion"] as IWorkspaceTile;

                                PlayerTile = playerService.GetPlayerTileFromCache();
                                placment = workSpaceService.GetTileLocation(exportTile);
                                exportTile.Close();
                                workSpaceService.Show(PlayerTile, placment);
                            }
                        }
                        else
                        {
                            PlayerTile = playerService.GetPlayerTileFromCache();
                            if (kv.Value != null && kv.Value["CellExtension"] != null)
                            {
                                placment = (Cell)kv.Value["CellExtension"];
                            }
                            if (kv.Value != null && kv.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                modeName = kv.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            workSpaceService.Show(PlayerTile, placment, modeName);
                        }

                        // The context carries the tile and the attachment. It is the same object
                        // that goes into the finish event below or into the asynchronous request.
                        InvestigationFileLoadingOperationContext context = new InvestigationFileLoadingOperationContext(PlayerTile, attachment);
                        


                        // When the image is already in memory, it is saved under the application
                        // folder and the finish handler is called directly. Otherwise the tile
                        // shows a waiting message and the data is requested through m_InvService.
                        if (attachment.Image.Image != null)
                        {
                            // GetAttachmentLocalPath throws UnauthorizedAccessException for a name
                            // that resolves outside the application folder. The inner catch
                            // reports that as a failure for this attachment.
                            string imagePath = GetAttachmentLocalPath(attachment.FileName);
                            attachment.Image.Image.Save(imagePath);
                            InvestigationFileDataDownloadedEventArgs receivedMessage =
                                new InvestigationFileDataDownloadedEventArgs(context, imagePath);
                            OnInvestigationImageDataLoadFinished(this, receivedMessage);
                        }
                        else
                        {                    
                            PlayerTile.PlayerWaitMessage = ReviewLocalizationManager.Instance.LocalizeString("Loading...");
                            m_InvService.GetInvestigationFileAttachmentData(context);    
                        }
                    }
                    catch (Exception exp)
                    {
                        if (attachment != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm image attachment") + ": " + attachment.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            throw;
                        }
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exp.ToString());
                    }

                    
                }
            }
            catch (Exception exp)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm image attachment"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exp.ToString());
            }
        }
        
        
        
        /// <summary>
        /// Opens file attachments. Unlike video and image, no tile is used, so the context holds a
        /// null tile. Items that are not file attachments are skipped without a message.
        /// </summary>
        [EventSubscription("DisplayInvestigationFileAttachment", ThreadOption.UserInterface)]
        public void OnDisplayInvestigationFileAttachment(object sender, EventArgs e)
        {
            DisplayEventArgs eArg = e as DisplayEventArgs;
            IReviewInvestigationFileAttachment attachment;

            foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> kv in eArg.List)
            {
                attachment = kv.Key as IReviewInvestigationFileAttachment;
                
                    InvestigationFileLoadingOperationContext context = new InvestigationFileLoadingOperationContext(null, attachment);

                    try
                    {
                        if (attachment != null)
                        {
                            // Content already loaded is written to a local file and passed to
                            // OnInvestigationFileDataLoadFinished. Otherwise the data is requested
                            // through m_InvService with the same context.
                            if (attachment.File.Content != null)
                            {
                                string attachmentsName = attachment.File.Name;

                                string path = GetAttachmentLocalPath(attachmentsName);

                                byte[] data = attachment.File.Content;

                                // FileMode.Create overwrites any earlier file with the same name
                                // in the application folder.
                                FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);

                                fs.Write(data, 0, data.Length);

                                fs.Close();
                                InvestigationFileDataDownloadedEventArgs receivedMessage =
                                    new InvestigationFileDataDownloadedEventArgs(context, path);
                                OnInvestigationFileDataLoadFinished(this, receivedMessage);
                            }
                            else
                            {
                                m_InvService.GetInvestigationFileAttachmentData(context);    
                            }
                                
                        }
                    }
                    catch (Exception exp)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm image attachment") + ": " + attachment.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exp.ToString());
                    }
            }
            
        }
        
        [EventSubscription("DisplayInvestigation", ThreadOption.UserInterface)]
        public void OnDisplayInvestigation(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps an attachment file name to a full path inside the application's startup folder, and
        /// throws if it lands anywhere else. Path.GetFullPath collapses ".." segments, and
        /// Path.Combine returns a rooted fileName unchanged. For example, with the folder C:\App,
        /// the name "..\x.txt" resolves to C:\x.txt, which does not start with "C:\App\", so an
        /// exception is thrown.
        /// </summary>
        private static string GetAttachmentLocalPath(string fileName)
        {
            string baseDir = Path.GetFullPath(System.Windows.Forms.Application.StartupPath);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // Trailing separators are trimmed and exactly one is added back, so the prefix test
            // compares whole folder names. C:\App2\f.txt does not match "C:\App\", but
            // C:\App\f.txt does.
            string basePrefix = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Attachment file name resolves outside the application folder: " + fileName);
            }
            return fullPath;
        }
    
        #endregion


    }
}
