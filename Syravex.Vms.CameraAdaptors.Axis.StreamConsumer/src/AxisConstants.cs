/*
 * Gathers the key names, default values and version strings shared by the Axis adaptor classes.
 * The key strings name entries in property dictionaries such as StreamConsumerInfo, so writer and
 * reader must use the same constant. The VAPIX version key and the version numbers together decide
 * which RTSP URI form the MPEG-4 consumer builds.
 */
namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	public sealed class AxisConstants
	{
		//
		// specificProperties constants
		//
		public const string SPECIFIC_PROP_MAX_SIMULTANEOUS_CONNECTIONS = "MaxSimultaneousConnections";
		/// <summary>
		/// These are const, so their text is copied into each calling assembly at compile time;
		/// changing a value means rebuilding the callers, or they keep using the old key.
		/// </summary>
		public const string SPECIFIC_PROP_BRIGHTNESS_SUPPORTED = "BrightnessSupported";
        public const string SPECIFIC_PROP_BRIGHTNESS_SUPPORTED_ENCODER = "BrightnessSupportedEncoder";
		public const string SPECIFIC_PROP_MAX_EXPOSURE_TIME_SUPPORTED = "MaxExposureTimeSupported";
		public const string SPECIFIC_PROP_EXPOSURE_PRIORITY_SUPPORTED = "ExposurePrioritySupported";
		public const string SPECIFIC_PROP_GAIN_THRESHOLD_SUPPORTED = "GainThresholdSupported";
		public const string SPECIFIC_PROP_CONTINUOUS_FOCUS_SUPPORTED = "ContinuousFocusSupported";
		public const string SPECIFIC_PROP_CONTINUOUS_ZOOM_SUPPORTED = "ContinuousZoomSupported";
		public const string SPECIFIC_PROP_CAPTURE_MODE_SUPPORTED = "CaptureModeSupported";
		public const string SPECIFIC_PROP_VIEW_AREAS_SUPPORTED = "ViewAreasSupported";
		/// <summary>
		/// The stored text is abbreviated and does not match the constant name, so any lookup by
		/// literal must use this exact spelling.
		/// </summary>
		public const string SPECIFIC_PROP_VIEW_AREAS_USE_SAME_RESOLUTIONS = "ViewAreasUseSameRes";
		/// <summary>
		/// Prefix for XML where view area streams are descriebd
		/// </summary>
		public const string XML_CONFIG_VIEW_AREA_PREFIX = "ViewArea_";
		public const string SPECIFIC_PROP_FPS_SUPPORTED = "FpsSupported";
		public const string SPECIFIC_PROP_TARGETBITRATE_SUPPORTED = "TargetBitrateSupported";
		public const string SPECIFIC_PROP_MAXBITRATE_SUPPORTED = "MaxBitrateSupported";
		public const string SPECIFIC_PROP_KEYFRAMEINTERVAL_SUPPORTED = "KeyFrameIntervalSupported";
		public const string SPECIFIC_PROP_CONFIGHEADERINTERVAL_SUPPORTED = "ConfigHeaderIntervalSupported";
		public const string SPECIFIC_PROP_MINCOMPRESSION_SUPPORTED = "MinCompressionSupported";
		public const string SPECIFIC_PROP_MAXCOMPRESSION_SUPPORTED = "MaxCompressionSupported";
		#region Keys
		// specific properties keys
		public readonly static string PTZ_KEY = "PtzSupported";
		/// <summary>
		/// Unlike the const keys above, these static readonly values are read at run time, so
		/// callers see a changed value without being rebuilt.
		/// </summary>
		public readonly static string SOURCE_KEY = "AxisSource";
		public readonly static string CHANNEL_KEY = "AxisVideoChannel";
		public readonly static string VIEW_AREA_KEY = "AxisViewArea";
        public readonly static string ENCODER_ID = "EncoderId";
		public readonly static string MIN_QUALITY_KEY = "MinQuality";
		public readonly static string MAX_QUALITY_KEY = "MaxQuality";
		public readonly static string KEY_FRAME_INTERVAL_KEY = "KeyFrameInterval";
		public readonly static string COMPRESSION_KEY = "Compression";
		public readonly static string VIDEO_RATE_CONTROL_MODE_KEY = "VideoRateControlMode";
		/// <summary>
		/// The MPEG-4 consumer casts the entry under this key to int. If the cast throws, it logs
		/// an error and keeps the version at 0, which selects the older URI form.
		/// </summary>
		public readonly static string VAPIX_VERSION_KEY = "VapixVersion";
		public readonly static string ROTATION_KEY = "Rotation";
		public readonly static string MIRROR_KEY = "Mirror";
		public readonly static string AUTO_FOCUS_KEY = "AutoFocus";
		public readonly static string AUTO_IRIS_KEY = "AutoIris";
		#endregion

		public static readonly string COLOR_LEVEL_KEY = "ColorLevel";
		public readonly static string HOLD = "hold";

		#region Defaults

		public readonly static string ROOT_PASSWORD = "RootPassword";
		/// <summary>
		/// A hop count that lies within the 1 to 255 range that the RTP multicast TTL parameter
		/// accepts.
		/// </summary>
		public readonly static int Axis_MULTICAST_TTL_DEFAULT_VALUE = 32;
		#endregion
		public readonly static string SETTINGS_CATEGORY = "Settings";
		public readonly static string MANUFACTURER = "Axis";
		/// <summary>
		/// Compared with &gt;= against the stored version. A value of 3 or more builds the
		/// axis-media/media.amp query with resolution, fps and bitrates. A value of 2 or 0 builds
		/// /mpeg4/{source}/media.amp.
		/// </summary>
		public readonly static int VAPIX_VERSION_2 = 2;
		public readonly static int VAPIX_VERSION_3 = 3;
		public readonly static string GENERATOR_VERSION = "2.0";
		public readonly static string DEVICE_VERSION = "2.0";
		public readonly static string VIDEO_INPUT_VERSION = "2.0";
		public readonly static string VIDEO_ENCODER_VERSION = "3.0";
		public readonly static string MOTION_DETECTION_VERSION = "1.0";
		public readonly static string PTZ_VERSION = "1.0";
		public readonly static string RTSP_TIMEOUT_MULTIPLIER = "RTSP_Timeout_Multiplier";
	}
}
