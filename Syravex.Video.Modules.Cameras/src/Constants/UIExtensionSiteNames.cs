/*
 * Adds no names; inherited extension site names are reachable through this namespace.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    using Syravex.Video.Modules.Infrastructure.Interface.Constants;

    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
