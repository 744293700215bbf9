/*
 * Declares no members, so it offers only the inherited extension-site names.
 */
namespace Syravex.Video.Modules.Monitors.Constants
{
	public class UIExtensionSiteNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
	{
	}
}
