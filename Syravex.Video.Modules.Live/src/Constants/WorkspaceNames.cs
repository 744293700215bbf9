/*
 * Extends the inherited workspace names with the names of the Live view pane and search pane
 * regions, each value equal to its constant's name. LiveListSearchService and
 * LiveSearchViewService show their views in two of the search pane entries.
 */
namespace Syravex.Video.Modules.Live.Constants
{
    public class WorkspaceNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
    {
        public const string LiveViewPaneTopWorkspace = "LiveViewPaneTopWorkspace";
        public const string LiveViewPaneNavigationWorkspace = "LiveViewPaneNavigationWorkspace";
        public const string LiveViewPaneCenterWorkspace = "LiveViewPaneCenterWorkspace";
        public const string LiveViewPaneBottomWorkspace = "LiveViewPaneBottomWorkspace";

        public const string LiveSearchPaneTopWorkspace = "LiveSearchPaneTopWorkspace";
        public const string LiveSearchPaneCenterWorkspace = "LiveSearchPaneCenterWorkspace";
        public const string LiveSearchPaneBottomWorkspace = "LiveSearchPaneBottomWorkspace";
    }
}
