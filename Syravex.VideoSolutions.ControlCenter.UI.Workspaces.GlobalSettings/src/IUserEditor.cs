/*
 * Declares what an editor shows its host: its control, the entity to edit, its tab control, tab
 * switching and refreshing of the active page.
 */
using Syravex.VideoSolutions.ControlCenter.Core;

using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public interface IUserEditor
    {
        void Edit(HierarchicalEntity item);

        System.Windows.Forms.Control Panel { get; }

        ControlCenterTabControl TabControl { get; }
    
        void SwitchToTab(int tabIndex);

        void RefreshActivePage();
    }
}
