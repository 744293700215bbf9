/*
 * Re-exposes the shared infrastructure workspace names in this module's namespace, adding none.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
namespace Syravex.Video.Modules.DiscWriter.Constants
{
	public class WorkspaceNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
	{
	}
}
