/*
 * Hosts, through its designer code, three tab pages: the general, sites and permissions pages.
 */
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class SiteGroupEditorPanel : SitePagesEditor
    {
        public SiteGroupEditorPanel()
        {
            InitializeComponent();
        }
    }
}
