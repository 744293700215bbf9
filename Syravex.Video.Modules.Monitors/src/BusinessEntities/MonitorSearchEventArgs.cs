/*
 * Search arguments for monitor searches, passing the site list and the monitor filter unchanged to
 * the generic base.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Monitors.BusinessEntities
{
    public class MonitorSearchEventArgs : SearchEventArgs<IReviewMonitorFilter>
    {
        public MonitorSearchEventArgs(string[] sites, IReviewMonitorFilter filter)
            : base(sites, filter)
        {
        }
    }
}
