/*
 * Adds monitor event topic keys to the inherited shared topic names, with each string equal to its
 * constant's name.
 */
namespace Syravex.Video.Modules.Monitors.Constants
{
	public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
	{
		public const string AddCameraToMonitor = "AddCameraToMonitor";
        /// <summary>
        /// The tree and player context-menu sends use distinct topics, which keeps the two sources
        /// apart for subscribers.
        /// </summary>
        public const string SendToMonitorTreeContextMenu = "SendToMonitorTreeContextMenu";
        public const string SendToMonitorPlayerContextMenu = "SendToMonitorPlayerContextMenu";
		public const string RefreshMonitors = "RefreshMonitors";

		public const string AddCameraToMonitorViaKeyboard = "AddCameraToMonitorViaKeyboard";
		public const string ClearMonitor = "ClearMonitor";
		public const string ShowInMonitor = "ShowInMonitor";
		public const string ShowAllMonitors = "ShowAllMonitors";
	}
}
