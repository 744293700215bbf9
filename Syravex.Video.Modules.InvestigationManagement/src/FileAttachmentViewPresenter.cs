/*
 * Validates the values entered in the file attachment view and turns the chosen file into an
 * attachment on the current investigation. FileAttachmentFinish is the main path. A non-empty path
 * must have a file name and a title, must exist, and must not exceed maxsize; each failure shows a
 * message and returns, leaving the view unchanged. On success, the service creates the attachment,
 * the file's bytes are read into it, it is added to the investigation, and
 * InvestigationAttachmentsAddedEvent is published with a tree node for it. Afterwards,
 * CloseOnComplete decides between closing the parent form and clearing the view.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using System.IO;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Windows.Forms;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class FileAttachmentViewPresenter : Presenter<IFileAttachmentView>
    {
        /// <summary>
        /// The limit in bytes, read from the MaxUploadedFileSize setting when the presenter is
        /// built. For example, a setting of "20971520" allows files up to 20 × 1024 × 1024 bytes. A
        /// value that is not numeric makes Convert.ToInt64 throw.
        /// </summary>
        public long maxsize = Convert.ToInt64(ReviewHelper.Instance.Settings.GetString("MaxUploadedFileSize"));
        private IInvestigationManagerService m_InvServ;

        private bool m_CloseOnComplete;
        public bool CloseOnComplete
        {
            get { return m_CloseOnComplete; }
            set { m_CloseOnComplete = value; }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        public string GetNameOfFile(string path)
        {
            // Trimming lets a path surrounded by spaces still resolve. For example, "
            // C:\data\clip.avi " returns "clip.avi".
            path = path.Trim();

            if (string.IsNullOrEmpty(path) || path.Length == 0)
            {
                return string.Empty;
            }
            
            try
            {
                // The result is discarded. The call is made only so that a malformed path throws,
                // which is then logged and yields an empty name.
                Path.GetFullPath(path);
                return Path.GetFileName(path);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }

            return string.Empty;
        }

        public void FileAttachmentFinish(string txtAttachment, string txtFileName, string txtAnnotation,string txtTitle)
        {
            try
            {
                // An empty path skips all attachment work and falls through to the close-or-clear
                // step at the end.
                if (txtAttachment != "")
                {
                    // The name field is read-only and is filled from the path, so it is empty only
                    // when the path could not be parsed.
                    if (txtFileName == "")
                    {

                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Please enter a File Name."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        View.FocusOnFileName();
                        return;
                    }

                    if (txtTitle == "")
                    {

                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Please enter a title of the attachment."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        View.FocusOnTitle();
                        return;
                    }
                    FileInfo info_file = new FileInfo(txtAttachment);
                    // Existence and size are checked again here because the path may have been
                    // typed rather than picked through the dialog.
                    if (info_file.Exists == false)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File does not exist."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        if (info_file.Length > maxsize)
                        {

                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("file size can not be more than 20 mb."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                    }
                    // The service is looked up from the WorkItem on every call.
                    m_InvServ = WorkItem.Services.Get<IInvestigationManagerService>();

                    // The current investigation is taken from the root WorkItem's state, not from
                    // the controller used by the view.
                    IReviewInvestigation investigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;

                    IReviewInvestigationFileAttachment Invattachment =
                        m_InvServ.NewInvestigationFileAttachment(txtFileName, txtTitle, txtAnnotation, txtAttachment, investigation.SiteID);
                                        
                    FileStream fs = new FileStream(info_file.FullName, FileMode.Open, FileAccess.Read);

                    BinaryReader br = new BinaryReader(fs);

                    // Reads the whole file into memory. The int cast holds because the size check
                    // above keeps the length within maxsize.
                    byte[] payload = br.ReadBytes((int)fs.Length);

                    br.Close();
                    fs.Close();

                    Invattachment.File.Content = payload;

                    // The attachment is added before the event fires, so subscribers see it in the
                    // investigation's collection.
                    investigation.InvestigationAttachments.Add(Invattachment);

                    InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;

                    IList<IReviewInvestigationAttachmentTreeNode> nodes = new List<IReviewInvestigationAttachmentTreeNode>();

                    ReviewInvestigationFileAttachmentTreeNode fileAttachmentTreeNode = new ReviewInvestigationFileAttachmentTreeNode(Invattachment, controller.InvestigationImageIndex);

                    nodes.Add(fileAttachmentTreeNode);

                    InvestigationAttachmentsAddedEventArgs investigationEventArgs = new InvestigationAttachmentsAddedEventArgs(nodes, investigation);

                    // PublicationScope.WorkItem limits delivery to subscribers within this
                    // WorkItem.
                    WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, investigationEventArgs, WorkItem, PublicationScope.WorkItem);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported; the view stays open with its data.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("The file could not be attached."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The cast requires View to be the concrete FileAttachmentView hosted in a form.
            // Setting DialogResult closes that form.
            if (CloseOnComplete)
            {
                ((FileAttachmentView)View).ParentForm.DialogResult = DialogResult.OK;
            }
            else
            {
                View.ClearData();
            }
        }
    }    
}
