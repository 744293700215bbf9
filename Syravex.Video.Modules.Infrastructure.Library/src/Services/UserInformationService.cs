using System;
using System.Security;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IUserInformationService"/> the shell registers in the root WorkItem: the
    /// user logged in, the site and the password, as the shell adds them after the login.
    /// </summary>
    public class UserInformationService : IUserInformationService
    {
        private IReviewUser m_User;
        private IReviewSite m_Site;
        private SecureString m_Password;

        /// <summary>Keeps the user logged in to <paramref name="site"/> and the password.</summary>
        public void AddUserInformation(IReviewUser user, IReviewSite site, SecureString password)
        {
            m_User = user;
            m_Site = site;
            m_Password = password;
        }

        /// <summary>The user's login name; null before a user is added.</summary>
        public String UserName
        {
            get { return m_User == null ? null : m_User.Name; }
        }

        /// <summary>The user logged in.</summary>
        public IReviewUser User
        {
            get { return m_User; }
        }

        /// <summary>The site the user logged in to.</summary>
        public IReviewSite Site
        {
            get { return m_Site; }
        }

        /// <summary>The user's password.</summary>
        public SecureString Password
        {
            get { return m_Password; }
        }
    }
}
