/*
 * Cameras-module action names, adding nothing to the inherited shared constants.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    public class ActionNames : Infrastructure.Interface.Constants.ActionNames
    {
    }
}
