/*
 * Presenter that, once its view is ready, runs the WorkItem's "ShowInvestigationViewPane" command
 * on the toggle's left click and its "ShowInvestigationSearchPane" command on the right click.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
	using System;

	using Infrastructure.Interface;

	public class InvestigationModeSelectorViewPresenter : Presenter<IInvestigationModeSelectorView>
	{
		public override void OnViewReady()
		{
			base.OnViewReady();
            View.LeftClicked += new EventHandler(View_ViewClicked);
            View.RightClicked += new EventHandler(View_SearchClicked);
		}

        private void View_ViewClicked(object sender, EventArgs e)
        {
            WorkItem.Commands["ShowInvestigationViewPane"].Execute();
        }

        private void View_SearchClicked(object sender, EventArgs e)
        {
            WorkItem.Commands["ShowInvestigationSearchPane"].Execute();
        }
		
	}
}
