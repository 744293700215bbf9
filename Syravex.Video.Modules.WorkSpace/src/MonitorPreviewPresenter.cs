/*
 * Presenter for the monitor preview button. It adds nothing to the base view-ready step, and the
 * view uses its WorkItem to reach the workspace controller.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI.Commands;

namespace Syravex.Video.Modules.WorkSpace
{
    public class MonitorPreviewPresenter : Presenter<IMonitorPreview>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
    }

}
