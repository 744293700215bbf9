/*
 * Re-exposes the shared infrastructure command names under this module's namespace, adding none.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
namespace Syravex.Video.Modules.DiscWriter.Constants
{
	public class CommandNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
	{
	}
}
