/*
 * Adapts a GlobalGroupEntity to IMultiSiteEntity, returning the wrapped group as Entity and the
 * group's Name as its display name.
 */
#pragma warning disable 1591


using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GlobalGroupEntityWrapper : IMultiSiteEntity
    {
        private GlobalGroupEntity m_globalGroup;

        public GlobalGroupEntityWrapper( GlobalGroupEntity globalGroup )
        {
            m_globalGroup = globalGroup;
        }

        public object Entity
        {
            get { return m_globalGroup; }
        }

        public string Name
        {
            // Reads the wrapped group on every access, so a renamed group shows its new name
            // without a new wrapper.
            get { return m_globalGroup.Name; }
        }
    }
}
#pragma warning restore 1591
