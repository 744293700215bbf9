/*
 * Holds the image chosen in the attachment view and turns it into an investigation attachment.
 * LoadImage checks the file's size and extension, then loads it into an off-screen PictureBox and
 * remembers its path. FinishImage requires both the path and the image. It builds the attachment
 * through IInvestigationManagerService, adds it to the current investigation, and raises
 * InvestigationAttachmentsAddedEvent. It then resets its state and either closes the form or
 * clears the view, depending on CloseOnComplete.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Diagnostics;
    using Syravex.Video.Modules.Infrastructure.Library;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using System.IO;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using System.Drawing;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.InvestigationManagement.Entities;


    public class ImageAttachmentViewPresenter : Presenter<IImageAttachmentView>
    {
        #region [Variables]
        private IInvestigationManagerService m_InvServ;
        /// <summary>
        /// Byte limit read from the MaxUploadedFileSize setting when the presenter is constructed;
        /// Convert.ToInt64 throws if the setting is not numeric.
        /// </summary>
        public long maxsize = Convert.ToInt64(ReviewHelper.Instance.Settings.GetString("MaxUploadedFileSize"));
        #endregion
       
        #region Properties
        public bool CloseOnComplete
        {
            get
            {
                return m_CloseOnComplete;
            }
            set
            {
                m_CloseOnComplete = value;
            }
        }
        #endregion

        #region Variables
        private string m_ImagePath;
        private bool m_CloseOnComplete;
        /// <summary>
        /// Never placed on a form. It only holds the loaded Image and decides the size mode;
        /// FinishImage reads its Image to tell whether a load succeeded.
        /// </summary>
        public PictureBox pictureBox1 = new PictureBox();
        #endregion

        #region Override Method
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        #endregion
        
        #region Public Methods

        public void OnCloseView()
        {
            base.CloseView();
        }
        

        public string LoadImage(string fileName)
        {
            // Clears the previous image first, so a rejected file leaves no image and FinishImage
            // will not save it.
            this.pictureBox1.Image = null;

            FileInfo info = new FileInfo(fileName);
            string path = info.FullName;
            // The path is stored even when the size or extension check fails below; FinishImage
            // also requires a non-null image.
            m_ImagePath = info.FullName;
            if (path != string.Empty)
            {
                // Oversized files show a message and return the path without loading any image.
                if (info.Length > maxsize)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("file size can not be more than 20 mb."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.View.FocusOnTitle();
                }
                else
                {
                    string extension = info.Extension.ToLower();
                    // Only these extensions are loaded; any other one shows a message and, as with
                    // size, returns the path with no image held.
                    if (extension == ".jpeg" || extension == ".jpg" || extension == ".gif" || extension == ".bmp" || extension == ".tiff" || extension == ".tif")
                    {
                        try
                        {
                            Image img = Image.FromFile(fileName);

                            // Compares against the box's current size. After one large image the
                            // box stays 496x496, so a later 300x200 image is centered.
                            if (img.Width < this.pictureBox1.Width && img.Height < this.pictureBox1.Height)
                            {
                                this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
                            }
                            else
                            {
                                this.pictureBox1.Size = new Size(496, 496);
                                this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                            }
                            this.pictureBox1.Image = img;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Image.FromFile throws OutOfMemoryException for files GDI+ cannot
                            // decode. The empty return blanks the title box in the view.
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("the selected image file is empty"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return String.Empty;
                        }
                    }

                    else
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Please attach image file only e.g. gif jpeg bmp tiff"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    
                   
                }
            }

            return path;
        }

        public void FinishImage(string strTitle,string strDescription)
        {
            // With no loaded image this skips saving but still runs the reset and close steps
            // below.
            if (string.IsNullOrEmpty(m_ImagePath) == false && this.pictureBox1.Image != null)
            {
                // A blank title stops here and keeps the image and path, so the user can type one
                // and press again.
                if (string.IsNullOrEmpty(strTitle))
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Please enter title."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.View.FocusOnTitle();
                    return;
                }
                m_InvServ = this.WorkItem.Services.Get<IInvestigationManagerService>();

                try
                {
                    // The current investigation is read from the root WorkItem's shared state, not
                    // from the controller.
                    IReviewInvestigation currentInvestigation = this.WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
                    FileInfo info = new FileInfo(m_ImagePath);
                    //Add to the CurrentInvestigation too
                    IReviewInvestigationImageAttachment iria = m_InvServ.NewInvestigationImageAttachment(strTitle, strDescription, (Image)this.pictureBox1.Image.Clone(), info.FullName, info.Name, currentInvestigation.SiteID);
                    currentInvestigation.InvestigationAttachments.Add(iria);
                    InvestigationModuleController controller = (this.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                    IList<IReviewInvestigationAttachmentTreeNode> investigationAttachments = new List<IReviewInvestigationAttachmentTreeNode>();
                    // Wraps the new attachment in a tree node using the controller's image index,
                    // so subscribers can add it to their attachment tree.
                    ReviewInvestigationImageAttachmentTreeNode irian = new ReviewInvestigationImageAttachmentTreeNode(iria, controller.InvestigationImageIndex);
                    investigationAttachments.Add(irian);
                    InvestigationAttachmentsAddedEventArgs e = new InvestigationAttachmentsAddedEventArgs(investigationAttachments, currentInvestigation);
                    // Raised with WorkItem scope, so only subscribers in this WorkItem receive it.
                    this.WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, e, this.WorkItem, PublicationScope.WorkItem);
                }
                catch (Exception ex)
                {
                    // On any failure the error is logged and the method returns before the reset,
                    // leaving the loaded image in place for a retry.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                    this.View.FocusOnTitle();
                    return;
                }
             }
            // Clearing both fields means a second press without a new load saves nothing.
            this.pictureBox1.Image = null;
            m_ImagePath = null;
            // Setting DialogResult on the parent form closes it when it was shown with ShowDialog.
            if (CloseOnComplete)
            {
                ((ImageAttachmentView)View).ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }
            // With CloseOnComplete false (the Add button), the view is emptied and Add disabled
            // for the next image.
            View.ClearData();
        }

        #endregion
       
    }
}
