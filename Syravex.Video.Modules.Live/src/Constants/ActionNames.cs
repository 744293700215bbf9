/*
 * Live-module subclass of the shared action name constants, adding no members.
 */
namespace Syravex.Video.Modules.Live.Constants
{
	public class ActionNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.ActionNames
	{
		public ActionNames()
		{
			
		}
	}
}
