using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// A user the site's security knows, as the site named it at login.
    /// </summary>
    internal class SecurityMember : IUser2
    {
        public SecurityMember(string _resourceID, string _login)
        {
            ResourceID = _resourceID;
            Login = _login;
        }

        public string ResourceID { get; private set; }

        public string Login { get; private set; }
    }
}
