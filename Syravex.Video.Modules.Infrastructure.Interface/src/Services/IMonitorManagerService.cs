/*
 * Declares monitor lookups, extending IMonitorServiceContract with queries by filter, resource ID,
 * name and number. The overloads come in two shapes: those taking an IMultiSiteOperationContext
 * return void, while those taking a site ID return an IReviewMonitor directly.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Services.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IMonitorManagerService : IMonitorServiceContract
    {
        void GetAllMonitors(IMultiSiteOperationContext context);
        void GetMonitors(IMultiSiteOperationContext context, IReviewMonitorFilter filter);
        void GetMonitorByResourceID(IMultiSiteOperationContext context, string _monitorResourceID);
        IReviewMonitor GetMonitorByResourceID(string siteID, string _monitorResourceID);
        void GetMonitorByName(IMultiSiteOperationContext context, string _monitorName);
        IReviewMonitor GetMonitorByIntelliStreamNumber(string siteID, int monitorNumber);
        /// <summary>
        /// Supplies the filter object that GetMonitors and GetMonitorsCount both take.
        /// </summary>
        IReviewMonitorFilter NewMonitorFilter();
        void GetMonitorsCount(IMultiSiteOperationContext context, IReviewMonitorFilter filter);
    }
}
