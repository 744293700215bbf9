using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    /// <summary>
    /// Service for controling PTZ cameras lock
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IPtzServiceContract
    {
        #region Method Members
        /// <summary>
        /// Lock the specified PTZ camera to the workstation owner.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzLock(CameraID camera);
        /// <summary>
        /// Unlock the lock for the specified PTZ camera.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzUnlock(CameraID camera);
        /// <summary>
        /// Check if the PTZ camera has been locked by anyone.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool PtzIsLocked(CameraID camera);
        #endregion Method Members
    }
}
