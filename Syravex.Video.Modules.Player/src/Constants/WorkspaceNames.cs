namespace Syravex.Video.Modules.Player.Constants
{
    /// <summary>
    /// Expose workspace names for this module
    /// </summary>
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
