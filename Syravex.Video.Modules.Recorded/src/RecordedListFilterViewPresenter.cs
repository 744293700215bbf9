/*
 * Passes filter text from the filter view to the recorded list service, which it looks up in the
 * work item's services on every call.
 */
#region Using Directives

using System;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

#endregion // Using Directives

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedListFilterViewPresenter : Presenter<IRecordedListFilterView>
    {
        #region Overrides

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion // Overrides

        #region UpdateFilter

        internal void UpdateFilter(String query)
        {
            // Looked up on each call rather than cached, so whichever service is registered at
            // that moment receives the query.
            IRecordedListViewService recordedService = WorkItem.Services.Get<IRecordedListViewService>();
            recordedService.Filter(query);
        }

        #endregion // UpdateFilter
    }
}
