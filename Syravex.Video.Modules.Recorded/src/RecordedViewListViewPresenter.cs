/*
 * Presenter for the view-list view that adds nothing beyond calling the base OnViewReady.
 */
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedViewListViewPresenter : Presenter<IRecordedViewListView>
    {
        #region Public Methods

        /// <summary>
        /// Called when [view ready].
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        #endregion
    }
}
