/*
 * Adds nothing to the infrastructure UIExtensionSiteNames base besides an empty constructor.
 */
namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        public UIExtensionSiteNames()
            : base()
        {
        }
    }
}
