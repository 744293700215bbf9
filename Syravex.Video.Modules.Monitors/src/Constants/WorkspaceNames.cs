/*
 * Declares no members, so it offers only the inherited workspace names.
 */
namespace Syravex.Video.Modules.Monitors.Constants
{
	public class WorkspaceNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
	{
	}
}
