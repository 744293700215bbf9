using Syravex.Video.Internal;
using Syravex.VideoSolutions.Business.Server.WCF;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// The token the server's data access works with on behalf of the call being served.
    /// </summary>
    internal static class Security
    {
        /// <summary>
        /// The token of the user of the call being served (that user's name and ID, the calling
        /// application and host); the services' own token outside a logged-in session.
        /// </summary>
        public static ISecurityToken GetAuthenticationToken()
        {
            Token system = (Token)Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
            SessionIdentity identity = ContextMapper.GetCurrentIdentity();
            if (identity == null)
            {
                return system;
            }
            return new Token(identity.Name, identity.FriendlyHostName ?? system.HostName, identity.ApplicationName ?? system.ApplicationName,
                (int)identity.UserId, system.DBConnectionString, system.DatabaseServerType);
        }
    }
}
