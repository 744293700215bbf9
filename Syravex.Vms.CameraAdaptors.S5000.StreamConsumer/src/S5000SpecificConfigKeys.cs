/*
 * Holds twelve lowercase, underscore-separated key names for S5000-specific settings as static
 * readonly strings; no member computes anything.
 */
namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
  public sealed class S5000SpecificConfigKeys
  {
    public static readonly string DEFAULT_LED_STATUS = "default_ledstatus";
    /// <summary>
    /// The MPEG-4 and H.264 range keys differ only in their codec prefix.
    /// </summary>
    public static readonly string MPEG4_BITRATE_RANGE = "mpeg4_bitrate_range";
    public static readonly string H264_BITRATE_RANGE = "h264_bitrate_range";
    public static readonly string LOG_FIRMWARE_MISMATCH = "log_firmware_mismatch";
    public static readonly string AUTO_CONFIGURE_PTZ = "auto_configure_ptz";
    public static readonly string AUTO_CONFIGURE_PTZ_PROTOCOL = "auto_configure_ptz_protocol";
    public static readonly string AUTO_CONFIGURE_PTZ_ADDRESS = "auto_configure_ptz_address";
    public static readonly string TELNET_ENABLED = "telnet_enabled";
    /// <summary>
    /// These two range keys share the motd_ prefix and the _range suffix.
    /// </summary>
    public static readonly string MOTD_OBJECT_SIZE_RANGE = "motd_object_size_range";
    public static readonly string MOTD_SENSITIVITY_RANGE = "motd_sensitivity_range";
    public static readonly string MULTICAST_RTCP = "multicast_rtcp";
    public static readonly string PEAK_INTER_FRAME_LATENCY = "peak_inter_frame_latency";
  }
}
