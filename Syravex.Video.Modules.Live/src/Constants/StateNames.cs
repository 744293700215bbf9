/*
 * Live-module subclass of the shared state name constants, adding no members.
 */
namespace Syravex.Video.Modules.Live.Constants
{
	public class StateNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.StateNames
	{
		public StateNames()
		{
			
		}
	}
}
