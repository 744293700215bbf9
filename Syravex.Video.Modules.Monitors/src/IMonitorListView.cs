/*
 * Contract for the monitor list view: it fills the site tree and exposes the tree and the video
 * object.
 */
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
namespace Syravex.Video.Modules.Monitors
{
	public interface IMonitorListView
	{
		void FillSitesTree(NGTreeNode[] value);

		NGTree Tree { get; }

		object VideoObject { get; set; }
	}
}
