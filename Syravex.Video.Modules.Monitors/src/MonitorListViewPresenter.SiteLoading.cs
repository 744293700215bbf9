using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Monitors
{
	public partial class MonitorListViewPresenter
	{
		/// <summary>
		/// Loads the sites in the background, completed by OnSitesLoadedCompleted: the connected
		/// sites on a multi-store system, otherwise the root site groups.
		/// </summary>
		private void LoadSites()
		{
			if (SitesService.IsMultiStoreSupported)
			{
				GetConnectedRootSiteGroupsHandler handler = SitesService.GetConnectedSites;
				handler.BeginInvoke(OnSitesLoadedCompleted, handler);
			}
			else
			{
				GetRootSiteGroupsHandler handler = SitesService.GetRootSiteGroups;
				handler.BeginInvoke(OnSitesLoadedCompleted, handler);
			}
		}
	}
}
