/*
 * Converts video attachments of an investigation between the review entity and the business
 * object. A video attachment is a camera with start and end times and an optional digital PTZ
 * position. Both directions use the passed IEntityTranslatorService to translate the nested camera
 * and position objects. ServiceToBusiness stores the business object in ExtensionData under a
 * fixed key, and BusinessToService reuses it when it is present. When it is not, BusinessToService
 * asks the site's investigation manager for a new attachment. On the way back to the review
 * entity, failures while handling the position are logged instead of thrown.
 */
using System;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

using Business= Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    public class InvestigationVideoAttachmentEntityTranslator : EntityMapperTranslator<IReviewInvestigationVideoAttachment, Business.IInvestigationVideoAttachment> 
    {
        #region Public Methods

        /// <summary>
        /// Unlike the file and image translators, this method has no try/catch, so exceptions from
        /// the manager lookup or the nested translations reach the caller.
        /// </summary>
        protected override Business.IInvestigationVideoAttachment BusinessToService(IEntityTranslatorService service, IReviewInvestigationVideoAttachment value)
        {
            Business.IInvestigationVideoAttachment serviceInvestigationVideoAttachment = null;

            if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationVideoAttachmentExtenstion"))
            {
               serviceInvestigationVideoAttachment = value.ExtensionData["NextivaInvestigationVideoAttachmentExtenstion"] as Business.IInvestigationVideoAttachment;
            }
            else
            {
                IInvestigationManagerService investigationManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                Business.IInvestigationManager investigationManager = investigationManagerService.GetManager(value.SiteID);

                // A missing Position is passed on as null to NewVideoAttachmentWithPosition. Only
                // a present position is translated.
                Business.IDigitalPtzPosition position = null;
                if (value.Position != null)
                {
                    position = service.Translate<Business.IDigitalPtzPosition>(value.Position);
                }

                // The camera is always run through the translator service, while start and end
                // times are passed as they are.
                serviceInvestigationVideoAttachment = investigationManager.NewVideoAttachmentWithPosition(service.Translate<Business.ICamera>(value.Camera), value.Start, value.End, position);
            }

            serviceInvestigationVideoAttachment.Description = value.Description;

            // Names longer than 100 characters are cut to their first 100, so a 140-character name
            // keeps characters 0 to 99.
            if (value.Name.Length > 100)
            {
                serviceInvestigationVideoAttachment.Name = value.Name.Substring(0, 100);
            }
            else
            {
                serviceInvestigationVideoAttachment.Name = value.Name;
            }

            return serviceInvestigationVideoAttachment;

        }

        /// <summary>
        /// Returns the trimmed text before the first hyphen, so "Lobby Cam - 1" gives "Lobby Cam".
        /// It returns null for null or empty input, for text without a hyphen, and when the hyphen
        /// is the first character.
        /// </summary>
        private string GetDigitalPresetName(string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
            {
                return null;
            }

            int index = displayName.IndexOf("-");
            if (index > 0)
            {
                return (displayName.Substring(0, index)).Trim();
            }
            else
            {
                return null;
            }
        }

        protected override IReviewInvestigationVideoAttachment ServiceToBusiness(IEntityTranslatorService service, Business.IInvestigationVideoAttachment value)
        {
            ReviewInvestigationVideoAttachment reviewInvestigationVideoAttachment = new ReviewInvestigationVideoAttachment();

            // This is added before the early return, so even an attachment without a camera can be
            // mapped back to this business object.
            reviewInvestigationVideoAttachment.ExtensionData.Add("NextivaInvestigationVideoAttachmentExtenstion", value);

            reviewInvestigationVideoAttachment.ResourceID = value.ResourceID;
            reviewInvestigationVideoAttachment.Name = value.Name;

            // Without a camera, only ResourceID, Name and the stored business object are filled.
            // Owner, times, description and site stay unset.
            if (value.Camera == null)
                return reviewInvestigationVideoAttachment;

            // Preset and position handling sits inside its own try, so a failure there is only
            // logged and the camera and remaining fields are still copied.
            try
            {
                if(value.PtzPosition!=null && value.PtzPosition.Positions.Length > 0)
                {
                    // A null prefix concatenates as empty, so a name without a hyphen yields only
                    // the ResourceID text. "Lobby - clip" with a ResourceID that prints as 42
                    // yields "Lobby42".
                    reviewInvestigationVideoAttachment.DigitalPresetName = GetDigitalPresetName(value.Name) + value.ResourceID;

                    // When the service cannot translate positions, a NullReviewDigitalPtzPosition
                    // placeholder is assigned instead of a translated position.
                    if (service.CanTranslate(typeof(Business.IDigitalPtzPosition), typeof(IReviewDigitalPtzPosition)))
                    {
                        reviewInvestigationVideoAttachment.Position = service.Translate<IReviewDigitalPtzPosition>(value.PtzPosition);
                    }
                    else
                    {
                        reviewInvestigationVideoAttachment.Position = new NullReviewDigitalPtzPosition();
                    }
                }
            }
            catch(Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error translating digital preset video investigation attachment " + ex);
            }

            // The camera is translated here, after the position block, so it is set even when
            // position handling failed.
            reviewInvestigationVideoAttachment.Camera = service.Translate<IReviewCamera>(value.Camera);
            reviewInvestigationVideoAttachment.CreatedBy = new ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
            reviewInvestigationVideoAttachment.Start = value.Start;
            reviewInvestigationVideoAttachment.End = value.End;
            reviewInvestigationVideoAttachment.Description = value.Description;
            reviewInvestigationVideoAttachment.SiteID = value.Identifier.SiteID;

            return reviewInvestigationVideoAttachment;
        }

        #endregion
    }
}
