/*
 * Collects fixed values for S5000 cameras: model names, time-zone tables, resolution tables,
 * rate-control limits, PTZ defaults, setting keys, and the CGI paths and parameter names sent to
 * the camera. Every field is static, and several are built from earlier ones; C# runs static field
 * initializers top to bottom, so their textual order matters. The two time-zone tables use
 * different scales. GMT+13 is 780 in NE_AVAILABLE_GMTS (26 entries in steps of 60) and 520 in
 * CAMERA_AVAILABLE_GMTS (41 entries). Resolution entries pass qmin before qmax, matching the
 * S5KResolution constructor.
 */
using System;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
  /// <summary>
  /// This is a static class that holds various plugin specific constants.
  /// </summary>
  public sealed class S5000Constants
  {
    #region Model

    /// <summary>
    /// The brand name for an S5000 camera.
    /// </summary>
    public static string S5K_BRAND_NAME = "Syravex";

    /// <summary>
    /// The model name for a 5003 camera.
    /// </summary>
    public static string S5K_S5003_MODEL = "S5003";

    /// <summary>
    /// The model name for a 5003BX bullet camera.
    /// </summary>
    public static string S5K_S5003BX_MODEL = "S5003BX";

    /// <summary>
    /// The model name for a 5003FD fixed dome camera.
    /// </summary>
    public static string S5K_S5003FD_MODEL = "S5003FD";

    /// <summary>
    /// The model name for a 5020 camera.
    /// </summary>
    public static string S5K_S5020_MODEL = "S5020";

    /// <summary>
    /// The model name for a 5020BX bullet camera.
    /// </summary>
    public static string S5K_S5020BX_MODEL = "S5020BX";

    /// <summary>
    /// The model name for a 5020FD fixed dome camera.
    /// </summary>
    public static string S5K_S5020FD_MODEL = "S5020FD";

    /// <summary>
    /// The model name for a 5120 camera.
    /// </summary>
    public static string S5K_S5120_MODEL = "S5120";

    /// <summary>
    /// The model name for a 5120BX bullet camera.
    /// </summary>
    public static string S5K_S5120BX_MODEL = "S5120BX";

    /// <summary>
    /// The model name for a 5120FD fixed dome camera.
    /// </summary>
    public static string S5K_S5120FD_MODEL = "S5120FD";

    /// <summary>
    /// The model name for a 5250 camera.
    /// </summary>
    public static string S5K_S5250_MODEL = "S5250";

    /// <summary>
    /// The model name for a 5250BX bullet camera.
    /// </summary>
    public static string S5K_S5250BX_MODEL = "S5250BX";

    /// <summary>
    /// The model name for a 5250FD fixed dome camera.
    /// </summary>
    public static string S5K_S5250FD_MODEL = "S5250FD";
    #endregion

    /// <summary>
    /// NE supported GMT time zone list 
    /// </summary>
    public static int[] NE_AVAILABLE_GMTS = { -720, -660, -600, -540, -480, -420, -360,
                                                  -300, -240, -180, -120,  -60,    0,
                                                    60,  120,  180,  240,  300,  360,
                                                   420,  480,  540,  600,  660,  720,
                                                   780};
    /// <summary>
    /// Camera supported GMT time zone list 
    /// </summary>
    public static int[] CAMERA_AVAILABLE_GMTS = { -480, -440, -400, -360, -320, -280, -281, 
                                                  -240, -200, -201, -180, -160, -140, -120, 
                                                  -80,  -40,     0,  40,   41,   80,  81, 
                                                   82,   83,  120,  121,  140,  160,  180, 
                                                   200, 220,  230,  240,  260,  280,  320, 
                                                   360, 380,  400,  440,  480,  520};
 
    /// <summary>
    /// We had to come up with a way to represent this values.  They are not
    /// contained elsewhere in a struct together.
    /// </summary>
    public static readonly S5KResolution S5000_DEFAULT_SENSOR_RESOLUTIONS = new S5KResolution(640, 480, 30, 30, 40, 65.36, 10,S5KResolution.Standard.ALL);

    /// <summary>
    /// Must stay below S5000_DEFAULT_SENSOR_RESOLUTIONS because static initializers run in textual
    /// order; placed above it, the first element would be null. That first element is the same
    /// object as the first one in S5250_2MEGAPIX_RESOLUTIONS, so writing its public fields changes
    /// both lists and the default. Entries run from the smallest to the largest frame, and Std
    /// separates the NTSC-only 704x480 from the PAL-only 704x576.
    /// </summary>
    public static readonly S5KResolution[] S5250_1080P_RESOLUTIONS = {
      S5000_DEFAULT_SENSOR_RESOLUTIONS, 
      new S5KResolution(704, 480,  30, 30, 40, 71.64,  5,S5KResolution.Standard.NTSC),
      new S5KResolution(704, 576,  30, 30, 40, 87.92,  5,S5KResolution.Standard.PAL),
      new S5KResolution(1280, 720, 30, 30, 40,195.38,  5,S5KResolution.Standard.ALL),
      new S5KResolution(1920, 1080,30, 30, 40,439.6,   5,S5KResolution.Standard.ALL) };

    /// <summary>
    /// Differs from the 1080P list only in its last two entries, 800x600 and 1600x1200 instead of
    /// 1280x720 and 1920x1080. BitPerFrame for 640x480, 704x480 and 704x576 is the same in both
    /// lists.
    /// </summary>
    public static readonly S5KResolution[] S5250_2MEGAPIX_RESOLUTIONS = {
      S5000_DEFAULT_SENSOR_RESOLUTIONS, 
      new S5KResolution(704, 480,  30, 30, 40,  71.64, 5,S5KResolution.Standard.NTSC),
      new S5KResolution(704, 576,  30, 30, 40,  87.92, 5,S5KResolution.Standard.PAL),
      new S5KResolution(800, 600,  30, 30, 40, 101.76, 5,S5KResolution.Standard.ALL),
      new S5KResolution(1600, 1200,30, 30, 40, 407.04, 5,S5KResolution.Standard.ALL) };

    /// <summary>
    /// Unlike the two lists above, this one starts with its own 640x480 entry rather than the
    /// shared default. Every entry caps at 18 fps; only the first allows 10 streams and the rest
    /// allow 5.
    /// </summary>
    public static readonly S5KResolution[] S5250_3MEGAPIX_RESOLUTIONS = {
      new S5KResolution(640, 480,  18, 30, 40,  65.36, 10,S5KResolution.Standard.ALL),
      new S5KResolution(800, 600,  18, 30, 40, 101.76, 5,S5KResolution.Standard.ALL),
      new S5KResolution(1600, 1200,18, 30, 40, 407.04, 5,S5KResolution.Standard.ALL),
      new S5KResolution(2048, 1536,18, 30, 40, 666.89, 5,S5KResolution.Standard.ALL)};

    /// <summary>
    /// Has the same frame sizes as the 3-megapixel list plus 2560x1920, each capped at 9 fps.
    /// BitPerFrame for the shared sizes is unchanged.
    /// </summary>
    public static readonly S5KResolution[] S5250_5MEGAPIX_RESOLUTIONS = {
      new S5KResolution(640, 480,  9, 30, 40,  65.36, 10,S5KResolution.Standard.ALL),
      new S5KResolution(800, 600,  9, 30, 40, 101.76, 5,S5KResolution.Standard.ALL),
      new S5KResolution(1600, 1200,9, 30, 40, 407.04, 5,S5KResolution.Standard.ALL),
      new S5KResolution(2048, 1536,9, 30, 40, 666.89, 5,S5KResolution.Standard.ALL),
      new S5KResolution(2560, 1920,9, 30, 40,1042.02, 5,S5KResolution.Standard.ALL)};

    /// <summary>
    /// Other camera resolution list
    /// </summary>
    public static readonly S5KResolution[] S5120_RESOLUTIONS = {
      new S5KResolution(640, 480, 30, 30, 40,  65.36, 10,S5KResolution.Standard.ALL),
      new S5KResolution(1280,720, 30, 30, 40, 261.45, 10,S5KResolution.Standard.ALL),
      new S5KResolution(1280,960, 30, 30, 40, 333, 10,S5KResolution.Standard.ALL),
      new S5KResolution(1920,1080,30, 30, 40, 333, 10,S5KResolution.Standard.ALL) };

    /// <summary>
    /// S5020 1600x1200 Full Sensor supported resolution list
    /// </summary>
    public static readonly S5KResolution[] S5020_1600_1200_FULL_SENSOR_RESOLUTIONS = {
      new S5KResolution(640, 480,  15, 24, 37,  65.36, 10,S5KResolution.Standard.ALL),
      new S5KResolution(800, 600,  15, 24, 37, 102.13, 10,S5KResolution.Standard.ALL),
      new S5KResolution(1280, 720, 15, 24, 37, 261.45, 10,S5KResolution.Standard.ALL), 
      new S5KResolution(1280, 960, 15, 24, 37, 261.45, 10,S5KResolution.Standard.ALL), 
      new S5KResolution(1600, 1200,15, 24, 37, 408.51, 10,S5KResolution.Standard.ALL) };

    /// <summary>
    /// S5020 800x600 Full Sensor supported resolution list
    /// </summary>
    public static readonly S5KResolution[] S5020_800_600_FULL_SENSOR_RESOLUTIONS = {
      new S5KResolution(320,240,30, 24, 37, 16.34, 10,S5KResolution.Standard.ALL),
      new S5KResolution(640,480,30, 24, 37, 65.36, 10,S5KResolution.Standard.ALL),
      new S5KResolution(800,600,30, 24, 37,102.13, 10,S5KResolution.Standard.ALL) };

    /// <summary>
    /// S5020 1280x720 Cropped sensor supported resolution list
    /// </summary>
    public static readonly S5KResolution[] S5020_1280_720_CROPPED_RESOLUTIONS = { 
      new S5KResolution(640,360, 30, 24, 37, 49.02, 10,S5KResolution.Standard.ALL),
      new S5KResolution(1280,720,30, 24, 37,196.09, 10,S5KResolution.Standard.ALL) };

    /// <summary>
    /// S5003 VGA captureMode supported Resolution list
    /// </summary>
    public static readonly S5KResolution[] S5003_VGA_SENSOR_RESOLUTIONS = {
      new S5KResolution(320,240,  30, 24, 37, 16.34, 10,S5KResolution.Standard.ALL),
      new S5KResolution(640,480,  30, 24, 37, 65.36, 10,S5KResolution.Standard.ALL),
      new S5KResolution(704,480,  30, 24, 37,  71.9, 10,S5KResolution.Standard.NTSC),
      new S5KResolution(704,576,  30, 24, 37, 86.28, 10,S5KResolution.Standard.PAL),   
      new S5KResolution(704,240,  30, 24, 37, 35.95, 10,S5KResolution.Standard.NTSC),
      new S5KResolution(704,288,  30, 24, 37, 43.14, 10,S5KResolution.Standard.PAL),
      new S5KResolution(720,480,  30, 24, 37, 73.53, 10,S5KResolution.Standard.NTSC),
      new S5KResolution(720,576,  30, 24, 37, 88.24, 10,S5KResolution.Standard.PAL) };
    #region Time Zone
    /// <summary>
    /// The value defined for GMT +13 zone in Camera
    /// </summary>
    public static readonly int CAMERA_GMT_13_VALUE = 520;

    /// <summary>
    /// The value defined for GMT +13 zone in NE
    /// </summary>
    public static readonly int NE_GMT_13_VALUE  = 780;
    #endregion

    /// <summary>
    /// FW Specs requires a minimun value for QMax in Mpeg4 media control
    /// </summary>
    public static readonly int MPEG4_CUSTOM_RATE_CONTROL_QMAX_LOWEST_LIMIT = 2;

    /// <summary>
    /// FW Specs requires a maximun value for QMax in Mpeg4 media control
    /// </summary>
    public static readonly int MPEG4_CUSTOM_RATE_CONTROL_QMAX_HIGHEST_LIMIT = 31;

    /// <summary>
    /// FW Specs requires a minimun value for QMin in H264 media control
    /// </summary>
    public static readonly int H264_CUSTOM_RATE_CONTROL_QMIN_LOWEST_LIMIT = 5;

    /// <summary>
    /// FW Specs requires a maximun value for QMin in H264 media control
    /// </summary>
    public static readonly int H264_CUSTOM_RATE_CONTROL_QMIN_HIGHEST_LIMIT = 51;

    /// <summary>
    /// FW Specs requires a minimun value for QMax in H264 media control
    /// </summary>
    public static readonly int H264_CUSTOM_RATE_CONTROL_QMAX_LOWEST_LIMIT = 5;

    /// <summary>
    /// FW Specs requires a maximun value for QMax in H264 media control
    /// </summary>
    public static readonly int H264_CUSTOM_RATE_CONTROL_QMAX_HIGHEST_LIMIT = 51;

    public static readonly int AUDIO_ENCODERID = 3;

    #region Ptz Constants

    /// <summary>
    /// Groups the PTZ defaults in a nested class reached as S5000Constants.Ptz. The S5120 fields
    /// hold step counts only: 10 zoom steps against 50, and 1 focus step against 5.
    /// </summary>
    public class Ptz
    {
      public static readonly uint S5000_DEFAULT_ZOOM_SPEED = 2;
      public static readonly uint S5000_DEFAULT_ZOOM_STEPS = 50;

      public static readonly uint S5000_DEFAULT_FOCUS_SPEED = 1;
      public static readonly uint S5000_DEFAULT_FOCUS_STEPS = 5;
      public static readonly bool S5000_DEFAULT_FOCUS_FULL_SCAN = false;
      public static readonly bool S5000_DEFAULT_FOCUS_OPEN_IRIS = false;
      public static readonly bool S5000_DEFAULT_FOCUS_WINDOW_ENABLED = false;

      public static readonly uint S5120_DEFAULT_ZOOM_STEPS = 10;
      public static readonly uint S5120_DEFAULT_FOCUS_STEPS = 1;
    }

    #endregion


    #region Resource Keys
    ////////////////////////////////////////////////////////////////////////
    // resource Keys
    ////////////////////////////////////////////////////////////////////////
    public static readonly string ADAPTOR_ID_KEY = "S5000AdaptorID";
    /// <summary>
    /// The key text does not always follow the field name; for example, PASSWORD_KEY is "Pwd" and
    /// REMOTE_IP_KEY is "IPAddress". Search by the string, not the field name.
    /// </summary>
    public static readonly string REMOTE_IP_KEY = "IPAddress";
    public static readonly string REMOTE_PORT_KEY = "Port";
    public static readonly string APIPA_IP_KEY = "ApipaIPAddress";
    public static readonly string USER_KEY = "UserName";
    public static readonly string PASSWORD_KEY = "Pwd";
    public static readonly string MODEL_KEY = "Model";
    /// <summary>
    /// Named without the _KEY suffix its neighbours carry.
    /// </summary>
    public static readonly string SERIAL_NUMBER = "SerialNumber";
    public static readonly string MIN_QUALITY_KEY = "MinQuality";
    public static readonly string MAX_QUALITY_KEY = "MaxQuality";
    public static readonly string KEY_FRAME_INTERVAL_KEY = "KeyFrameInterval";
    public static readonly string COMPRESSION_KEY = "Compression";    
    public static readonly string COMPRESSION_MODE_KEY = "CompressionMode"; 
    public static readonly string IGNORE_VIDEO_PROFILE_RATE_CONTROL_KEY = "IgnoreVideoProfileRateControl"; 

    #endregion

    #region Request
    ////////////////////////////////////////////////////////////////////////
    // Requests
    ////////////////////////////////////////////////////////////////////////
    public static readonly string DHCP_STATE_GET_REQUEST = "Disabled";
    /// <summary>
    /// Holds a parameter value, "0", named for use with NETWORK_RESETIP; unlike the entries around
    /// it, it is neither a parameter name nor a path.
    /// </summary>
    public static readonly string NETWORK_RESETIP_USE_FIXED_IP_VALUE= "0";

    /// <summary>
    /// Relative paths with no leading slash, each ending in "?" so names or name=value pairs can be
    /// appended directly, as the edge-storage requests below do. Their getparam query lists bare
    /// names, while their setparam queries carry values.
    /// </summary>
    public static readonly string GET_REQUEST ="cgi-bin/admin/getparam.cgi?";
    public static readonly string SET_REQUEST ="cgi-bin/admin/setparam.cgi?";
    public static readonly string REMOTEFOCUS_REQUEST = "cgi-bin/admin/remotefocus.cgi?";   

    /// <summary>
    /// Placeholders written literally into the parameter-name templates below; VIDEOIN_CODEC_TYPE
    /// and VIDEOIN_FORCE_I contain both *channel* and *stream*. The token text and the template
    /// text must stay identical for a text replacement to find them.
    /// </summary>
    public static readonly string CHANNEL_TOKEN="*channel*";
    public static readonly string STREAM_TOKEN="*stream*";
    public static readonly string CODEC_TOKEN="*codec*";

    public static readonly string NETWORK_RESETIP="network_resetip";
    public static readonly string NETWORK_IPADDRESS="network_ipaddress";
    public static readonly string NETWORK_ROUTER="network_router";
    public static readonly string NETWORK_SUBNET="network_subnet";

    public static readonly string VIDEOIN_CODEC_TYPE="videoin_*channel*_*stream*_codectype";
    public static readonly string VIDEOIN_FORCE_I="videoin_*channel*_*stream*_forcei";

    /// <summary>
    /// Bare camera parameter names with no token, in the same form as the names appended after
    /// GET_REQUEST and SET_REQUEST below.
    /// </summary>
    public static readonly string HTTPS_ENABLE="https_enable";
    public static readonly string SYSTEM_RESET="system_reset";
    public static readonly string SYSTEM_TIME_ZONE_INDEX="system_timezoneindex";
    public static readonly string SYSTEM_LED_OFF="system_ledoff";
    public static readonly string SYSTEM_DATE="system_date";
    public static readonly string SYSTEM_TIME = "system_time";
    public static readonly string SYSTEM_DAYLIGHT_ENABLE="system_daylight_enable";
    public static readonly string SYSTEM_LOW_LIGHT="system_lowlight";
    public static readonly string SYSTEM_NTP="system_ntp";
    public static readonly string SYSTEM_UPDATEINTERVAL="system_updateinterval";
    public static readonly string SYSTEM_INFO_EXTENDED_MODEL_NAME="system_info_extendedmodelname";
    public static readonly string SYSTEM_INFO_SERIAL_NUMBER="system_info_serialnumber";
    public static readonly string SYSTEM_INFO_FIRMWARE_VERSION="system_info_firmwareversion";
    /// <summary>
    /// The field names say SYSTEM_LOG, but both parameter texts begin with syslog_.
    /// </summary>
    public static readonly string SYSTEM_LOG_ENABLE_REMOTE_LOG="syslog_enableremotelog";
    public static readonly string SYSTEM_LOG_ENABLE_REMOTE_LOG_LEVEL = "syslog_level";
    public static readonly string HTTPS_ORGANIZATION_NAME="https_organizationname";
    public static readonly string HTTPS_COUNTRY_NAME="https_countryname";
    public static readonly string CAPABILITY_API_HTTP_VERSION="capability_api_httpversion";

    /// <summary>
    /// Stream-scoped templates that contain only the *stream* token, with no channel.
    /// </summary>
    public static readonly string NETWORK_HTTP_ACCESS_NAME="network_http_*stream*_accessname";
    public static readonly string NETWORK_RTSP_ACCESS_NAME="network_rtsp_*stream*_accessname";

    public static readonly string SERIAL_PORT_SET_BAUDRATE = "uart_i0_baudrate";
    public static readonly string SERIAL_PORT_SET_DATABIT = "uart_i0_databit";
    public static readonly string SERIAL_PORT_SET_STOPBIT = "uart_i0_stopbit";
    public static readonly string SERIAL_PORT_SET_PARITY = "uart_i0_paritybit";

    /// <summary>
    /// The GET names repeat the SET names string for string; changing one of a pair without the
    /// other makes reads and writes address different parameters.
    /// </summary>
    public static readonly string SERIAL_PORT_GET_BAUDRATE = "uart_i0_baudrate";
    public static readonly string SERIAL_PORT_GET_DATABIT = "uart_i0_databit";
    public static readonly string SERIAL_PORT_GET_STOPBIT = "uart_i0_stopbit";
    public static readonly string SERIAL_PORT_GET_PARITY = "uart_i0_paritybit";
    /// <summary>
    /// A complete request rather than a bare name: one setparam call that sets four parameters at
    /// once, namely uart_enablehttptunnel, camctrl_c0_isptz, camctrl_c0_cameraid and
    /// uart_i0_ptzdriver.
    /// </summary>
    public static readonly string SERIAL_PORT_ENABLE = "cgi-bin/admin/setparam.cgi?uart_enablehttptunnel=1&camctrl_c0_isptz=2&camctrl_c0_cameraid=1&uart_i0_ptzdriver=128";

    /// <summary>
    /// Declared const rather than static readonly like its neighbours, so it is a compile-time
    /// constant usable in case labels and attribute arguments.
    /// </summary>
    public const string SERIAL_PORT_UART_CHANNEL_REQUEST = "cgi-bin/operator/uartchannel.cgi";
    
    /// <summary>
    /// Mode labels written as words with spaces, not as camera parameter names.
    /// </summary>
    public static readonly string SERIAL_PORT_MODE_FULL_DUPLEX = "Full Duplex";
    public static readonly string SERIAL_PORT_HALF_DUPLEX_MASTER = "Half Duplex Master";
    public static readonly string SERIAL_PORT_HALF_DUPLEX_SLAVE = "Half Duplex Slave";
    public static readonly string SERIAL_PORT_MODE_SEND_ONLY = "Send Only";
    public static readonly string SERIAL_PORT_MODE_RECEIVE_ONLY = "Receive Only";

    /// <summary>
    /// Key strings with a capitalised Uart_ prefix, styled like the resource keys rather than the
    /// camera parameter names.
    /// </summary>
    public static readonly string UART_MODE_KEY = "Uart_Mode";
    public static readonly string UART_RECEIVE_TIMEOUT_KEY = "Uart_Receive_Timeout";
    ////////////////////////////////////////////////////////////////////////
    // EdgeStorage Requests
    ////////////////////////////////////////////////////////////////////////
    public static readonly string EDGESTORAGE_SEARCH_REQUEST = "cgi-bin/admin/lsctrl.cgi?cmd=search";
    /// <summary>
    /// These lsctrl.cgi requests choose their action with cmd= instead of naming parameters.
    /// </summary>
    public static readonly string EDGESTORAGE_STORAGEINFO_GET_REQUEST = "cgi-bin/admin/lsctrl.cgi?cmd=queryStatus";
    /// <summary>
    /// Built from SET_REQUEST, giving "cgi-bin/admin/setparam.cgi?disk_i0_cyclic_enabled=1". If it
    /// were moved above SET_REQUEST, the concatenation would see null and yield only
    /// "disk_i0_cyclic_enabled=1", because C# concatenates null as an empty string.
    /// </summary>
    public static readonly string EDGESTORAGE_STORAGEINFO_DISK0CYCLICENABLE_REQUEST = SET_REQUEST + "disk_i0_cyclic_enabled=1";
    /// <summary>
    /// A composite format string whose only placeholder, {0}, supplies recording_i0_source; sent
    /// unformatted, the literal {0} would go out in the query. Any literal brace added later must
    /// be doubled for string.Format. Colons in the begin and end times are percent-encoded as %3A.
    /// </summary>
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_REC0_ENABLE_REQUEST = "cgi-bin/admin/setparam.cgi?recording_i0_name=Nextiva&recording_i0_enable=1&recording_i0_adaptive_enable=0&recording_i0_adaptive_preevent=5&recording_i0_priority=1&recording_i0_source={0}&recording_i0_trigger=schedule&recording_i0_weekday=127&day=on&day=on&day=on&day=on&day=on&day=on&day=on&method=on&recording_i0_begintime=00%3A00&recording_i0_endtime=24%3A00&recording_i0_dest=cf&recording_i0_limitsize=0&recording_i0_reserveamount=100&recording_i0_cyclic=0&recording_i0_maxduration=120&recording_i0_maxsize=100&recording_i0_prefix=";
    /// <summary>
    /// The same query as the one above with recording_i0_source left out, so it has no placeholder
    /// to fill.
    /// </summary>
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_REC0_ENABLE_REQUEST2 = "cgi-bin/admin/setparam.cgi?recording_i0_name=Nextiva&recording_i0_enable=1&recording_i0_adaptive_enable=0&recording_i0_adaptive_preevent=5&recording_i0_priority=1&recording_i0_trigger=schedule&recording_i0_weekday=127&day=on&day=on&day=on&day=on&day=on&day=on&day=on&method=on&recording_i0_begintime=00%3A00&recording_i0_endtime=24%3A00&recording_i0_dest=cf&recording_i0_limitsize=0&recording_i0_reserveamount=100&recording_i0_cyclic=0&recording_i0_maxduration=120&recording_i0_maxsize=100&recording_i0_prefix=";
    /// <summary>
    /// Turns recording 0 off and sets its name, folder and prefix to empty. Its times use plain
    /// colons, 00:00 and 24:00, where the enable requests encode them as %3A.
    /// </summary>
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_REC0_DISABLE_REQUEST = "cgi-bin/admin/setparam.cgi?recording_i0_name=&recording_i0_enable=0&recording_i0_trigger=schedule&recording_i0_priority=1&recording_i0_limitsize=0&recording_i0_cyclic=0&recording_i0_notify=1&recording_i0_notifyserver=0&recording_i0_weekday=127&recording_i0_begintime=00:00&recording_i0_endtime=24:00&recording_i0_prefix=&recording_i0_cyclesize=100&recording_i0_reserveamount=100&recording_i0_dest=cf&recording_i0_cffolder=&recording_i0_adaptive_enable=0&recording_i0_adaptive_preevent=1&recording_i0_adaptive_postevent=1";
    /// <summary>
    /// Expands to cgi-bin/admin/getparam.cgi?recording_i0_name&amp;recording_i0_enable, asking for
    /// exactly the two names held by the REC0NAME and REC0ENABLE fields below.
    /// </summary>
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_GET_ISENABLED_REQUEST = GET_REQUEST + "recording_i0_name&recording_i0_enable";
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_REC0NAME_PARAM = "recording_i0_name";
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_REC0ENABLE_PARAM = "recording_i0_enable";
    /// <summary>
    /// The same parameter that the {0} placeholder fills in the first enable request.
    /// </summary>
    public static readonly string EDGESTORAGE_RECORDINGSCHEDULES_REC0SOURCE_PARAM = "recording_i0_source";
    #endregion

    #region SNMP
    /// <summary>
    /// A name=value fragment with no cgi path, unlike the complete requests above, so on its own it
    /// is not a request.
    /// </summary>
    public static readonly string SNMP_ENABLED = "snmp_v2=1&snmp_rocommunity=public";
    #endregion

    #region Tampering
    /// <summary>
    /// The channel is written as c0 in the text rather than through CHANNEL_TOKEN.
    /// </summary>
    public static readonly string TAMPERING_DURATION ="tampering_c0_duration";
    #endregion
  }
}
