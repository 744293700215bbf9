namespace Syravex.VideoSolutions
{
    /// <summary>
    /// Who makes a request: the user, the host it comes from and the application it uses. Data
    /// access and the ACL checks are made on behalf of a token.
    /// </summary>
    public interface ISecurityToken
    {
        /// <summary>The user's name.</summary>
        string Username { get; }

        /// <summary>The host the request comes from.</summary>
        string HostName { get; }

        /// <summary>The application making the request.</summary>
        string ApplicationName { get; }
    }
}
