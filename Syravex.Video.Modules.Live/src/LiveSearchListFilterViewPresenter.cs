/*
 * Presenter for the live list filter: every change to the filter text is passed to the live list
 * search service.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Live
{
    public class LiveSearchListFilterViewPresenter : Presenter<ILiveSearchListFilterView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        internal void UpdateFilter(string query)
        {
            // The service is fetched from the WorkItem on each call rather than cached.
            ILiveListSearchService svc = this.WorkItem.Services.Get<ILiveListSearchService>();
            svc.Filter(query);
        }
    }
}
