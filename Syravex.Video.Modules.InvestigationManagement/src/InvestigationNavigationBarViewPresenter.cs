/*
 * Presenter for the navigation bar view; it adds nothing when the view is ready and lets the view
 * close itself through CloseView.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class InvestigationNavigationBarViewPresenter : Presenter<IInvestigationNavigationBarView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }
    }
}
