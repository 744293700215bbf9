namespace Syravex.Video.Modules.Player.Constants
{
    /// <summary>
    /// UI Extension Site Names to use from within the Player module
    /// </summary>
    public class UIExtensionSiteNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
