using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.WorkSpace.Constants
{
    /// <summary>
    /// Names of the workspaces in the WorkSpace module
    /// </summary>
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
