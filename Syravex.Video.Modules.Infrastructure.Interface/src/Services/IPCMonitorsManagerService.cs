/*
 * Declares handling of PC monitor windows: opening a monitor by ID name and layout name,
 * maximizing workspaces, mapping a workspace to its IPCMonitor and back to the previous workspace,
 * and closing monitors other than those in a given list of workspace names.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPCMonitorsManagerService
    {
        void Maximize(IReviewWorkSpace workspace);
        void MaximizeIfNeeded(string name);
        bool OpenMonitor(string MonitorIDName, string LayoutName);
        IPCMonitor GetPCMonitor(IReviewWorkSpace workspace);
        void CloseMonitorsExcept(List<string> openedMonitorWorkspaces);
        IReviewWorkSpace GetPrevMonitorWorkSpace(IPCMonitor pcmonitor);
        void GuyTest(Control control);
    }
}
