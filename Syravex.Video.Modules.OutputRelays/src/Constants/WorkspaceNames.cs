/*
 * Inherits the shared workspace names unchanged; this module adds none.
 */
namespace Syravex.Video.Modules.OutputRelays.Constants
{
    public class WorkspaceNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
