/*
 * Presenter for the investigation pane that closes its view on request and publishes two global
 * event-broker topics: a save request carrying the module controller's current investigation, and
 * a help request carrying a help topic string.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
	using System;

	using Microsoft.Practices.CompositeUI.EventBroker;

	using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

	public class InvestigationPanePresenter : Presenter<IInvestigationPane>
	{

		#region UI Events

		public override void OnViewReady()
		{
			base.OnViewReady();
		}

		public void OnCloseView()
		{
			// Close the view...
			CloseView();

		}


		#endregion

        internal void SaveInvestigationButtonClicked()
        {
            // The cast assumes the WorkItem is a ControlledWorkItem of
            // InvestigationModuleController; any other type yields null here.
            InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;

            WorkItem.EventTopics["InvestigationSaveRequestEvent"].Fire(
                    this, new EventArgs<IReviewInvestigation>(controller.CurrentInvestigation), WorkItem, PublicationScope.Global);

        }

        internal void HelpRequested()
        {
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("ch6openinginvestigationmanager"), WorkItem, PublicationScope.Global);
        }

	}
}
