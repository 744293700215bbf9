/*
 * Adds no site names of its own; every UI extension site name is inherited unchanged.
 */
namespace Syravex.Video.Modules.Recorded.Constants
{
    public class UIExtensionSiteNames :Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
