using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.WorkSpace.Constants
{
    /// <summary>
    /// WorkSpace module UIExtensionSite Names
    /// </summary>
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
