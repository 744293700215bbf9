namespace Syravex.Video.Modules.Recorded
{
    public partial class RecordedSearchViewPresenter
    {
        /// <summary>
        /// A single site shows only the login site; otherwise the root site groups are read off
        /// the UI thread and the tree is filled when they arrive (OnSitesLoadedCompleted).
        /// </summary>
        private void LoadSites()
        {
            if (SitesService.SiteCount == 1)
            {
                AddLoginSite();
                return;
            }
            GetSitesHandler handler = SitesService.GetRootSiteGroups;
            handler.BeginInvoke(OnSitesLoadedCompleted, handler);
        }
    }
}
