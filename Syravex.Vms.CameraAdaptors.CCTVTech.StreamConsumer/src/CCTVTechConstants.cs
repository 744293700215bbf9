/*
 * Holds the fixed strings and numbers the CCTVTech adaptor uses to talk to cameras: model names,
 * discovery settings, stream protocol tags, and the relative CGI request paths for system, image,
 * video, network, PTZ, motion-detection and GPIO calls. Every member is static, so callers read
 * them straight off the class. Paths ending in "=" or "?" are prefixes that a caller completes by
 * appending a value or a query. Entries containing {0}-style placeholders are templates for
 * String.Format.
 */
using System;

namespace Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer
{
  public sealed class CCTVTechConstants
  {
    public static readonly String MANUFACTURER = "CCTVTech";

    public static readonly String ADAPTOR_VERSION = "2.0";

    public static readonly String MODEL_NAME_TCP_15AV = "CCTVTech-S5003FDEQ";

    public static readonly String MODEL_NAME_EP_Q2026HW_IP = "CCTVTech-NEX-Q2026HW-IP";

    public static readonly String AUTODISCOVERY_BROADCAST_IP = "239.255.255.250";

    public static readonly Int32 AUTODISCOVERY_BROADCAST_PORT = 1900;

    /// <summary>
    /// Holds a whole header line in "name: value" form, so it can be placed into a request as it
    /// stands.
    /// </summary>
    public static readonly String AUTODISCOVERY_BROADCAST_USER_AGENT = "X-User-Agent: redsonic";

    public static readonly String AUTODISCOVERY_BROADCAST_XML = "tvdevicedesc.xml";

    public static readonly String CCTVTECH_XML_SOURCE = "XML_SOURCE";

    /// <summary>
    /// 1000 * 60 * 30 evaluates to 1,800,000, and the image-properties limit below, 15 * 1000, to
    /// 15,000; both fit easily in Int32.
    /// </summary>
    public static readonly Int32 SYNC_TIME_LIMIT = 1000 * 60 * 30;

    public static readonly Int32 GET_IMAGE_PROPERTIES_UPDATE_TIME_LIMIT = 15 * 1000;

    /// <summary>
    /// The values are not evenly spaced and include close neighbours such as -280 and -281 or 80
    /// through 83, so the set cannot be rebuilt from a start and a step.
    /// </summary>
    public static Int32[] CAMERA_AVAILABLE_GMTS = { -480, -440, -400, -360, -320, -280, -281, -240, -200, -201, -180, -160, -140, -120, -80, -40, 0, 40, 41, 80, 81, 82, 83, 120, 121, 140, 160, 180, 200, 220, 230, 240, 260, 280, 320, 360, 380, 400, 440, 480, 520 };

    public static readonly String TRANSPORT_KEY = "TransportProtocol";
    public static readonly String COMPRESSION_MODE_KEY = "CompressionMode";
    public static readonly String RATECONTROL_MODE_KEY = "RateControlMode";
    public static readonly String QUALITY_KEY = "H264Quality";

    /// <summary>
    /// Starts with a hyphen, so when appended to another string the result reads as that string
    /// followed by "-MotionDetection"; the DIO key below works the same way.
    /// </summary>
    public static readonly String MOTION_DETECTION_KEY = "-MotionDetection";
    public static readonly String DIO_INPUT_KEY = "-DIOInput";
    
    #region Streaming Constants

    /// <summary>
    /// Verbatim literals keep the backslashes as plain characters, giving four segments such as
    /// H264, rtp, udp and unicast.
    /// </summary>
    public static readonly String CCTVTechHttpUnicastMJpegProtocol = @"CCTVTechMJPEG\http\tcp\unicast";

    public static readonly String CCTVTechRtspUnicastMpeg4Protocol = @"CCTVTechMPEG4\rtp\udp\unicast";

    public static readonly String CCTVTechRtspUnicastH264Protocol = @"CCTVTechH264\rtp\udp\unicast";

    #endregion

    #region System Requests

    public static readonly String SYSTEM_RESET_SET_REQUEST = "Reboot.cgi";

    /// <summary>
    /// A prefix completed by the state value, for example appending 1 gives
    /// "SetLEDStat.cgi?LEDStat=1".
    /// </summary>
    public static readonly String SYSTEM_LED_SET_REQUEST = "SetLEDStat.cgi?LEDStat=";
    /// <summary>
    /// Has no leading "?" or "&amp;", so whoever joins it to the LED request must supply the
    /// separator.
    /// </summary>
    public static readonly String SYSTEM_LED_BLINKINGTIME_SET_REQUEST = "LEDBlinkingTime=";
    public static readonly String SYSTEM_LED_GET_REQUEST = "GetLEDStat.cgi";

    /// <summary>
    /// Both SetTime.cgi prefixes carry a single parameter, so local time and time zone are set by
    /// separate requests.
    /// </summary>
    public static readonly String SYSTEM_DATETIME_SET_REQUEST = "SetTime.cgi?LocalTime=";
    public static readonly String SYSTEM_TIME_ZONE_INDEX_SET_REQUEST = "SetTime.cgi?TimeZone=";

    public static readonly String SYSTEM_INFO_EXTENDED_MODEL_NAME_GET_REQUEST = "GetCameraMode.cgi";
    public static readonly String SYSTEM_INFO_EXTENDED_CAMERATYPE_GET_REQUEST = "GetCameraType.cgi";
    public static readonly String SYSTEM_INFO_SERIAL_NUMBER_GET_REQUEST = "GetMAC.cgi";
    public static readonly String SYSTEM_INFO_FIRMWARE_VERSION_GET_REQUEST = "GetVer.cgi";

    #endregion

    #region Image Requests

    /// <summary>
    /// Ends with "?" so a query is appended; the *_COMMAND names below match the parameter names
    /// used in the SetImageValue requests.
    /// </summary>
    public static readonly String IMAGE_PARAMETERS_GET_REQUEST = "GetImageValue.cgi?";
    public static readonly String IMAGE_BRIGHTNESS_COMMAND = "Brightness";
    public static readonly String IMAGE_SATURATION_COMMAND = "Saturation";
    public static readonly String IMAGE_CONTRAST_COMMAND = "Contrast";
    public static readonly String IMAGE_SHARPNESS_COMMAND = "Sharpness";
    public static readonly String IMAGE_HUE_COMMAND = "Hue";
    public static readonly String IMAGE_ORIENTATION_COMMAND = "Orientation";
    public static readonly String IMAGE_NIGHTMODE_COMMAND = "NightMode";

    /// <summary>
    /// Each prefix takes the new value appended, for example IMAGE_HUE_SET_REQUEST + 50 gives
    /// "SetImageValue.cgi?Hue=50".
    /// </summary>
    public static readonly String IMAGE_HUE_SET_REQUEST = "SetImageValue.cgi?Hue=";
    public static readonly String IMAGE_SHARPNESS_SET_REQUEST = "SetImageValue.cgi?Sharpness=";
    public static readonly String IMAGE_BRIGHTNESS_SET_REQUEST = "SetImageValue.cgi?Brightness=";
    public static readonly String IMAGE_SATURATION_SET_REQUEST = "SetImageValue.cgi?Saturation=";
    public static readonly String IMAGE_CONTRAST_SET_REQUEST = "SetImageValue.cgi?Contrast=";
    public static readonly String IMAGE_ORIENTATION_SET_REQUEST = "SetImageValue.cgi?Orientation=";
    public static readonly String IMAGE_NIGHTMODE_SET_REQUEST = "SetImageValue.cgi?NightMode=";

    #endregion

    #region Video Profile Requests

    /// <summary>
    /// The channel number is appended, for example 0 gives "GetMultimedia.cgi?CH=0".
    /// </summary>
    public static readonly String VIDEO_PROFILE_GET_REQUEST = "GetMultimedia.cgi?CH=";
    public static readonly String VIDEO_PROFILE_SET_REQUEST = "SetMultimedia.cgi?CH=";

    public static readonly String IMAGE_FORMAT_COMMAND = "Format";
    /// <summary>
    /// Unlike VIDEO_PROFILE_SET_REQUEST, the channel is fixed at 0 and only the Format value is
    /// appended.
    /// </summary>
    public static readonly String IMAGE_FORMAT_SET_REQUEST = "SetMultimedia.cgi?CH=0&Format=";

    public static readonly String CCD_GET_REQUEST = "GetCCD.cgi";
    public static readonly String CCD_SET_REQUEST = "SetCCD.cgi?";

    #endregion

    #region Network Requests

    public static readonly String NETWORK_PARAMETERS_GET_REQUEST = "GetNetwork.cgi";
    public static readonly String NETWORK_PARAMETERS_SET_REQUEST = "SetNetwork.cgi?";

    #endregion

    #region PTZ Requests

    public static readonly String PTZ_PARAMETERS_GET_REQUEST = "GetPTZ.cgi";
    public static readonly String PTZ_MODEL_SET_REQUEST = "SetPTZ.cgi?PTZModel=";
    public static readonly String PTZ_SET_REQUEST = "SetPTZ.cgi?";

    #endregion

    #region Motion Detection Requests

    public static readonly Int32  MD_HTTP_NOTIFY_PORT = 56000;
    public static readonly String MD_MSG_STRING = "Motion Detection Alarm Received!";
    
    public static readonly String MD_PARAMETERS_GET_REQUEST = "GetMotionDetect.cgi";
    public static readonly String MD_PARAMETERS_SET_REQUEST = "SetMotionDetect.cgi?";

    public static readonly String MD_ENABLE_ALL_COMMAND = "md_enable";
    /// <summary>
    /// The area templates take an area index through String.Format, for example index 2 gives
    /// "md2_ena"; the corner and sensitivity keys below follow the same pattern.
    /// </summary>
    public static readonly String MD_ENABLE_AREA_COMMAND = "md{0}_ena";
    
    public static readonly String MD_AREA_ULX_COMMAND = "md{0}_ulr";
    public static readonly String MD_AREA_ULY_COMMAND = "md{0}_ulc";
    public static readonly String MD_AREA_LLX_COMMAND = "md{0}_lrr";
    public static readonly String MD_AREA_LLY_COMMAND = "md{0}_lrc";
    
    public static readonly String MD_AREA_SENSITIVITY_COMMAND = "level_sen{0}";

    /// <summary>
    /// Four slots: {0} is the M_NotifyEn value, {1}:{2} form the host and port of the callback URL,
    /// and {3} is its path, such as MD_HTTP_NOTIFY_STRING.
    /// </summary>
    public static readonly String MD_HTTP_NOTIFY_REQUEST = "MotionDetectionHttpNotify.cgi?M_NotifyEn={0}&HttpUrl=http://{1}:{2}/{3}";
    public static readonly String MD_HTTP_NOTIFY_STRING = "CCTVTechMotionNotify.cgi";
    #endregion

    #region GPIO Requests

    public static readonly Int32  GPIO_HTTP_NOTIFY_PORT = 57000;
    public static readonly String GPIO_GET_REQUEST = "GetGPIO.cgi";
    public static readonly String GPIO_SET_REQUEST = "SetGPIO.cgi?";

    public static readonly String GPIO_OUTPUT_MODE = "Output_Mode";
    public static readonly String GPIO_OUTPUT_INTERVAL = "Output_Interval";
    /// <summary>
    /// Output templates take an output number, for example 1 gives "Out1STA" and "Output1".
    /// </summary>
    public static readonly String GPIO_OUTPUT_STATE = "Out{0}STA";
    public static readonly String GPIO_OUTPUT_COMMAND = "Output{0}";

    public static readonly String GPIO_INPUT_INTERVAL = "Input_Interval";
    public static readonly String GPIO_INPUT_COMMAND = "Input{0}_Sensor";

    /// <summary>
    /// Same four-slot layout as the motion notify request, but the enable parameter is I_NotifyEn.
    /// </summary>
    public static readonly String GPIO_HTTP_NOTIFY_REQUEST = "InputTriggerHttpNotify.cgi?I_NotifyEn={0}&HttpUrl=http://{1}:{2}/{3}";
    public static readonly String GPIO_HTTP_NOTIFY_STRING = "CCTVTechInputNotify.cgi";
    public static readonly String GPIO_MSG_STRING = "Dry Input Alarm Received!";

    #endregion

    #region Image Requests

    /// <summary>
    /// The value for Video= is appended by the caller.
    /// </summary>
    public static readonly String MJPEG_GET_REQUEST = "GetStream.cgi?Video=";

    #endregion

    /// <summary>
    /// Instances carry no fields; all data lives in the static members.
    /// </summary>
    public CCTVTechConstants()
    {

    }
  }
}
