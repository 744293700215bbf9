/*
 * Reuses the infrastructure ActionNames constants under this module's namespace, adding nothing.
 */
namespace Syravex.Video.Modules.WorkSpace.Constants
{
    public class ActionNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.ActionNames
    {
    }
}
