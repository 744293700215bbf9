/*
 * Re-exposes the shared infrastructure UI extension site names under this module's namespace,
 * adding none.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
namespace Syravex.Video.Modules.DiscWriter.Constants
{
	public class UIExtensionSiteNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
	{

	}
}
