/*
 * Declares no state names of its own and relies on the inherited shared constants.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    public class StateNames : Infrastructure.Interface.Constants.StateNames
    {
    }
}
