/*
 * Turns the monitor search view's input into search and cancel commands on the WorkItem, and
 * raises the view's help topic.
 */
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Monitors.BusinessEntities;

namespace Syravex.Video.Modules.Monitors
{
	public class MonitorSearchViewPresenter : Presenter<IMonitorSearchView>
	{
		/// <summary>
		/// Splits the entered name into terms, adds each trimmed term to a new filter, and runs
		/// MonitorSearchCommand with that filter and the given sites. If the name is empty, no
		/// command runs.
		/// </summary>
		public void Search(string[] sites)
		{
			IReviewMonitorFilter monitorFilter = MonitorService.NewMonitorFilter();
			if (!string.IsNullOrEmpty(View.MonitorName))
			{
				string[] split = Syravex.Video.Modules.Infrastructure.Interface.Helpers.Utilities.SplitSearchString(View.MonitorName);
				foreach (string name in split)
					monitorFilter.AddMonitorNameToFiltering(name.Trim());
				MonitorSearchEventArgs args = new MonitorSearchEventArgs(sites, monitorFilter);
				WorkItem.Commands["MonitorSearchCommand"].Execute(args);
			}
		}

		public void Cancel()
		{
			WorkItem.Commands["MonitorSearchCancelledCommand"].Execute();
		}

		private IMonitorManagerService MonitorService { get { return WorkItem.Services.Get<IMonitorManagerService>(); } }

		/// <summary>
		/// Fires the monitor search help topic with global scope.
		/// </summary>
		internal void HelpRequested()
		{
			WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch8SearchingForMonitors"), WorkItem, PublicationScope.Global);
		}
	}
}
