/*
 * Gives the timeline module its own UIExtensionSiteNames type, inheriting the infrastructure
 * constants.
 */
namespace Syravex.Video.Modules.Timeline.Constants
{
	public class UIExtensionSiteNames:Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
	{
		public UIExtensionSiteNames()
		{
		}
	}
}
