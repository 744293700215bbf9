/*
 * Declares screen management by integer ids: listing, renaming and deleting screens, and assigning
 * monitors to them.
 */
using System.Resources;

using Syravex.Video.Data;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
	public interface IScreen
	{		
		bool DeleteScreen(int screenId);
		PropertyBag GetScreensList();
		PropertyBag GetMonitorsForScreen(int screenId);
		bool RenameScreen(int screenId, string screenName);
		bool AssignMonitorToScreen(int screenId, int monitorID);
		/// <summary>
		/// Clears every monitor from one screen, unlike the single-monitor variant below.
		/// </summary>
		bool UnassignAllMonitorFromScreen(int screenId);
        bool UnassignMonitorFromScreen(int screenId, int monitorId);
        void UpdateVMScreens();
	}
}
