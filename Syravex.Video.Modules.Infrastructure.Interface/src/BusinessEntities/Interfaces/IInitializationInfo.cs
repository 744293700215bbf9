/*
 * Carries start-up settings: language, region, start-up application type, a screen location and
 * the authentication info for login.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Drawing;

    public interface IInitializationInfo
    {
        string Language { get; set; }

        string Region { get; set; }

        string StartUpApplicationType { get; set; }

        Point Location { get; set; }

        IAuthenticationInfo AuthenticationInfo { get; set; }
    }
}
