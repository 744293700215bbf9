/*
 * Declares a WCF contract that starts an export from a ReviewExportInfo, returning an
 * ExportTaskInfo, and cancels an export by its TaskID.
 */
using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IExportServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.ExportTaskInfo StartExport(Data.ReviewExportInfo info);
        
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CancelExport(Data.TaskID task);
    }
}
