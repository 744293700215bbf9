/*
 * Inherits the shared state names unchanged; this module adds none.
 */
namespace Syravex.Video.Modules.OutputRelays.Constants
{
    public class StateNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.StateNames
    {
    }
}
