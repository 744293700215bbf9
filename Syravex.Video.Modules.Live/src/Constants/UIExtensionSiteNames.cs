/*
 * Adds nothing; exposes the inherited extension site names under the Live namespace.
 */
namespace Syravex.Video.Modules.Live.Constants
{
    public class UIExtensionSiteNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
