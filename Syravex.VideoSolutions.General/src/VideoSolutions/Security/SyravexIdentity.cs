using System;
using System.Security.Principal;

namespace Syravex.VideoSolutions.Security
{
    /// <summary>
    /// The identity of a signed-in session as the services see it on the calling thread: besides
    /// the user's name, the application and host it comes from.
    /// </summary>
    public interface ISyravexIdentity : IIdentity
    {
        /// <summary>The application the session was opened with.</summary>
        string ApplicationName { get; }

        /// <summary>The host name as shown to users.</summary>
        string FriendlyHostName { get; }
    }

    /// <summary>
    /// The identity a site gives a caller at sign-in: its session and token. It travels with each
    /// call made to the site's services (see <see cref="Remoting.SyravexActivator"/>).
    /// </summary>
    [Serializable]
    public class SyravexIdentity : ISyravexIdentity
    {
        /// <summary>An identity of that session, signed in when <paramref name="isAuthenticated"/>.</summary>
        public SyravexIdentity(string name, Guid sessionId, ISecurityToken token, bool isAuthenticated)
        {
            Name = name;
            SessionId = sessionId;
            Token = token;
            IsAuthenticated = isAuthenticated;
        }

        /// <summary>The user's name.</summary>
        public string Name { get; private set; }

        /// <summary>"Syravex".</summary>
        public string AuthenticationType
        {
            get { return "Syravex"; }
        }

        /// <summary>True when the site accepted the sign-in.</summary>
        public bool IsAuthenticated { get; private set; }

        /// <summary>The session the site opened.</summary>
        public Guid SessionId { get; private set; }

        /// <summary>The token the site's data is reached with.</summary>
        public ISecurityToken Token { get; private set; }

        /// <summary>The application the session was opened with.</summary>
        public string ApplicationName { get; set; }

        /// <summary>The host name as shown to users.</summary>
        public string FriendlyHostName { get; set; }
    }
}
