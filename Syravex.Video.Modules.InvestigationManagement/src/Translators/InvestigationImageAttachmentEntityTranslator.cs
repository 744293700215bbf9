/*
 * Converts image attachments of an investigation between the review-side image entity and the
 * business file-attachment type, the same business type used for plain file attachments.
 * ServiceToBusiness copies the business fields onto a new review image entity and stores the
 * business object in ExtensionData under a fixed image key. BusinessToService reuses that stored
 * object when the key is present. Otherwise it creates a new attachment through the site's
 * investigation manager, but only if the image file exists. Either way, the result is labelled
 * through AttachmentNotes and receives the entity's description and a name of at most 100
 * characters.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Business = Syravex.VideoSolutions.Business.Common;
using Framework = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    public class InvestigationImageAttachmentEntityTranslator : EntityMapperTranslator<Framework.IReviewInvestigationImageAttachment, Business.IInvestigationFileAttachment>
    {
        #region Public Methods

        /// <summary>
        /// Returns null when the image file is missing. If any step throws, the catch shows the
        /// message and returns whatever was built so far, possibly null.
        /// </summary>
        protected override Business.IInvestigationFileAttachment BusinessToService(IEntityTranslatorService service, Framework.IReviewInvestigationImageAttachment value)
        {
            Business.IInvestigationFileAttachment serviceInvestigationFileAttachment = null;

            try
            {
                if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationImageAttachmentExtenstion"))
                {
                    serviceInvestigationFileAttachment = value.ExtensionData["NextivaInvestigationImageAttachmentExtenstion"] as Business.IInvestigationFileAttachment;
                }
                else
                {
                    IInvestigationManagerService investigationManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                    Business.IInvestigationManager investigationManager = investigationManagerService.GetManager(value.SiteID);

                    // ImagePath alone supplies both parts passed to NewFileAttachment. For
                    // example, D:\cases\shot.png gives the name shot.png and the directory
                    // D:\cases.
                    FileInfo filePath = new FileInfo(value.ImagePath);

                    if (filePath.Exists)
                    {
                        serviceInvestigationFileAttachment = investigationManager.NewFileAttachment(filePath.Name, value.Description, filePath.DirectoryName);
                    }
                    else
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File does not exist.") + " " + filePath.FullName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }

                // The file translator writes File into this same property of the same business
                // type, so this value is what differs for image attachments.
                serviceInvestigationFileAttachment.AttachmentNotes = "Image";
                serviceInvestigationFileAttachment.Description = value.Description;

                // Names longer than 100 characters are cut to their first 100, so a 120-character
                // name keeps characters 0 to 99.
                if (value.Name.Length > 100)
                {
                    serviceInvestigationFileAttachment.Name = value.Name.Substring(0, 100);
                }
                else
                {
                    serviceInvestigationFileAttachment.Name = value.Name;
                }     
            }
            catch (System.Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return serviceInvestigationFileAttachment;
        }

        /// <summary>
        /// Copies identity, owner, site, name, file name and description onto a new image entity.
        /// Unlike the file translator, it does not set a File.Name.
        /// </summary>
        protected override Framework.IReviewInvestigationImageAttachment ServiceToBusiness(IEntityTranslatorService service, Business.IInvestigationFileAttachment value)
        {
            Framework.ReviewInvestigationImageAttachment reviewInvestigationFileAttachment = new Framework.ReviewInvestigationImageAttachment();
            reviewInvestigationFileAttachment.ResourceID = value.ResourceID;
            reviewInvestigationFileAttachment.CreatedBy = new Framework.ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
            reviewInvestigationFileAttachment.SiteID = value.Identifier.SiteID;
            reviewInvestigationFileAttachment.Name = value.Name;
            reviewInvestigationFileAttachment.FileName = value.FileName;
            reviewInvestigationFileAttachment.Description = value.Description;
            reviewInvestigationFileAttachment.CreatedBy = new Framework.ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
            reviewInvestigationFileAttachment.SiteID = value.Identifier.SiteID;

            // BusinessToService looks up this same image key to return the stored business object
            // instead of creating a new one.
            reviewInvestigationFileAttachment.ExtensionData.Add("NextivaInvestigationImageAttachmentExtenstion", value);

            return reviewInvestigationFileAttachment;
        }

        #endregion
    }
}
