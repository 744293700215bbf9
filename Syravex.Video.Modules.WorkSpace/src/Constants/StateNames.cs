/*
 * Reuses the infrastructure StateNames constants under this module's namespace, adding nothing.
 */
namespace Syravex.Video.Modules.WorkSpace.Constants
{
    public class StateNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.StateNames
    {
    }
}
