/*
 * Declares on-screen display settings: a font size, background and foreground transparency, a
 * starve-mode timeout, and one flag for each overlay element such as camera and monitor ids,
 * alarm, rate, state, messages, PTZ status, time, date and frame number.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IOsdConfiguration
    {
        double OsdFontSize { get; set; }
        /// <summary>
        /// The interface sets no unit or range for these numbers.
        /// </summary>
        int OsdBackgroundTransparency { get; set; } 
        int OsdForegroundTransparency { get; set; }
        int OsdStarveModeTimeOut { get; set; }  
        bool OsdShowCameraId { get; set; }
        /// <summary>
        /// The prefix and suffix flags sit beside their base show flag, but the interface does not
        /// link them, so each can be set on its own.
        /// </summary>
        bool OsdShowCameraIdPrefix { get; set; } 
        bool OsdShowCameraIdSuffix { get; set; }  
        bool OsdShowMonitorId { get; set; }
        bool OsdShowMonitorIdPrefix { get; set; }
        bool OsdShowMonitorIdSuffix { get; set; } 
        bool OsdShowAlarm { get; set; } 
        bool OsdShowRate { get; set; } 
        bool OsdShowState { get; set; } 
        bool OsdShowLoadingMessage { get; set; }  
        bool OsdShowLoadingErrorMessage { get; set; }  
        bool OsdShowVideoMissingMessage { get; set; } 
        bool OsdShowPtzLocked { get; set; } 
        bool OsdShowPtzPriorityTooLow { get; set; }        
        bool OsdShowTime { get; set; }  
        bool OsdShowDate { get; set; }  
        bool OsdShowFrameNumber { get; set; }  
    }
}
