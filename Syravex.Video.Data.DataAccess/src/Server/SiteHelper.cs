using Syravex.VideoSolutions;

namespace Syravex.Video.Data
{
    /// <summary>
    /// The sites the data layer's callers work for.
    /// </summary>
    public static class SiteHelper
    {
        /// <summary>
        /// The master site: the site this process belongs to (its directory service), as the
        /// process's settings give it; a site with no directory service when they give none.
        /// </summary>
        public static Site CreateMasterSite()
        {
            return ConfigurationSettings.GetConfigurationSettings().SiteInfo ?? Site.Create();
        }
    }
}
