/*
 * Converts receipt attachments between the review-side model and the investigation server's
 * file-attachment entity, in both directions. BusinessToService either reuses a server entity
 * stored in ExtensionData or creates a new file attachment from the local file through the site's
 * investigation manager. For a new attachment it also translates each receipt video into a child
 * attachment. ServiceToBusiness copies the server fields into a new receipt entity, stores the
 * server entity under the same key and translates each child back. That shared key lets a round
 * trip reuse the server entity instead of creating another one.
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
    public class InvestigationReceiptAttachmentEntityTranslator : Syravex.Video.Modules.Infrastructure.Library.EntityTranslators.EntityMapperTranslator<IReviewInvestigationReceiptAttachment, IInvestigationFileAttachment>
    {
        /// <summary>
        /// Same flow as the face-crop translator, except that video children are always translated
        /// and any translation failure ends the whole conversion.
        /// </summary>
        protected override IInvestigationFileAttachment BusinessToService(IEntityTranslatorService service, IReviewInvestigationReceiptAttachment value)
        {
            IInvestigationFileAttachment serviceValue = null;
            // Any exception in this block, including a failed child translation, is logged, shown
            // to the user and then rethrown.
            try
            {
                // The key string must match the one ServiceToBusiness writes into ExtensionData.
                if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationFileAttachmentExtenstion"))
                    serviceValue = value.ExtensionData["NextivaInvestigationFileAttachmentExtenstion"] as IInvestigationFileAttachment;
                else
                {
                    Syravex.Video.Modules.Infrastructure.Interface.Services.IInvestigationManagerService investigationSvc =
                    ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                    // The manager is chosen by the attachment's site, so the new attachment is
                    // created on that site.
                    IInvestigationManager manager = investigationSvc.GetManager(value.SiteID);
                    FileInfo info = new FileInfo(value.FileName);
                    if (info.Exists)
                    {
                        serviceValue = manager.NewFileAttachment(info.Name, value.Description, info.DirectoryName);
                    }
                    else
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File does not exist.") + " " + info.FullName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A missing local file gives null after the error message, with no
                        // exception.
                        return null;
                    }

                    // Only new attachments reach this loop, so a reused server entity keeps its
                    // existing children unchanged.
                    foreach (var attachment in value.ReceiptVideoAttachments)
                    {
                        var channelAttachment = service.Translate<IInvestigationVideoAttachment>(attachment);
                        serviceValue.ChildrenAttachments.Add(channelAttachment);
                    }
                }

                // These assignments run for both reused and new entities, so the review-side
                // description and name replace the server values.
                serviceValue.Description = value.Description;
                // This note marks the attachment as a receipt; the face-crop translator writes
                // "FaceCrop" instead.
                serviceValue.AttachmentNotes = "Receipt";
                // Names longer than 100 characters are cut to the first 100.
                if (value.Name.Length > 100)
                    serviceValue.Name = value.Name.Substring(0, 100);
                else
                    serviceValue.Name = value.Name;

                return serviceValue;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

        }

        protected override IReviewInvestigationReceiptAttachment ServiceToBusiness(IEntityTranslatorService service, IInvestigationFileAttachment value)
        {
            // Without the POS manager service no receipt entity is built and the result is null.
            IPOSManagerService posService = ReviewHelper.Instance.WorkItem.RootWorkItem.Services.Get<IPOSManagerService>();
            if (posService == null)
                return null;

            ReviewInvestigationReceiptAttachment reviewValue = new ReviewInvestigationReceiptAttachment();
            reviewValue.ResourceID = value.ResourceID;
            reviewValue.FileName = value.FileName;
            reviewValue.Name = value.Name;
            // Owner and Identifier are read with no null check, so the server entity must carry
            // both.
            reviewValue.CreatedBy = new ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
            reviewValue.Description = value.Description;
            reviewValue.SiteID = value.Identifier.SiteID;
            // The server entity is kept so that a later conversion back reuses it.
            reviewValue.ExtensionData.Add("NextivaInvestigationFileAttachmentExtenstion", value);

            // The typed foreach casts each child, so a child that is not a video attachment raises
            // InvalidCastException.
            foreach (IInvestigationVideoAttachment childValue in value.ChildrenAttachments)
            {
                // Unlike the face-crop translator, no CanTranslate check comes before this call.
                IReviewReceiptVideoAttachment childReviewValue = service.Translate<IReviewReceiptVideoAttachment>(childValue);
                reviewValue.ReceiptVideoAttachments.Add(childReviewValue);
            }
            return reviewValue;
        }
    }
}
