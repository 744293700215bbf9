using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.WorkSpace
{
    /// <summary>
    /// Localized texts of the workspace module's tool bar menus.
    /// </summary>
    public static class ToolBarLocalization
    {
        /// <summary>
        /// Text of a recent-workspaces menu slot that holds no workspace yet.
        /// </summary>
        public static string NoWorkspaceMenuItemName
        {
            get { return ReviewLocalizationManager.Instance.LocalizeString("No Workspace"); }
        }
    }
}
