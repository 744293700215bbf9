/*
 * Declares site login: authenticating with an IAuthenticationInfo or anonymously, cancelling, and
 * logging out with or without a site ID. It covers changing a password through a
 * ChangePasswordState, checking whether a user name and password or an ID token belong to the
 * current user, and reading login infos. Outcomes are reported through events, most carrying a
 * string with the mode, status or LoginError.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface ISiteAuthenticationService
    {
        void Authenticate(IAuthenticationInfo info);
        void AuthenticateAnonymousUser();
        void CancelAuthentication();
        void CancelChangePassword();
        void Logout();
        void Logout(string siteID);
        bool IsCurrentUser(string username, string password);
        bool IsCurrentCompassUser(string idToken);
        void ChangePassword(string username, string oldPassword, string newPassword, ChangePasswordState state);
        string GetIdToken();
        List<CompassLoginInfo> GetCompassLoginInfos();

        
        event GenericEventHandler<string, AuthenticationMode> AuthenticationTypeChanged;
        event GenericEventHandler<string, LoginStatus> AuthenticationStatusChanged;
        event GenericEventHandler<string, LoginError> AuthenticationError;
        event GenericEventHandler<string, LoginError> CompassAuthenticationError;
        event GenericEventHandler<string> PasswordChangeError;
        event GenericEventHandler PasswordChanged;
    }
}
