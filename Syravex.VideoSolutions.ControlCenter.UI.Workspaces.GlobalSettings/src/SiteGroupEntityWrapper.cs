/*
 * Adapts a SiteGroupEntity to IMultiSiteEntity, returning the wrapped group as Entity and its Name
 * as the display name.
 */
#pragma warning disable 1591


using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class SiteGroupEntityWrapper : IMultiSiteEntity
    {
        private SiteGroupEntity m_siteGroup;

        public SiteGroupEntityWrapper( SiteGroupEntity siteGroup )
        {
            m_siteGroup = siteGroup;
        }

        public object Entity
        {
            get { return m_siteGroup; }
        }

        public string Name
        {
            // Read on every access, so a changed group name shows without a new wrapper.
            get { return m_siteGroup.Name; }
        }
    }
}
#pragma warning restore 1591
