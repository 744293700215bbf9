using System;
using Syravex.VideoSolutions;

namespace Syravex.VideoSolutions.Security.Authentication
{
    /// <summary>
    /// A signed-in user's identity as the site's services see it on the calling thread: the
    /// session identity with the user's id in the site's database (used for its rights).
    /// </summary>
    [Serializable]
    public class Identity : SyravexIdentity
    {
        /// <summary>The identity of that user and session, signed in when <paramref name="isAuthenticated"/>.</summary>
        public Identity(string name, int userId, Guid sessionId, ISecurityToken token, bool isAuthenticated)
            : base(name, sessionId, token, isAuthenticated)
        {
            UserId = userId;
        }

        /// <summary>The user's id in the site's database.</summary>
        public int UserId { get; private set; }
    }
}
