namespace Syravex.Video.Modules.InvestigationManagement
{
	using Infrastructure.Interface;

	/// <summary>
	/// Presenter for the site tree that closes its view on request.
	/// </summary>
	public class InvestigationSiteTreeViewPresenter : Presenter<IInvestigationSiteTreeView>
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
