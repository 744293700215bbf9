/*
 * Declares a WCF contract with one operation, which switches the given camera onto the given
 * monitor.
 */
using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IIntelliStreamServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SwitchCameraOnMonitor(CameraID camera, MonitorID monitor);
    }
}
