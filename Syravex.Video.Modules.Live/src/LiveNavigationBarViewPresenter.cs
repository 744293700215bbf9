/*
 * Presenter for the live navigation bar; it adds nothing beyond the base readiness step.
 */
using Syravex.Video.Modules.Infrastructure.Interface;


namespace Syravex.Video.Modules.Live
{
    public class LiveNavigationBarViewPresenter : Presenter<ILiveNavigationBarView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
    }
}
