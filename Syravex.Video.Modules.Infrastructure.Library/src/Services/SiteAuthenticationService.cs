using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="ISiteAuthenticationService"/> the shell registers in the root WorkItem: the
    /// Services module's hosted services check their callers against the user who logged in to
    /// the client (the shell's login dialog, by user name and password).
    /// </summary>
    public class SiteAuthenticationService : ISiteAuthenticationService
    {
        private readonly IUserInformationService m_User;

        /// <summary>Checks callers against the user of <paramref name="user"/>.</summary>
        public SiteAuthenticationService(IUserInformationService user)
        {
            m_User = user;
        }

#pragma warning disable 67 // The client signs in once, in the shell's login dialog; nothing here raises these.
        /// <summary>Raised when a site's authentication type changes.</summary>
        public event GenericEventHandler<string, AuthenticationMode> AuthenticationTypeChanged;
        /// <summary>Raised when a site's login status changes.</summary>
        public event GenericEventHandler<string, LoginStatus> AuthenticationStatusChanged;
        /// <summary>Raised when a site refuses the login.</summary>
        public event GenericEventHandler<string, LoginError> AuthenticationError;
        /// <summary>Raised when the ID token sign-in fails.</summary>
        public event GenericEventHandler<string, LoginError> CompassAuthenticationError;
        /// <summary>Raised when a password change fails.</summary>
        public event GenericEventHandler<string> PasswordChangeError;
        /// <summary>Raised when a password changed.</summary>
        public event GenericEventHandler PasswordChanged;
#pragma warning restore 67

        /// <summary>
        /// True when <paramref name="username"/> is the user logged in to the client (the case of
        /// the name aside) and <paramref name="password"/> is the password the user logged in with.
        /// </summary>
        public bool IsCurrentUser(string username, string password)
        {
            if (m_User.User == null || username == null || password == null
                || !string.Equals(username, m_User.UserName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return password == Plain(m_User.Password);
        }

        /// <summary>
        /// True when <paramref name="idToken"/> is the ID token the current user signed in with;
        /// the client signs in by user name and password only, so no token is.
        /// </summary>
        public bool IsCurrentCompassUser(string idToken)
        {
            string current = GetIdToken();
            return !string.IsNullOrEmpty(idToken) && idToken == current;
        }

        /// <summary>
        /// The ID token the current user signed in with: none, as the client signs in by user
        /// name and password.
        /// </summary>
        public string GetIdToken()
        {
            return null;
        }

        /// <summary>Not called by the modules.</summary>
        public void Authenticate(IAuthenticationInfo info)
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void AuthenticateAnonymousUser()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void CancelAuthentication()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void CancelChangePassword()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void Logout()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void Logout(string siteID)
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void ChangePassword(string username, string oldPassword, string newPassword, ChangePasswordState state)
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public List<CompassLoginInfo> GetCompassLoginInfos()
        {
            throw new NotSupportedException();
        }

        private static string Plain(SecureString secure)
        {
            if (secure == null)
            {
                return null;
            }
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }
    }
}
