/*
 * Converts face-crop attachments between the review model and the investigation service model, in
 * both directions. ServiceToBusiness copies the service object's fields and stores the service
 * object itself in ExtensionData. BusinessToService first looks for that stored object and reuses
 * it. Otherwise it creates a new file attachment from the file on disk through the site's
 * investigation manager and attaches the video children. Child video attachments are translated
 * through the translator service when it can, and otherwise the untranslated originals are passed
 * straight through.
 */
using System;
using Syravex.VideoSolutions.Business.Common;
using System.IO;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;

namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    public class InvestigationFaceCropAttachmentEntityTranslator : Syravex.Video.Modules.Infrastructure.Library.EntityTranslators.EntityMapperTranslator<IReviewInvestigationFaceCropAttachment, IInvestigationFileAttachment>
    {
        protected override IInvestigationFileAttachment BusinessToService(IEntityTranslatorService service, IReviewInvestigationFaceCropAttachment value)
        {
            IInvestigationFileAttachment serviceValue = null;
            try
            {
                // Reuses the service object saved by ServiceToBusiness, so an attachment loaded
                // from the server is not created again as a new file.
                if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationFileAttachmentExtenstion"))
                    serviceValue = value.ExtensionData["NextivaInvestigationFileAttachmentExtenstion"] as IInvestigationFileAttachment;
                else
                {
                    Syravex.Video.Modules.Infrastructure.Interface.Services.IInvestigationManagerService investigationSvc =
                    ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                    // A new attachment is created through the manager for the attachment's own
                    // site, from the file's name and directory.
                    IInvestigationManager manager = investigationSvc.GetManager(value.SiteID);
                    FileInfo info = new FileInfo(value.FileName);
                    if (info.Exists)
                    {
                        serviceValue = manager.NewFileAttachment(info.Name, value.Description, info.DirectoryName);
                    }
                    else
                    {
                        // A missing file shows a localized error with the full path and returns
                        // null instead of throwing.
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File does not exist.") + " " + info.FullName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    if(service.CanTranslate<IInvestigationVideoAttachment, IReviewFaceCropVideoAttachment>())
                    {
                        // Each child is translated on its own; a failed child is logged and
                        // skipped, so the rest still attach.
                        foreach (var attachment in value.VideoAttachments)
                        {
                            try
                            {
                                var channelAttachment = service.Translate<IInvestigationVideoAttachment>(attachment);
                                serviceValue.ChildrenAttachments.Add(channelAttachment);
                            }
                            catch (Exception ex)
                            {
                                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Without a video translator, only the concrete review type carries the
                        // untranslated originals, and any other implementation gets no children.
                        if (value is ReviewInvestigationFaceCropAttachment)
                            foreach (var attachment in (value as ReviewInvestigationFaceCropAttachment).OriginalAttachments)
                            {
                                serviceValue.ChildrenAttachments.Add(attachment);
                            }
                    }
                }

                // Runs for both the reused and the new object, so the current description and name
                // always overwrite the stored values.
                serviceValue.Description = value.Description;
                serviceValue.AttachmentNotes = "FaceCrop";
                // Names longer than 100 characters are cut: a 130-character name keeps only its
                // first 100.
                if (value.Name.Length > 100)
                    serviceValue.Name = value.Name.Substring(0, 100);
                else
                    serviceValue.Name = value.Name;

                return serviceValue;
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user, then rethrown, so the caller still
                // sees the failure.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }

        }

        protected override IReviewInvestigationFaceCropAttachment ServiceToBusiness(IEntityTranslatorService service, IInvestigationFileAttachment value)
        {
            ReviewInvestigationFaceCropAttachment reviewValue = new ReviewInvestigationFaceCropAttachment();
            reviewValue.ResourceID = value.ResourceID;
            reviewValue.FileName = value.FileName;
            reviewValue.Name = value.Name;
            // Owner must be non-null, and only its resource ID and login are kept.
            reviewValue.CreatedBy = new ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
            reviewValue.Description = value.Description;
            reviewValue.SiteID = value.Identifier.SiteID;
            // Saving the service object here is what lets BusinessToService reuse it.
            reviewValue.ExtensionData.Add("NextivaInvestigationFileAttachmentExtenstion", value);

            // Children become review video attachments when a translator exists; otherwise the
            // service child collection is kept as is for the reverse trip.
            if (service.CanTranslate<IReviewFaceCropVideoAttachment, IInvestigationVideoAttachment>())
            {
                foreach (IInvestigationVideoAttachment childValue in value.ChildrenAttachments)
                {
                    IReviewFaceCropVideoAttachment childReviewValue = service.Translate<IReviewFaceCropVideoAttachment>(childValue);
                    reviewValue.VideoAttachments.Add(childReviewValue);
                }
            }
            else
                reviewValue.OriginalAttachments = value.ChildrenAttachments;
            return reviewValue;
        }
    }
}
