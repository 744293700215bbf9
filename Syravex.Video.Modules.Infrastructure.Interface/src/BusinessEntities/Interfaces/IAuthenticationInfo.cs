/*
 * Carries login data for a site: user name, optional authentication mode, endpoint, password,
 * custom credentials, two tokens and a list of CompassLoginInfo entries.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Collections.Generic;

    public interface IAuthenticationInfo
    {
        string UserName { get; set; }

        /// <summary>
        /// Nullable, so the mode may be left unset.
        /// </summary>
        AuthenticationMode? AuthenticationMode { get; set; }

        string SiteEndpoint { get; set; }

        string Password { get; set; }

        string CustomCredentials { get; set; }

        string Token { get; set; }

        List<CompassLoginInfo> CompassLoginInfos { get; set; }

        string ResourceToken { get; set; }
    }
}
