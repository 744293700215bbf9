/*
 * Adapts a GlobalUserEntity to IMultiSiteEntity, returning the wrapped user as Entity.
 */
#pragma warning disable 1591


using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GlobalUserEntityWrapper : IMultiSiteEntity
    {
        private GlobalUserEntity m_globalUser;

        public GlobalUserEntityWrapper( GlobalUserEntity globaluser )
        {
            m_globalUser = globaluser;
        }

        public object Entity
        {
            get { return m_globalUser; }
        }

        public string Name
        {
            // The display name is the user's login name, read from the wrapped entity on every
            // access.
            get { return m_globalUser.LoginName; }
        }
    }
}
#pragma warning restore 1591
