/*
 * Live-module subclass of the shared smart part name constants, adding nothing.
 */
namespace Syravex.Video.Modules.Live.Constants
{
	public class SmartPartsNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.SmartPartsNames
	{
		public SmartPartsNames()
		{
			
		}
	}
}
