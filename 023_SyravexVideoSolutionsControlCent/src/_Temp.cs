namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GlobalGroupEditorPanel : SitePagesEditor { }
    public class PromotedUserGeneralPage : Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorPage { }
    public class UserEditorPanel : UMEditorPanel, IUserEditor {
        public void Edit(Syravex.VideoSolutions.ControlCenter.Core.HierarchicalEntity item) {}
        public System.Windows.Forms.Control Panel { get { return this; } }
        public Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl TabControl { get { return null; } }
        public void SwitchToTab(int tabIndex) {}
    }
    public class KeyboardEditorPanel : UserEditorPanel { }
}
