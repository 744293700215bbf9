/*
 * Handles the investigation screen's modal windows, its current investigation, and the removal of
 * a deleted investigation from the views. DisplayAddAttachment and ShowNewInvestigation create
 * fresh smart parts and show them in modal windows. SetCurrentInvestigation swaps the
 * investigation stored under "CurrentInvestigation" in the root work item's state. Before the swap
 * it may save or revert the previous one. After the swap it fires events and sets the toolbar
 * items from the edit privileges it fetches, which SetCurrentAttachment later reads through
 * CanEditInvestigation. The remove methods take one investigation out of the site tree, the search
 * result tree and the list view.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Infrastructure.Library.Services;

using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;


namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {
        /// <remarks>
        /// Displays the AddAttachmentView smart part inside a ModalWindow
        /// </remarks>
        public void DisplayAddAttachment()
        {
            // Any exception while building or showing the views is logged and shown in an error
            // message box, and the method then returns normally.
            try
            {
                // Settings for a fixed-size modal window centred on its parent, with the view
                // docked to fill it.
                ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();

                smartPartInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("New Attachment");
                smartPartInfo.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
                smartPartInfo.Modal = true;
                smartPartInfo.AccessibiltyName = "AddNewInvestigationAttachmentAccessibileName";
                smartPartInfo.MaximizeBox = false;
                smartPartInfo.MinimizeBox = false;
                smartPartInfo.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                smartPartInfo.DockStyle = System.Windows.Forms.DockStyle.Fill;
                smartPartInfo.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                // Each of the eight views follows the same pattern. Any instance still registered
                // under its id is removed before AddNew, so every opening of the dialog works with
                // newly created views.
                if (WorkItem.SmartParts.Contains("AddAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["AddAttachmentView"]);
                }
                IAddAttachmentView addAttachmentView = WorkItem.SmartParts.AddNew<AddAttachmentView>("AddAttachmentView");

                if (WorkItem.SmartParts.Contains("VideoAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["VideoAttachmentView"]);
                }
                VideoAttachmentView videoAttView = WorkItem.SmartParts.AddNew<VideoAttachmentView>("VideoAttachmentView");

                if (WorkItem.SmartParts.Contains("AlarmAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["AlarmAttachmentView"]);
                }
                AlarmAttachmentView iventAttView = WorkItem.SmartParts.AddNew<AlarmAttachmentView>("AlarmAttachmentView");

                if (WorkItem.SmartParts.Contains("FileAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["FileAttachmentView"]);
                }
                FileAttachmentView fileAttView = WorkItem.SmartParts.AddNew<FileAttachmentView>("FileAttachmentView");

                if (WorkItem.SmartParts.Contains("ImageAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["ImageAttachmentView"]);
                }
                ImageAttachmentView imageAttView = WorkItem.SmartParts.AddNew<ImageAttachmentView>("ImageAttachmentView");

                if (WorkItem.SmartParts.Contains("ExistingInvestigationAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["ExistingInvestigationAttachmentView"]);
                }
                InvestigationAttachmentView investigationAttView = WorkItem.SmartParts.AddNew<InvestigationAttachmentView>("ExistingInvestigationAttachmentView");

                if (WorkItem.SmartParts.Contains("AddCurrentlyOpenVideosView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["AddCurrentlyOpenVideosView"]);
                }
                AddCurrentlyOpenVideosView currentlyOpenVideosView = WorkItem.SmartParts.AddNew<AddCurrentlyOpenVideosView>("AddCurrentlyOpenVideosView");

                if (WorkItem.SmartParts.Contains("ReceiptAttachmentView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["ReceiptAttachmentView"]);
                }
                ReceiptAttachmentView receiptAttView = WorkItem.SmartParts.AddNew<ReceiptAttachmentView>("ReceiptAttachmentView");

                // If the detail workspace is not registered, the method returns before any window
                // is shown. The views created above stay in SmartParts until the next call
                // replaces them.
                if (WorkItem.Workspaces["AttachmentDetailsWorkSpace"] == null)
                {
                    return;
                }

                // The seven detail views are placed in the detail workspace. The add-attachment
                // view itself is not shown here but in the modal window below.
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(receiptAttView);
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(currentlyOpenVideosView);
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(investigationAttView);
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(iventAttView);
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(fileAttView);
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(imageAttView);
                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Show(videoAttView);

                // SetSize runs after the detail views are placed and before the modal window is
                // shown.
                addAttachmentView.SetSize();

                // The modal window takes its title, icon and border from smartPartInfo.
                WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(addAttachmentView, smartPartInfo);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                ExtendedMessageBox.ShowMessage(e.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Order matters here. The previous investigation is offered for saving first. Then the new
        /// one is stored, its privilege is checked, the change event is fired, and only then are
        /// the edit rights fetched and the toolbar items set.
        /// </summary>
        private void SetCurrentInvestigation(IReviewInvestigation newInvestigation)
        {
            // The previous investigation must be read before the state entry is overwritten below.
            IReviewInvestigation previousInvestigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            // This is set when a save event is fired. It later stops the add-attachment and
            // delete-binder items from being re-enabled while that save is still running.
            bool bSaveInProgress = false;
            if (previousInvestigation != null && previousInvestigation.HasChanges)
            {
                // Unsaved changes are only saved or reverted when the site is connected and the
                // user holds the privilege. Otherwise the previous investigation is left with its
                // changes and no prompt is shown.
                if (IsSiteConnected(previousInvestigation.SiteID))
                {
                    if (ActionCatalog.CanExecute("PriviligeInvestigationManagement", this.WorkItem, previousInvestigation.SiteID, null))
                    {
                        if (ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Do you want to save changes for investigation:") + " " + previousInvestigation.Name + " ?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The attachment items are disabled before the save event fires.
                            // Because bSaveInProgress is set, they stay disabled after this method
                            // ends.
                            SetSaveDeleteAttachEnabled(false);
                            this.WorkItem.EventTopics["InvestigationSaveRequestEvent"].Fire(this, new EventArgs<IReviewInvestigation>(previousInvestigation), this.WorkItem, PublicationScope.Global);
                            bSaveInProgress = true;
                        }
                        else
                        {
                            // If the user answers No, the previous investigation's pending UI
                            // changes are cancelled instead of saved.
                            this.CancelUIChangesOnSaveCancelRequest(previousInvestigation);
                        }
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Warning, "Site was disconnected, no need to check previousInvestigation permissions.");
                }
            }

            // The new case is stored as current before the permission check. Without the privilege
            // it stays current, but no change event fires and the edit buttons are disabled.
            WorkItem.RootWorkItem.State["CurrentInvestigation"] = newInvestigation;

            // A null new investigation skips the privilege check and falls through to the null
            // branch further down.
            if (newInvestigation != null &&
                !ActionCatalog.CanExecute("PriviligeInvestigationManagement", this.WorkItem, newInvestigation.SiteID, null))
            {
                // m_CanEditInvestigation is set directly because the service query below is
                // skipped on this path. AcceptChanges and SetDescriptionContext are not called
                // here either.
                m_CanEditInvestigation = InvestigationUserEditPrivileges.CanNotEdit;
                SetSaveDeleteAttachEnabled(false);
                m_toolBarItemDeleteBinder.Enabled = false;
                m_toolBarItemRevision.Enabled = false;
                this.SaveButton.Enabled = false;
                return;
            }

            // This event is also fired when newInvestigation is null, so subscribers learn that
            // the selection was cleared.
            this.WorkItem.EventTopics["CurrentInvestigationChangedEvent"].Fire(this, new EventArgs<IReviewInvestigation>(newInvestigation), this.WorkItem, PublicationScope.Global);
            
            if (newInvestigation == null)
            {
                // With no investigation, the description context is cleared and every attachment,
                // binder, revision and save item is disabled.
                SetDescriptionContext(null);

                m_toolBarItemViewAddAttachment.Enabled = false;
                m_toolBarItemViewDeleteAttachment.Enabled = false;

                m_toolBarItemSearchAddAttachment.Enabled = false;
                m_toolBarItemSearchDeleteAttachment.Enabled = false;

                m_toolBarItemDeleteBinder.Enabled = false;
                m_toolBarItemRevision.Enabled = false;
                this.SaveButton.Enabled = false;
                return;
            }

            try
            {
                // The service decides the edit rights for the new investigation.
                // CanEditInvestigation then reports them to this method and to
                // SetCurrentAttachment.
                m_CanEditInvestigation = m_InvService.CanEditInvestigation(newInvestigation);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                ExtendedMessageBox.ShowMessage(e.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // On failure the method calls itself with null. That call fires the change event
                // with null, disables all items and returns before reaching this try, so it
                // recurses only once.
                SetCurrentInvestigation(null);
                return;
            }

            // For example, if the user chose Yes above, the add-attachment items stay disabled
            // from the save and the delete-binder item keeps its earlier state. Otherwise all
            // three follow the edit rights.
            if (!bSaveInProgress)
            {
                m_toolBarItemViewAddAttachment.Enabled = m_toolBarItemSearchAddAttachment.Enabled = m_toolBarItemDeleteBinder.Enabled = CanEditInvestigation;
            }

            // Revision is enabled for any investigation the user may manage. The current
            // investigation's changes are then accepted and Save is disabled, so a freshly
            // selected investigation starts with nothing to save.
            m_toolBarItemRevision.Enabled = true;
            (CurrentInvestigation as ReviewInvestigation).AcceptChanges();
            SetDescriptionContext(newInvestigation);
            this.SaveButton.Enabled = false;
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-invokes itself synchronously
        /// through UISyncContextControl.Invoke and returns, then sets the two add items and the two
        /// delete-attachment items. Delete-binder and Save are not touched.
        /// </summary>
        public void SetSaveDeleteAttachEnabled(bool enabled)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> deleg = new GenericEventHandler<bool>(SetSaveDeleteAttachEnabled);
                ReviewHelper.Instance.UISyncContextControl.Invoke(deleg, new object[] { enabled });
                return;
            }
            m_toolBarItemViewAddAttachment.Enabled = m_toolBarItemSearchAddAttachment.Enabled =  m_toolBarItemViewDeleteAttachment.Enabled = m_toolBarItemSearchDeleteAttachment.Enabled = enabled;
        }
        /// <summary>
        /// Stores the selected object and sets the delete-attachment items by its type: null
        /// disables them, and an attachment enables them according to the edit rights. Any other
        /// object enables them according to the edit rights only if a current investigation exists.
        /// </summary>
        void SetCurrentAttachment(object att)
        {
            m_CurrentAttachment = att;

            if (att == null)
            {
                m_toolBarItemViewDeleteAttachment.Enabled = m_toolBarItemSearchDeleteAttachment.Enabled = false;
                return;
            }

            // An attachment becomes the description context, and the method returns before the
            // investigation branch.
            IReviewInvestigationAttachment ivAtt = att as IReviewInvestigationAttachment;
            if (ivAtt!=null)
            {
                m_toolBarItemViewDeleteAttachment.Enabled = m_toolBarItemSearchDeleteAttachment.Enabled = CanEditInvestigation;
                SetDescriptionContext(ivAtt);
                return; 
            }

            // ivn is null when att is neither an attachment nor an investigation, and that null is
            // what reaches SetDescriptionContext below.
            IReviewInvestigation ivn = att as IReviewInvestigation;
            // The check is on CurrentInvestigation, not on ivn. Selecting some other object still
            // enables deletion while an investigation is current.
            if (CurrentInvestigation != null)
            {
                m_toolBarItemViewDeleteAttachment.Enabled = m_toolBarItemSearchDeleteAttachment.Enabled = CanEditInvestigation;
            }
            else
            {
                m_toolBarItemViewDeleteAttachment.Enabled = m_toolBarItemSearchDeleteAttachment.Enabled = false;
            }
            SetDescriptionContext(ivn);
        }
        /// <summary>
        /// Completion callback for an asynchronous delete. AsyncState must hold the
        /// OnDeleteInvestigationHandler that started the call, and EndInvoke rethrows any exception
        /// raised during the delete.
        /// </summary>
        private void OnDeleteInvestigationCompleted(IAsyncResult res)
        {
            try
            {
                OnDeleteInvestigationHandler del = res.AsyncState as OnDeleteInvestigationHandler;
                del.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                // Only a generic localized message is shown to the user. The full exception text
                // goes to the log.
                string msg = ReviewLocalizationManager.Instance.LocalizeString("An error occurred while Deleting investigations.");
                ExtendedMessageBox.ShowMessage(msg, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Looks up the site node by the investigation's SiteID and collects that investigation's
        /// nodes below it. If no site node matches, every top-level ReviewTreeNode in the tree is
        /// searched instead.
        /// </summary>
        public void RemoveInvestigationfromSearchListUI(BaseTreeViewService tree, IReviewInvestigation inv)
        {
            ReviewTreeNode<IReviewSiteInformation> node = tree.GetNodeByKey(inv.SiteID) as ReviewTreeNode<IReviewSiteInformation>;
            List<InvestigationTreeNode> InvsNodes = new List<Entities.InvestigationTreeNode>();
            if (node == null)
            {
                foreach (NGTreeNode nde in tree.Nodes)
                {
                    if (nde is ReviewTreeNode)
                    {
                        InvsNodes.AddRange(GetNodesByInvestigation(inv, nde as ReviewTreeNode, true));
                    }
                }
            }
            else
            {
                InvsNodes = GetNodesByInvestigation(inv, node, true);
            }
            foreach (InvestigationTreeNode nde in InvsNodes)
            {
                // Only nodes still attached to a parent are removed, and parentless nodes in the
                // list are skipped.
                if (nde.Parent != null)
                {
                    tree.Remove(nde);
                }
            }
        }
        /// <summary>
        /// Updates three views after a delete. The site tree's hierarchy is rebuilt from its
        /// selected node and a refresh event is fired for the site node. Matching nodes are removed
        /// from the search results, whose selection is cleared, and the list row is removed.
        /// </summary>
        public void RemoveInvestigationfromUI(IReviewInvestigation inv)
        {
            BuildHierarchyListFromTree(m_InvestigationSitesTreeViewService, m_InvestigationSitesTreeViewService.SelectedNode as InvestigationTreeNode);
            // The refresh event carries the site node found by SiteID, which may be null if no
            // node matches.
            WorkItem.EventTopics["InvestigationSiteRefresh"].Fire(this, new EventArgs<NGTreeNode>(m_InvestigationSitesTreeViewService.GetNodeByKey(inv.SiteID)), WorkItem, PublicationScope.Global);

            RemoveInvestigationfromSearchListUI(m_InvestigationSearchResultTopTreeService, inv);
            m_InvestigationSearchResultTopTreeService.Select(null);

            // List rows are keyed by the investigation's UniquID string, while the site tree is
            // keyed by SiteID.
            NGTreeNode node = m_InvestigationListViewService.GetNodeByKey(inv.UniquID.ToString());
            if (node != null)
            {
                m_InvestigationListViewService.Remove(node);
            }

        }
        /// <summary>
        /// Recreates the add-investigation view and shows it in a fixed-single-border modal window.
        /// This method has no try/catch, so exceptions reach its caller.
        /// </summary>
        private void ShowNewInvestigation()
        {
            // Any earlier instance is removed first so that AddNew registers a fresh view under
            // the same id.
            if (WorkItem.SmartParts.Contains("AddInvestigationView"))
            {
                WorkItem.SmartParts.Remove(WorkItem.SmartParts["AddInvestigationView"]);
            }

            AddNewInvestigationView aniView = WorkItem.SmartParts.AddNew<AddNewInvestigationView>("AddInvestigationView");

            ExtendedWindowSmartPartInfo newWindowSmartPartInfo = new ExtendedWindowSmartPartInfo();
            newWindowSmartPartInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("New Investigation");
            newWindowSmartPartInfo.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            newWindowSmartPartInfo.Modal = true;
            newWindowSmartPartInfo.AccessibiltyName = "AddNewInvestigationWindow";
            newWindowSmartPartInfo.MaximizeBox = false;
            newWindowSmartPartInfo.MinimizeBox = false;
            newWindowSmartPartInfo.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            newWindowSmartPartInfo.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            newWindowSmartPartInfo.DockStyle = System.Windows.Forms.DockStyle.Fill;
            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(aniView, newWindowSmartPartInfo);
        }
    }
}
