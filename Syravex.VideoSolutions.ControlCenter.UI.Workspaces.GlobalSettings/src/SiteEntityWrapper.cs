/*
 * Adapts a BasicSiteEntity to IMultiSiteEntity, returning the wrapped site as Entity and its Name
 * as the display name, which is read again on every access.
 */
#pragma warning disable 1591


using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class SiteEntityWrapper : IMultiSiteEntity
    {
        private BasicSiteEntity m_site;

        public SiteEntityWrapper( BasicSiteEntity site )
        {
            m_site = site;
        }

        public object Entity
        {
            get { return m_site; }
        }

        public string Name
        {
            get { return m_site.Name; }
        }
    }
}
#pragma warning restore 1591
