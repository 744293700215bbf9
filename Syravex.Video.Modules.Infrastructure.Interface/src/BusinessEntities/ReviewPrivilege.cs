/*
 * Declares the review-side privilege entity; ResourceID, Name and ExtensionData, set by the
 * translator, come from ReviewObject.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewPrivilege : ReviewObject, IReviewPrivilege
    {
        #region Constructors
        public ReviewPrivilege()
        {
        }
        #endregion


    }
}
