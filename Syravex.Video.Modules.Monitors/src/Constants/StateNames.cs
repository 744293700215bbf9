/*
 * State-name constants for this module, identical to the inherited shared set.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Monitors.Constants
{
    public class StateNames : Infrastructure.Interface.Constants.StateNames
    {      
    }
}
