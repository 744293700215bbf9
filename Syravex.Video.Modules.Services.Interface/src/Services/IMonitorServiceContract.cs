/*
 * Declares a WCF contract that lists the monitors on the given sites, filtered by a
 * MonitorFilterInfo, and returns them as one MultiSiteTaskInfo.
 */
using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IMonitorServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        MultiSiteTaskInfo GetMonitors(SiteID[] sites, MonitorFilterInfo filter);
    }
}
