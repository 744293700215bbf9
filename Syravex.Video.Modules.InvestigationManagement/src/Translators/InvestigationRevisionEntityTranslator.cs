/*
 * Builds a review-side investigation revision from a server revision by copying the site, owner
 * login and annotation and converting the server timestamp through the shared date-time manager.
 */
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Business=Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;


namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    /// <summary>
    /// Only maps server revisions to review revisions; the time is moved into the site's local
    /// time.
    /// </summary>
    public class InvestigationRevisionEntityTranslator : EntityMapperTranslator<IReviewInvestigationRevision, Business.IInvestigationRevision>
    {
        #region Public Methods

        /// <summary>
        /// The value, its Identifier and its Owner are read without null checks, so a null in any
        /// of them throws a NullReferenceException.
        /// </summary>
        protected override IReviewInvestigationRevision ServiceToBusiness(IEntityTranslatorService service, Business.IInvestigationRevision value)
        {
            // The revision's own site ID picks the time zone used for CreationTime, under the
            // SystemDefault mode.
            return new ReviewInvestigationRevision()
            {
                SiteID = value.Identifier.SiteID,
                CreationTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(value.Timestamp, value.Identifier.SiteID, ReviewTimeZoneMode.SystemDefault),
                UserName = value.Owner.Login,
                Annotation = value.Annotation,
            };
        }

        #endregion
    }
}
