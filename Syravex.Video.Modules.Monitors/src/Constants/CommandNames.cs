/*
 * Adds monitor command keys to the inherited shared command names, and each value spells its
 * constant's name, so the string and identifier match.
 */
namespace Syravex.Video.Modules.Monitors.Constants
{
	public class CommandNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
	{
		public const string MonitorSearchCommand = "MonitorSearchCommand";
		public const string MonitorSearchCancelledCommand = "MonitorSearchCancelledCommand";

		public const string RefreshMonitorsCommand = "RefreshMonitorsCommand";

		public const string ShowListMonitorsCommand = "ShowListMonitorsCommand";
		public const string SendToMonitorsCommand = "SendToMonitorsCommand";
	}
}
