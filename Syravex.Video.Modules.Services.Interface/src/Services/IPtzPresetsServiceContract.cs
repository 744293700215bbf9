using System;
using System.Collections.Generic;

using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    /// <summary>
    /// Service for managing PTZ presets
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IPtzPresetsServiceContract
    {
        #region Method Members
        /// <summary>
        /// Create a new PTZ Preset with the specified name and preset id
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        PtzPresetID  PtzAddPreset(CameraID cameraid, Int32 presetNumber, string name);

        /// <summary>
        /// Enumerate all of the defined PTZ Presets that have been defined for the PTZ camera.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<PtzPresetInfo> PtzGetAllPresets(CameraID serviceCamera);

        /// <summary>
        /// Command the specified PTZ camera to go to the specified PTZ Preset position.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzGoToPreset(CameraID cameraid, PtzPresetInfo presetID);

        /// <summary>
        /// Commands the specified PTZ camera to go to the specified preset number.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void PtzGoToPresetNumber(CameraID cameraid, Int32 presetID);
        #endregion Method Members
    }
}
