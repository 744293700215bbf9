/*
 * Presenter for the search-list filter. On every filter change it looks up the recorded-list
 * search service in its work item and hands the query to that service's Filter method.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

using EventArgs = System.EventArgs;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedSearchListFilterViewPresenter : Presenter<IRecordedSearchListFilterView>
    {
        #region Public Methods (1) 

        public override void OnViewReady()
        {
            base.OnViewReady();
		}

        #endregion Public Methods 

        #region Internal Methods (1) 

        internal void UpdateFilter(string query)
        {
            // The service is fetched on each call rather than cached, so whichever service the
            // work item holds at the moment of the change is the one used.
            IRecordedListSearchService recordedSearchService = this.WorkItem.Services.Get<IRecordedListSearchService>();
            recordedSearchService.Filter(query);
        }

        #endregion Internal Methods 
    }
}
