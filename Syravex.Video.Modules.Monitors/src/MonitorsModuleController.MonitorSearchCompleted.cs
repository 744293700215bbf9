using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Monitors
{
    public partial class MonitorsModuleController
    {
        /// <summary>
        /// The monitor search has ended on every site: its handlers are detached, a search that
        /// found nothing leaves the "No matching data found" node, and the search view is told the
        /// search ended.
        /// </summary>
        private void MonitorSearchCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            if (m_MonitorSearchOperationContext != null)
            {
                m_MonitorSearchOperationContext.OnResultAvailable -= MonitorSearchResultAvailable;
                m_MonitorSearchOperationContext.OnOperationCompleted -= MonitorSearchCompleted;

                if (!m_MonitorSearchOperationContext.HasResults)
                {
                    AddDataNotFound(LiveSearchListService);
                }

                m_MonitorSearchOperationContext.Dispose();
                m_MonitorSearchOperationContext = null;
            }

            LiveSearchViewService.NotifySearchCompleted();
        }
    }
}
