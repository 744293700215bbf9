/*
 * Wraps a plain message string as an IMultiSiteEntity whose Entity is the string itself.
 */
#pragma warning disable 1591


using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class StringEntityWrapper : IMultiSiteEntity
    {
        private string m_msg;

        public StringEntityWrapper( string msg )
        {
            m_msg = msg;
        }

        public object Entity
        {
            get { return m_msg; }
        }

        public string Name
        {
            // Always empty, so a title format such as "Site {0}" is shown as "Site ".
            get { return string.Empty; }
        }
    }
}
#pragma warning restore 1591
