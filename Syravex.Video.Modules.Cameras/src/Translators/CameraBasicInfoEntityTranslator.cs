/*
 * This translator maps a review camera to and from the basic camera info of the web service. Each
 * direction copies the same five fields: site, resource ID, name, PTZ and audio.
 */
using Syravex.Video.Modules.Cameras.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Cameras.Translators
{
    class CameraBasicInfoEntityTranslator : EntityMapperTranslator<IReviewCamera, CameraBasicInfo>
    {
        /// <summary>
        /// Only identity, name and the two capability flags are copied. Recording status, PTZ
        /// status, connection state and playback settings are not sent.
        /// </summary>
        protected override CameraBasicInfo BusinessToService(IEntityTranslatorService service, IReviewCamera value)
        {
            CameraBasicInfo basicInfo = new CameraBasicInfo();
            basicInfo.SiteResourceID = value.SiteID;
            basicInfo.ResourceID = value.ResourceID;
            basicInfo.Name = value.Name;
            basicInfo.IsPtz = value.IsPTZ;
            basicInfo.IsAudio = value.HasAudioAssociated;
            return basicInfo;
        }

        /// <summary>
        /// The site ID is copied back from SiteResourceID, so a round trip keeps SiteID, and
        /// Equals, which compares SiteID, matches the original.
        /// </summary>
        protected override IReviewCamera ServiceToBusiness(IEntityTranslatorService service, CameraBasicInfo value)
        {
            // This uses the parameterless constructor, so Start, End and Seek keep DateTime's
            // default values rather than the open range the full constructor sets.
            return new ReviewCamera()
            {
                SiteID = value.SiteResourceID,
                ResourceID = value.ResourceID,
                Name = value.Name,
                HasAudioAssociated = value.IsAudio,
                IsPTZ = value.IsPtz
            };
        }
    }
}
