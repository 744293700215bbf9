/*
 * Exposes login and site connection messages as static readonly strings. Each is passed through
 * ReviewLocalizationManager.Instance.LocalizeString once, when the class is first used. The texts
 * are fixed from then on, so a later change of language does not update them. If LocalizeString
 * throws while these fields are being set up, every access to the class fails with a
 * TypeInitializationException.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    public static class LoginConstants
    {
        /// <summary>
        /// Each English literal is passed to LocalizeString, and these fields hold whatever that
        /// call returns.
        /// </summary>
        public static readonly string InvalidSiteText = ReviewLocalizationManager.Instance.LocalizeString("Please enter a valid site");
        public static readonly string LoginErrorText = ReviewLocalizationManager.Instance.LocalizeString("Error occurred while attempting to login");
        public static readonly string UserPasswordInvalidRemoteSiteText = ReviewLocalizationManager.Instance.LocalizeString("User name and/or password invalid");
        public static readonly string SiteNotRespondingText = ReviewLocalizationManager.Instance.LocalizeString("Could not contact server, please make sure the site name is valid and try again.");
        public static readonly string SiteNotRespondingTextTryAgain = ReviewLocalizationManager.Instance.LocalizeString("Please try again later.");
        public static readonly string ConnectionTimeoutText = ReviewLocalizationManager.Instance.LocalizeString("connection request timed out.");
        public static readonly string UnAuthorized = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to login to Review");

        /// <summary>
        /// These messages cover server-side refusals and changes of authentication mode, reported
        /// after the site has answered, as opposed to the contact and credential errors above.
        /// </summary>
        public static readonly string TooManyRemoteUsersText = ReviewLocalizationManager.Instance.LocalizeString("The maximum number of users has been reached.");
        public static readonly string IncompatibleServerVersion = ReviewLocalizationManager.Instance.LocalizeString("Review version is incompatible with the Nextiva server version.");
        public static readonly string PasswordChangeRequired = ReviewLocalizationManager.Instance.LocalizeString("Password must be changed. Please change password.");
        public static readonly string SwitchToNextivaAuthentication = ReviewLocalizationManager.Instance.LocalizeString("This site has been switched to Nextiva authentication mode! Please enter your username and password.");
        public static readonly string SwitchToWindowsAuthentication = ReviewLocalizationManager.Instance.LocalizeString("This site has been switched to Windows authentication mode! Please enter your credentials.");
        public static readonly string IncorrectOldPasswordText = ReviewLocalizationManager.Instance.LocalizeString("Old Password is incorect");
        public static readonly string ErrorInChangePassword = ReviewLocalizationManager.Instance.LocalizeString("Error in Change Password");
        public static readonly string SiteAlreadyExists = ReviewLocalizationManager.Instance.LocalizeString("Site Already Exists");
        public static readonly string MaxSiteConnectionsReached = ReviewLocalizationManager.Instance.LocalizeString("Cannot connect to Site. Max site connections reached.");
        public static readonly string IncompatibleVersionText = ReviewLocalizationManager.Instance.LocalizeString("The installed Nextiva Client SDK version is not compatible with the server version");
    }
}
