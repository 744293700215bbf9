/*
 * Contract for building tree nodes for monitor groups, single monitors, monitor lists and monitor
 * columns, with each node drawn using icon indices from a MonitorImagesIndex. It also formats the
 * look of existing group and monitor nodes and accepts a context menu for group nodes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Monitors.UIEntities;

namespace Syravex.Video.Modules.Monitors.Interfaces
{
	public interface IMonitorTreeBuilderService
	{
		string GetMonitorGroupID(string siteID);
		NGTreeNode GetMonitorGroupNode(string siteID, MonitorImagesIndex idx);
		void FormatMonitorGroupNodeAppearance(MonitorGroupTreeNode group, MonitorImagesIndex idx);

		string GetMonitorID(IReviewMonitor monitor);
		NGTreeNode GetMonitorNode(IReviewMonitor monitor, MonitorImagesIndex monitorImages);
		NGTreeNode[] GetMonitorNodes(IList<IReviewMonitor> monitors, MonitorImagesIndex monitorImages);
		void FormatMonitorNodeAppearance(MonitorTreeNode item, MonitorImagesIndex monitorImages, bool isVMD);

		NGTreeNode[] GetMonitorColumnNodes(IList<IReviewMonitor> monitors, MonitorImagesIndex monitorImages);

		ContextMenuStrip MonitorGroupContextMenu { set; }
	}
}
