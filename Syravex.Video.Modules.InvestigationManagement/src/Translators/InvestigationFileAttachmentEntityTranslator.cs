/*
 * Converts file attachments of an investigation between the review-side entity and the business
 * attachment object, in both directions. ServiceToBusiness copies the business object's fields
 * onto a new review entity and also stores the business object in the entity's ExtensionData under
 * a fixed key. BusinessToService checks for that key first and, if it is there, reuses the stored
 * object, so an attachment that came from the business layer maps back to the same instance. Only
 * when the key is absent does it ask the site's investigation manager for a new attachment, and
 * that requires the file to exist on disk.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

using Business = Syravex.VideoSolutions.Business.Common;
using Framework = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;


namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    public class InvestigationFileAttachmentEntityTranslator : EntityMapperTranslator<Framework.IReviewInvestigationFileAttachment, Business.IInvestigationFileAttachment>
    {
        #region Public Methods

        /// <summary>
        /// Returns null when the file does not exist. If any step throws, the catch only shows the
        /// message, so the result can be null or partly filled.
        /// </summary>
        protected override Business.IInvestigationFileAttachment BusinessToService(IEntityTranslatorService service, Framework.IReviewInvestigationFileAttachment value)
        {
            Business.IInvestigationFileAttachment serviceInvestigationFileAttachment = null;

            try
            {
                 if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationFileAttachmentExtenstion"))
                 {
                    serviceInvestigationFileAttachment = value.ExtensionData["NextivaInvestigationFileAttachmentExtenstion"] as Business.IInvestigationFileAttachment;
                 }
                 else
                 {
                    IInvestigationManagerService investigationManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                    Business.IInvestigationManager investigationManager = investigationManagerService.GetManager(value.SiteID);

                    // The directory passed to NewFileAttachment comes from File.Path, while the
                    // file name comes from File.Name.
                    FileInfo filePath = new FileInfo(value.File.Path);

                    if (filePath.Exists)
                    {
                        serviceInvestigationFileAttachment = investigationManager.NewFileAttachment(value.File.Name, value.Description, filePath.DirectoryName);
                    }
                    else
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File does not exist.") + " " + filePath.FullName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }

                // Description and Name are set on reused and new attachments alike, so edits made
                // on the review entity replace the business values.
                serviceInvestigationFileAttachment.Description = value.Description;
                serviceInvestigationFileAttachment.AttachmentNotes = "File";

                // Names longer than 100 characters are cut to their first 100, so a 130-character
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
        /// The result has both FileName and File.Name set from the business FileName. Owner, site
        /// and description are copied as well.
        /// </summary>
        protected override Framework.IReviewInvestigationFileAttachment ServiceToBusiness(IEntityTranslatorService service, Business.IInvestigationFileAttachment value)
        {
            Framework.ReviewInvestigationFileAttachment reviewInvestigationFileAttachment = new Framework.ReviewInvestigationFileAttachment();

            reviewInvestigationFileAttachment.ResourceID    = value.ResourceID;
            reviewInvestigationFileAttachment.FileName      = value.FileName;
            reviewInvestigationFileAttachment.Name          = value.Name;
            reviewInvestigationFileAttachment.File.Name     = value.FileName;
            reviewInvestigationFileAttachment.CreatedBy     = new Framework.ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
            reviewInvestigationFileAttachment.Description   = value.Description;
            reviewInvestigationFileAttachment.SiteID        = value.Identifier.SiteID;

            // BusinessToService checks for this key, which lets a later translation back return
            // this same business object.
            reviewInvestigationFileAttachment.ExtensionData.Add("NextivaInvestigationFileAttachmentExtenstion", value);

            return reviewInvestigationFileAttachment;
        }

        #endregion
    }
}
