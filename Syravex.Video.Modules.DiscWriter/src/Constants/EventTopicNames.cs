/*
 * Re-exposes the shared infrastructure event topic names in this module's namespace, adding none.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
namespace Syravex.Video.Modules.DiscWriter.Constants
{
	public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
	{
	}
}
