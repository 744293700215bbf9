/*
 * Presenter for the pending exports tree. Beyond the base Presenter, it only closes its view
 * through CloseView.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
namespace Syravex.Video.Modules.Export
{
    public class PendingTreeViewPresenter : Presenter<IPendingExportsTreeView>
    {
        #region OnViewReady

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        #endregion
    }
}
