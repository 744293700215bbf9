/*
 * Sets up the top search bar of the recorded search pane on top of a shared search-view base
 * class. Init creates the view, shows it in the pane's top workspace and passes it to the base
 * class. Clearing is extended so that the search result list is emptied as well.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Library.Services;

using Microsoft.Practices.CompositeUI.Collections;

namespace Syravex.Video.Modules.Recorded.Services
{
    public class RecordedSearchViewService : BaseSearchViewService, IRecordedSearchViewService
    {
        #region Members

        private RecordedSearchView m_SearchView;

        #endregion  // Members

        #region Constructor

        public RecordedSearchViewService()
        {
        }

        #endregion  // Constructor

        #region Methods

        protected override void Init()
        {
            m_SearchView = m_WorkItem.SmartParts.AddNew<RecordedSearchView>();
            m_WorkItem.Workspaces["RecordedSearchPaneTopWorkspace"].Show(m_SearchView);

            base.Init(m_SearchView);
        }

        protected override void ClearRequested()
        {
            // Base clearing runs first; the result list is then cleared only if an
            // IRecordedListSearchService is registered in this work item.
            base.ClearRequested();

            IRecordedListSearchService searchListService = this.WorkItem.Services.Get<IRecordedListSearchService>();
            if (searchListService != null)
                searchListService.Clear();
        }

        #endregion  // Methods
    }
}
