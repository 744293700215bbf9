using System;

using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    /// <summary>
    /// Service for controling PTZ cameras
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IPtzCommandServiceContract
    {
        #region Method Members
        /// <summary>
        /// Pan, Tilt and/or Zoom the specified camera using the specified speed.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzControl(CameraID camera, Int32 panSpeed, Int32 tiltSpeed, Int32 zoomSpeed);

        /// <summary>
        /// Focus PTZ camera. 
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzFocus(CameraID camera, Int32 nFocusSpeed);

        /// <summary>
        /// Adjusts the PTZ cameras iris level 
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzIris(CameraID camera, Int32 nIrisSpeed);

        /// <summary>
        /// Get the current pan/tilt/zoom/focus/iris capabilities of the specified PTZ camera 
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        PtzCommandsCapabilitiesInfo PtzGetCommandCapabilities(CameraID camera);

        /// <summary>
        /// Gets the extended command capabilities of the PTZ camera.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        PtzExtendedCommandsCapabilitiesInfo PtzGetExtendedCommandCapabilities(CameraID serviceCamera);

        /// <summary>
        /// Specify a pan, tilt and zoom position.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzSetPosition(CameraID camera, Double pan, Double tilt, Double zoom);

        /// <summary>
        /// Check if PTZ cameras are they support specified PTZ commands.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Boolean IsPtzCommandCapabilitySupported(CameraID camera, PtzCommandsCapabilitiesInfo AllCapsSupported);

        /// <summary>
        /// Check if the PTZ cameras support the specified PTZ Extended command.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Boolean IsPtzExtendedCommandCapabilitySupported(CameraID camera, PtzExtendedCommandsCapabilitiesInfo AllCapsSupported);

        /// <summary>
        /// Stops all PTZ motions for PTZ cameras.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzStopAll(CameraID camera);
        #endregion Method Members
    }
}
