/*
 * Gives this module its own ActionNames type, adding nothing to its base.
 */
namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class ActionNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.ActionNames
    {
    
    }
}
