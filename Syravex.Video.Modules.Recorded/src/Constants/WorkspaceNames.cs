/*
 * Workspace name constants for the recorded view and search panes, extending the shared
 * infrastructure workspace names. Each pane is split into named top, center and bottom workspaces,
 * with a navigation workspace in the view pane only, and each value equals its constant's name.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Recorded.Constants
{
    public class WorkspaceNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
    {
        public const string RecordedViewPaneTopWorkspace    = "RecordedViewPaneTopWorkspace";
        public const string RecordedViewPaneNavigationWorkspace = "RecordedViewPaneNavigationWorkspace";
        public const string RecordedViewPaneCenterWorkspace = "RecordedViewPaneCenterWorkspace";
        public const string RecordedViewPaneBottomWorkspace = "RecordedViewPaneBottomWorkspace";
        public const string RecordedSearchPaneTopWorkspace = "RecordedSearchPaneTopWorkspace";
        public const string RecordedSearchPaneCenterWorkspace = "RecordedSearchPaneCenterWorkspace";
        public const string RecordedSearchPaneBottomWorkspace = "RecordedSearchPaneBottomWorkspace";
    }
}
