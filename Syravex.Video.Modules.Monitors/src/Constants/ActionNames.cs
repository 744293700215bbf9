/*
 * Action-name constants for the monitors module, inheriting the shared names unchanged.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Monitors.Constants
{
    public class ActionNames : Infrastructure.Interface.Constants.ActionNames
    {       
    }
}
