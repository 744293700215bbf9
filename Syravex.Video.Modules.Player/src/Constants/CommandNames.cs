/*
 * Player-module command names; it adds none to the shared set it inherits.
 */
namespace Syravex.Video.Modules.Player.Constants
{
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
    }
}
