/*
 * Presenter for the live pane view; both of its methods only forward to the base Presenter class.
 */
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Live
{
	public class LiveViewPaneViewPresenter : Presenter<ILiveViewPaneView>
	{
		public override void OnViewReady()
		{
			base.OnViewReady();
		}

		public void OnCloseView()
		{
			base.CloseView();
		}
	}
}
