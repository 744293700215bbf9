/*
 * Gives the timeline module its own WorkspaceNames type, inheriting the infrastructure constants.
 */
namespace Syravex.Video.Modules.Timeline.Constants
{
    public class WorkspaceNames:Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
	{
		public WorkspaceNames()
		{
		}
	}
}
