/*
 * Presenter for the search pane view; its OnViewReady adds nothing beyond the base Presenter's
 * handling.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Library;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedSearchPaneViewPresenter : Presenter<IRecordedSearchPaneView>
    {
        #region Public Methods
        public override void OnViewReady()
        {
            base.OnViewReady();            
        }
        #endregion
    }
}
