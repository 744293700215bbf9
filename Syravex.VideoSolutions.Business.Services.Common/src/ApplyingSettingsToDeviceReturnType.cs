/*
 * Reports how applying settings to a device ended, naming the step that failed.
 */
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum ApplyingSettingsToDeviceReturnType
    {
        /// <summary>
        /// Zero, so an unset result reads as UNDEFINED.
        /// </summary>
        UNDEFINED,
        SUCCESSFUL,
        ERROR_SAVING_SETTINGS,
        ERROR_APPLYING_VIDEO_QUALITY_PROFILE,
        ERROR_APPLYING_PTZ_PARAMETERS
    }
}
