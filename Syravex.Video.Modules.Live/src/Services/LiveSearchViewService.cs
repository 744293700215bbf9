/*
 * Hosts the Live search input view in the search pane's top workspace. When a clear is requested,
 * it also clears the Live result list.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Live.Constants;

namespace Syravex.Video.Modules.Live.Services
{
    public class LiveSearchViewService : BaseSearchViewService, ILiveSearchViewService
    {
        #region Fields
        private LiveSearchView m_SearchView = null;
        #endregion

        public LiveSearchViewService() { }
        #region Overrides
        protected override void Init()
        {
            m_SearchView = m_WorkItem.SmartParts.AddNew<LiveSearchView>();
            m_WorkItem.Workspaces[WorkspaceNames.LiveSearchPaneTopWorkspace].Show(m_SearchView);
            base.Init(m_SearchView);
        }
        protected override void ClearRequested()
        {
            base.ClearRequested();
            // The list service is looked up on each clear and skipped if the work item has none,
            // so clearing still works without a result list.
            ILiveListSearchService service = base.WorkItem.Services.Get<ILiveListSearchService>();
            if (service != null)
            {
                service.Clear();
            }

        }
        #endregion Overrides
    }
}
