/*
 * Translates an investigation's alarm attachment between the review-side business entity and the
 * service-side entity. ServiceToBusiness keeps the source service object in ExtensionData under a
 * fixed key. BusinessToService reuses that stored object when it is present and otherwise asks the
 * site's investigation manager for a new one. Either way, Description and Name are copied onto the
 * service object, with the name cut to 100 characters.
 */
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    public class InvestigationAlarmAttachmentEntityTranslator : EntityMapperTranslator<IReviewInvestigationAlarmAttachment, IInvestigationAlarmAttachment>
    {
        /// <summary>
        /// Kind of a trick
        /// Currently we cannot create attachments new, since the alarm is not set in the constructor and the Saveable list already is set,
        /// therefor we need an extended Attachment when creation, we bypass this lock with the extension field
        /// </summary>
        protected override IInvestigationAlarmAttachment BusinessToService(IEntityTranslatorService service, IReviewInvestigationAlarmAttachment value)
        {
            IInvestigationAlarmAttachment serviceAttachment = null;

            // An entity produced by ServiceToBusiness carries its service object under this key,
            // so that same object receives the copied fields instead of a new attachment being
            // created.
            if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationAlarmAttachmentExtenstion"))
            {
                serviceAttachment = value.ExtensionData["NextivaInvestigationAlarmAttachmentExtenstion"] as IInvestigationAlarmAttachment;
            }
            else
            {
                // The manager is chosen per site from value.SiteID, and the alarm is translated to
                // its service form before the attachment is created.
                IInvestigationManagerService investigationManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                IInvestigationManager manager = investigationManagerService.GetManager(value.SiteID);
                serviceAttachment = manager.NewAlarmAttachment(service.Translate<IAlarm>(value.Alarm));
            }

            serviceAttachment.Description = value.Description;
            // A 130-character name keeps only its first 100 characters; a name of 100 characters
            // or fewer is copied unchanged.
            if (value.Name.Length > 100)
            {
                serviceAttachment.Name = value.Name.Substring(0, 100);
            }
            else
            {
                serviceAttachment.Name = value.Name;
            }

            return serviceAttachment;
        }

        protected override IReviewInvestigationAlarmAttachment ServiceToBusiness(IEntityTranslatorService service, IInvestigationAlarmAttachment value)
        {
            // ExtensionData is filled through a collection initializer, which adds to the
            // dictionary the new object already holds. CreatedBy is built from the owner's
            // ResourceID and Login, and SiteID comes from the service entity's Identifier.
            return new ReviewInvestigationAlarmAttachment()
            {
                ExtensionData = { { "NextivaInvestigationAlarmAttachmentExtenstion", value } },
                ResourceID = value.ResourceID,
                Alarm = service.Translate<IReviewAlarm>(value.Alarm),
                Name = value.Name,
                CreatedBy = new ReviewUserData(value.Owner.ResourceID, value.Owner.Login),
                Description = value.Description,
                SiteID = value.Identifier.SiteID
            };
        }
    }
}
