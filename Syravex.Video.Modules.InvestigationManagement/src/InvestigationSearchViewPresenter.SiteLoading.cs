using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationSearchViewPresenter
    {
        /// <summary>
        /// Fills the sites tree the way the controller fills its own: the connected sites on a
        /// multi-store system, the login site alone on a one-site system, else the site groups,
        /// read off the UI thread (<see cref="OnSitesLoadedCompleted"/> keeps the sites the user
        /// may manage investigations on).
        /// </summary>
        private void LoadSites()
        {
            if (SitesService.IsMultiStoreSupported)
            {
                foreach (IReviewSiteInformation site in SitesService.GetConnectedSites())
                {
                    AddSite(site);
                }
            }
            else if (SitesService.SiteCount == 1)
            {
                AddLoginSite();
            }
            else
            {
                GetSitesHandler handler = new GetSitesHandler(SitesService.GetRootSiteGroups);
                handler.BeginInvoke(new AsyncCallback(OnSitesLoadedCompleted), handler);
            }
        }
    }
}
