/*
 * Server reachability state. The default zero value is Online.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum ServerState
	{

		Online,

		Offline,
	}
}
