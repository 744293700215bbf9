/*
 * Presenter for the live filter view. UpdateFilter looks up the live list service in the work
 * item's services on every call and hands it the query text unchanged.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Live
{
    public class LiveFilterViewPresenter : Presenter<ILiveFilterView>
    {
        #region Methods
            public override void OnViewReady()
            {
                base.OnViewReady();
            }
            public void OnCloseView()
            {
                CloseView();
            }

            internal void UpdateFilter(string query)
            {
                ILiveListViewService list = WorkItem.Services.Get<ILiveListViewService>();
                list.Filter(query);
            }
        #endregion
    }
}
