using System;

namespace Syravex.VideoSolutions.Business.Extended.Client
{
    /// <summary>The session the client SDK opened on a site, for the administration tools.</summary>
    public static class SiteSessions
    {
        /// <summary>The ID of the session <paramref name="site"/> is logged in with (empty when it is not).</summary>
        public static Guid GetSessionId(this Syravex.VideoSolutions.Business.Client.NextivaSite site)
        {
            return site.SessionID;
        }
    }
}
