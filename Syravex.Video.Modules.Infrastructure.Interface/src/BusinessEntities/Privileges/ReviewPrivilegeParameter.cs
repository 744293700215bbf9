/*
 * Declares a privilege-parameter entity that adds nothing to ReviewObject except marking it as an
 * IReviewPrivilegeParameter.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.Privileges;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Privileges
{
    public class ReviewPrivilegeParameter : ReviewObject
        , IReviewPrivilegeParameter
    {
        #region Constructors
        public ReviewPrivilegeParameter()
        {
        }
        #endregion

  
    }
}
