/*
 * Search view contract that adds the monitor name entered by the user.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Monitors
{
	public interface IMonitorSearchView : IResourceSearchView
	{
		string MonitorName { get; }
	}
}
