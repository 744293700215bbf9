/*
 * Security member entity that adds nothing to the base review object beyond the
 * IReviewSecurityMember interface.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class ReviewSecurityMember:ReviewObject, IReviewSecurityMember
    {
        #region IReviewSecurityMember Members

        #endregion
    }
}
