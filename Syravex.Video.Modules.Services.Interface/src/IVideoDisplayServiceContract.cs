/*
 * Declares a WCF contract that displays an array of DisplayInfo entries in the given workspace and
 * returns a DisplayTaskInfo array.
 */
using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IVideoDisplayServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTaskInfo[] DisplayVideo(Data.DisplayInfo[] info, Data.ReviewWorkspaceID workspace);
    }
}
