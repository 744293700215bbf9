/*
 * Adds no names; inherited workspace names are reachable through this namespace.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    using Syravex.Video.Modules.Infrastructure.Interface.Constants;

    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
