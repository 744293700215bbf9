/*
 * Keyboard entity that is also a security member, built from an id and a name that pass straight
 * to the base review object.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewKeyboard:ReviewObject, IReviewKeyboard, IReviewSecurityMember
    {
        public ReviewKeyboard(string id, string name)
            : base(id, name)
        {
        }
    }
}
