/*
 * Turns a security member into its review form: a user becomes ReviewUserData with its resource ID
 * and login, and a keyboard becomes ReviewKeyboard with its resource ID and name.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Ptz.Translators
{
    /// <summary>
    /// IReviewSecurityMember
    /// </summary>
    public class SecurityMemberEntityTranslator
    {
        /// <summary>
        /// IReviewSecurityMember
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IReviewSecurityMember ToReviewSecurityMember(ISecurityMember value)
        {
            IReviewSecurityMember result = null;

            IUser user = value as IUser;

            if (user != null)
            {
                result = new ReviewUserData(user.ResourceID, user.Login);
            }

            IKeyboard keyboard = value as IKeyboard;

            // Checked after the user case, so a member implementing both interfaces yields a
            // keyboard; any other type, or null, returns null.
            if (keyboard != null)
            {
                result = new ReviewKeyboard(keyboard.ResourceID, keyboard.Name);
            }

            return result;
        }
    }
}
