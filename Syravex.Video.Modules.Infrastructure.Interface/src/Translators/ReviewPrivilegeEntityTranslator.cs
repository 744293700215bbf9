/*
 * Converts privileges between the business-layer IPrivilege and the review-layer IReviewPrivilege.
 * ToReviewPrivilege copies the ID and name and stores the original object in ExtensionData under a
 * fixed key. ToNextivaPrivilege reads that entry back, so a round trip returns the same IPrivilege
 * instance.
 */
using NextivaReviewLib = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Translators
{
    public class ReviewPrivilegeEntityTranslator
    {
        #region Public Methods

        public static Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewPrivilege ToReviewPrivilege(
            Syravex.VideoSolutions.Business.Common.IPrivilege value)
        {
            // The nested ExtensionData initializer adds an entry to the dictionary the new object
            // already has; it does not assign a new dictionary.
            return new NextivaReviewLib.ReviewPrivilege
            {
                ResourceID = value.UniqueID,
                Name = value.Name,
                ExtensionData =
                {
                    {"NextivaPrivilegeExtenstion",value}
                }
            };
        }

        public static Syravex.VideoSolutions.Business.Common.IPrivilege ToNextivaPrivilege(
            Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewPrivilege value)
        {
            Syravex.VideoSolutions.Business.Common.IPrivilege privi = null;

            // Returns null when there is no extension data, the key is absent, or the stored value
            // is not an IPrivilege. The key string must match the one written above exactly.
            if (value.ExtensionData != null && (true == value.ExtensionData.ContainsKey("NextivaPrivilegeExtenstion")))
            {
                privi = value.ExtensionData["NextivaPrivilegeExtenstion"] as Syravex.VideoSolutions.Business.Common.IPrivilege;
            }

            return privi;
        }

        #endregion
    }
}
