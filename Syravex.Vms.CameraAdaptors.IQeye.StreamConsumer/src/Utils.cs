/*
 * Holds the fixed strings this adaptor uses to talk to IQeye cameras, plus one helper that strips
 * tag markup from an HTML reply. The strings are protocol identifiers, "get.oid?" query paths and
 * "set.oid?" command strings, XML configuration names and dictionary keys. A get request ends in
 * the object number. Most set requests end in "=", so the value is appended to them; those holding
 * {0}, {1}… are composite format strings for string.Format. Every field is static readonly and
 * nothing here sends a request or keeps changing state.
 */
namespace Syravex.Vms.CameraAdaptors.IQeye.StreamConsumer
{
    #region public class Utils
    public static class Utils
    {
        #region Protocol & Constants
        public static readonly string IQeyeHttpUnicastProtocol = "IQeyeMJPEG\\http\\tcp\\unicast";
        public static readonly string H264_UNICAST_TRANSPORT_PROTOCOL = "IQeyeH264\\rtp\\udp\\unicast";
        public static readonly string H264_MULTICAST_TRANSPORT_PROTOCOL = "IQeyeH264\\rtp\\udp\\multicast";
        /// <summary>
        /// Lists the two H264 transport protocol strings, unicast first and multicast second, so a
        /// protocol can be tested against both at once.
        /// </summary>
        public static readonly string[] H264TransportProtocols = new string[] { Utils.H264_UNICAST_TRANSPORT_PROTOCOL, Utils.H264_MULTICAST_TRANSPORT_PROTOCOL };

        public static readonly string IQEYE_BRAND_NAME = "IQeye";
        public static readonly string IQEYE_ADAPTOR_NAME = "IQinVision";

        #endregion

        #region StreamConsumer ADMIN requests

        public static readonly string DHCP_GET_REQUEST = "get.oid?4.2";

        public static readonly string GATEWAY_GET_REQUEST = "get.oid?3.6.2";
        
        /// <summary>
        /// Holds exactly the same query string as DHCP_GET_REQUEST, object 4.2.
        /// </summary>
        public static readonly string DHCP_STATE_GET_REQUEST = "get.oid?4.2";

        public static readonly string SUBNET_MASK_GET_REQUEST = "get.oid?3.6.1";

        public static readonly string MAC_ADDRESS_GET_REQUEST = "get.oid?2.7";

        /// <summary>
        /// Takes three format arguments: {0} goes to object 3.6.10, {1} to 3.6.1 (read by
        /// SUBNET_MASK_GET_REQUEST) and {2} to 3.6.2 (read by GATEWAY_GET_REQUEST); all three are
        /// sent in one request.
        /// </summary>
        public static readonly string BATCH_IP_SETTING_SET_REQUEST = "set.oid?OidTB3.6.10={0}&OidTB3.6.1={1}&OidTB3.6.2={2}";
        #endregion

        #region Info Device Requests
        public static readonly string MODEL_GET_REQUEST = "get.oid?2.8";

        public static readonly string PRODUCT_NAME_GET_REQUEST = "get.oid?2.4";

        public static readonly string PRODUCT_VERSION_GET_REQUEST = "get.oid?2.5";

        public static readonly string DEVICE_UPTIME_GET_REQUEST = "get.oid?2.6";
        #endregion


        #region Video Parameters

        // Commons
        public static readonly string STANDARD_GET_REQUEST = "get.oid?1.2.29.4";
        public static readonly string STANDARD_SET_REQUEST = "set.oid?OidTB1.2.29.4=";

        public static readonly string LIGHTNING_FREQ_SET_REQUEST = "set.oid?OidTB1.2.12.1=";
        public static readonly string LIGHTNING_FREQ_GET_REQUEST = "get.oid?1.2.12.1";

        /// <summary>
        /// A set on object 2.11 with the OidTR prefix and a trailing "="; no matching get request
        /// is defined here.
        /// </summary>
        public static readonly string REBOOT_REQUEST = "set.oid?OidTR2.11=";

        // MJPEG IQeye & AXK needs.
        public static readonly string GAMMA_GET_REQUEST = "get.oid?1.2.1";
        public static readonly string GAMMA_SET_REQUEST = "set.oid?OidTB1.2.1=";

        public static readonly string BRIGHTNESS_GET_REQUEST = "get.oid?1.2.8.4";
        public static readonly string BRIGHTNESS_SET_REQUEST = "set.oid?OidTB1.2.8.4=";

        public static readonly string SATURATION_GET_REQUEST = "get.oid?1.2.21";
        public static readonly string SATURATION_SET_REQUEST = "set.oid?OidTB1.2.21=";

        // MJPEG AXK needs.
        public static readonly string IMAGE_GAMMA_GET_REQUEST = "get.oid?1.2.1";
        /// <summary>
        /// IMAGE_GAMMA_GET_REQUEST and this setter repeat the GAMMA_GET_REQUEST and
        /// GAMMA_SET_REQUEST strings for object 1.2.1.
        /// </summary>
        public static readonly string IMAGE_GAMMA_SET_REQUEST = "set.oid?OidTB1.2.1=";

        public static readonly string IMAGE_NIGHTMODE_GET_REQUEST = "get.oid?1.2.27";
        public static readonly string IMAGE_NIGHTMODE_SET_REQUEST = "set.oid?OidTB1.2.27=";

        public static readonly string IMAGE_SHARPNESS_GET_REQUEST = "get.oid?1.2.3";
        public static readonly string IMAGE_SHARPNESS_SET_REQUEST = "set.oid?OidTB1.2.3=";

        public static readonly string IMAGE_FLIP_GET_REQUEST = "get.oid?1.2.4";
        public static readonly string IMAGE_FLIP_SET_REQUEST = "set.oid?OidTB1.2.4=";

        public static readonly string IMAGE_CROP_SET_REQUEST = "set.oid?OidTB1.2.6.2={0}&OidTB1.2.6.3={1}";
        public static readonly string IMAGE_CROP_GET_WIDTH = "get.oid?1.2.6.2";

        public static readonly string DAY_THRESHOLD_GET_REQUEST = "get.oid?1.2.8.19.2";
        public static readonly string DAY_THRESHOLD_SET_REQUEST = "set.oid?OidTB1.2.8.19.2=";

        public static readonly string NIGHT_THRESHOLD_GET_REQUEST = "get.oid?1.2.8.19.3";
        public static readonly string NIGHT_THRESHOLD_SET_REQUEST = "set.oid?OidTB1.2.8.19.3=";

        public static readonly string LIGHT_GRABBER_GET_REQUEST = "get.oid?1.2.30";
        public static readonly string LIGHT_GRABBER_SET_REQUEST = "set.oid?OidTB1.2.30=";
       
        //H264
        public static readonly string FRAME_RATE_GET_REQUEST = "get.oid?1.2.31";
        public static readonly string FRAME_RATE_SET_REQUEST = "set.oid?OidTB1.2.31=";

        // MJPEG IQEYE needs.
        public static readonly string JPEG_QUALITY_GET_REQUEST = "get.oid?1.2.7";
        public static readonly string JPEG_QUALITY_SET_REQUEST = "set.oid?OidTB1.2.7=";

        // H264_StreamBase
        public static readonly string H264_STREAM_BASED_GET_CODEC = "get.oid?1.17.2.19.1.{0}";
        /// <summary>
        /// {0} is the stream index appended as the last number; e.g.
        /// string.Format(H264_STREAM_BASED_SET_CODEC, 1, "x") gives "set.oid?OidTB1.17.2.19.1.1=x",
        /// and the getter with 2 gives "get.oid?1.17.2.19.1.2".
        /// </summary>
        public static readonly string H264_STREAM_BASED_SET_CODEC = "set.oid?OidTB1.17.2.19.1.{0}={1}";

        public static readonly string H264_STREAM_BASED_GET_RESOLUTION = "get.oid?1.17.2.19.2.{0}";
        /// <summary>
        /// Resolution, frame rate, video style and bitrate setters use the OidTR prefix, while the
        /// codec setter and the batch profile use OidTB for the same objects, so a change to one
        /// form does not carry over to the other.
        /// </summary>
        public static readonly string H264_STREAM_BASED_SET_RESOLUTION = "set.oid?OidTR1.17.2.19.2.{0}={1}";
        
        public static readonly string H264_STREAM_BASED_GET_FRAMERATE = "get.oid?1.17.2.19.3.{0}";
        public static readonly string H264_STREAM_BASED_SET_FRAMERATE = "set.oid?OidTR1.17.2.19.3.{0}={1}";

        public static readonly string H264_STREAM_BASED_GET_VIDEOSTYLE = "get.oid?1.17.2.19.4.{0}";
        public static readonly string H264_STREAM_BASED_SET_VIDEOSTYLE = "set.oid?OidTR1.17.2.19.4.{0}={1}";

        public static readonly string H264_STREAM_BASED_GET_BITRATE = "get.oid?1.17.2.19.5.{0}";
        public static readonly string H264_STREAM_BASED_SET_BITRATE = "set.oid?OidTR1.17.2.19.5.{0}={1}";

        /// <summary>
        /// Only the stream index is filled in; the value sent is always the literal "enabled".
        /// </summary>
        public static readonly string H264_STREAM_BASED_REQUEST_IFRAME = "set.oid?OidTR1.17.2.19.14.{0}=enabled";

        public static readonly string H264_STREAM_BATCH_SET_VIDEO_PROFIL = "set.oid?OidTB1.17.2.19.2.{0}={1}" +
                                                                                  "&OidTB1.17.2.19.3.{0}={2}" +
                                                                                  "&OidTB1.17.2.19.4.{0}={3}" +
                                                                                  "&OidTB1.17.2.19.5.{0}={4}" +
                                                                                  "&OidTB1.17.2.10={5}" +
                                                                                  "&OidTB1.17.2.19.1.{0}={6}";

        // H264_ModeBase
        public static readonly string H264_MODE_BASED_GET_BITRATE = "get.oid?1.17.2.2";
        public static readonly string H264_MODE_BASED_SET_BITRATE = "set.oid?OidTR1.17.2.2=";

        public static readonly string H264_MODE_BASED_GET_FRAMERATE = "get.oid?1.17.2.4";
        public static readonly string H264_MODE_BASED_SET_FRAMERATE = "set.oid?OidTR1.17.2.4=";

		public static readonly string H264_MODE_BASED_GET_MODE = "get.oid?1.17.2.6";
		public static readonly string H264_MODE_BASED_SET_MODE = "set.oid?OidTR1.17.2.6=";
		
		public static readonly string H264_MODE_BASED_GET_VIDEOSTYLE = "get.oid?1.17.2.7";
		public static readonly string H264_MODE_BASED_SET_VIDEOSTYLE = "set.oid?OidTR1.17.2.7=";
		
        public static readonly string H264_MODE_BASED_BATCH_SET_VIDEO_PROFIL = "set.oid?OidTB1.17.2.6={0}" +
                                                                                 "&OidTB1.17.2.4={1}" +
                                                                                 "&OidTB1.17.2.7={2}" +
                                                                                 "&OidTB1.17.2.2={3}" +
                                                                                 "&OidTB1.17.2.10={4}";

        // H264 Common
        public static readonly string H264_COMMUN_GET_GOP_M = "get.oid?1.17.2.9";
        public static readonly string H264_COMMUN_SET_GOP_M = "set.oid?OidTB1.17.2.9=";

        public static readonly string H264_COMMUN_GET_GOP_N = "get.oid?1.17.2.10";
        public static readonly string H264_COMMUN_SET_GOP_N = "set.oid?OidTB1.17.2.10=";

        public static readonly string H264_COMMUN_GET_GOP_IDR = "get.oid?1.17.2.11";
        public static readonly string H264_COMMUN_SET_GOP_IDR = "set.oid?OidTB1.17.2.11=";

        public static readonly string H264_COMMUN_GET_MULTICAST_VIDEO_IP = "get.oid?3.6.23.1.1";
        /// <summary>
        /// The multicast IP, port and type are objects 3.6.23.1.1 to 3.6.23.1.3, and the TTL is
        /// 3.6.23.4.1.
        /// </summary>
        public static readonly string H264_COMMUN_SET_MULTICAST_VIDEO_IP = "set.oid?OidTB3.6.23.1.1=";

        public static readonly string H264_COMMUN_GET_MULTICAST_VIDEO_PORT = "get.oid?3.6.23.1.2";
        public static readonly string H264_COMMUN_SET_MULTICAST_VIDEO_PORT = "set.oid?OidTB3.6.23.1.2=";

        public static readonly string H264_COMMUN_GET_MULTICAST_VIDEO_TYPE = "get.oid?3.6.23.1.3";
        public static readonly string H264_COMMUN_SET_MULTICAST_VIDEO_TYPE = "set.oid?OidTB3.6.23.1.3=";

        public static readonly string H264_COMMUN_SET_MULTICAST_TTL = "set.oid?OidTB3.6.23.4.1=";
        public static readonly string H264_COMMUN_GET_MULTICAST_TTL = "get.oid?3.6.23.4.1";

        public static readonly string H264_COMMUN_GET_USER_SEI = "get.oid?1.17.2.15";
        public static readonly string H264_COMMUN_SET_USER_SEI = "set.oid?OidTB1.17.2.15=";

        /// <summary>
        /// Per-stream current width and height are read-only here; {0} is the stream index, as in
        /// the stream-based strings.
        /// </summary>
        public static readonly string H264_COMMUN_GET_STREAM_CURRENT_WIDTH = "get.oid?1.17.2.19.7.{0}";
        public static readonly string H264_COMMUN_GET_STREAM_CURRENT_HEIGHT = "get.oid?1.17.2.19.8.{0}";

        public static readonly string H264_COMMUN_GET_H264_CODEC_AVAILABLE = "get.oid?1.17.6";

        public static readonly string H264_COMMUN_GET_MAX_WIDTH = "get.oid?1.2.18.3";
        public static readonly string H264_COMMUN_GET_MAX_HEIGHT = "get.oid?1.2.18.4";

        // H264 Compression Factor
        public static readonly string H264_COMMUN_GETCOMPRESSION_FACTOR = "get.oid?1.2.10";
        public static readonly string H264_COMMUN_SETCOMPRESSION_FACTOR = "set.oid?OidTB1.2.10=";       

        public static readonly string MOTION_SET_WINDOW_STATE = "set.oid?OidTB1.11.1.7.{0}={1}";
        public static readonly string MOTION_GET_WINDOW_STATE = "get.oid?1.11.1.7.{0}";

        public static readonly string AUDIO_SET_INPUT_STATE = "set.oid?OidTB1.9.5=";
        /// <summary>
        /// Audio input (1.9.5) and output (1.9.6) each have a setter ending in "=" and a plain
        /// getter.
        /// </summary>
        public static readonly string AUDIO_GET_INPUT_STATE = "get.oid?1.9.5";

        public static readonly string AUDIO_SET_OUTPUT_STATE = "set.oid?OidTB1.9.6=";
        public static readonly string AUDIO_GET_OUTPUT_STATE = "get.oid?1.9.6";
        #endregion

        #region XML Configuration
        // Adaptor Camera Configuration xml tags
        public static readonly string XML_CONFIG_IQEYE_VIDEO_OUT_SUPPORTED = "VideoOutputSupported";
        /// <summary>
        /// These are names looked up in the adaptor camera configuration XML, not camera objects,
        /// so they carry no oid path.
        /// </summary>
        public static readonly string XML_CONFIG_IQEYE_REBOOT_SUPPORTED = "RebootSupported";
        public static readonly string XML_CONFIG_IQEYE_MAX_SIMULTANEOUS_CON = "MaxSimultaneousConnections";
        public static readonly string XML_CONFIG_IQEYE_SUPPORTED_FRAME_RATE_LIST = "SupportedFrameRateList";
        public static readonly string XML_CONFIG_IQEYE_REAL_FRAME_RATE_LIST = "RealFrameRateList";
        public static readonly string XML_CONFIG_IQEYE_DEFAULT_LIGHTGRABBER_MODE = "DefaultLightGrabberMode";
        
        public static readonly string XML_CONFIG_IQEYE_DONT_CARE_HTTP_RES_ON_IP_CHANGE = "DontCareHttpResultOnIpChange";

        public static readonly string XML_CONFIG_IQEYE_H264_MODE_BASE_OPERATION = "H264ModeBaseOperation";
        public static readonly string XML_CONFIG_IQEYE_DUAL_ENC_SUPPORT = "DualEncoderSupport";
        public static readonly string XML_CONFIG_IQEYE_MJPEG_NB_CROP_WINDOWS = "NumberOfCropWindows";
        public static readonly string XML_CONFIG_IQEYE_MJPEG_CROP_WINDOW = "CropWindow";

        // IMAGE OID OVERWRITE
        public static readonly string XML_CONFIG_IQEYE_GET_CONTRAST_OID = "ContrastGetOid";
        /// <summary>
        /// Only the names of the XML entries are kept here; no contrast oid string is defined in
        /// this class.
        /// </summary>
        public static readonly string XML_CONFIG_IQEYE_SET_CONTRAST_OID = "ContrastSetOid";
        #endregion


        #region Utils
        /// <summary>
        /// Walks the text one character at a time and keeps only what lies outside tags: a '&lt;'
        /// starts skipping and the next '&gt;' ends it, and both brackets are dropped. For example
        /// "&lt;b&gt;OK&lt;/b&gt; 5" gives "OK 5". An empty string gives "", null throws
        /// NullReferenceException on Length, a '&lt;' with no closing '&gt;' drops the rest of the
        /// text, a stray '&gt;' outside a tag is kept, and entities such as &amp;amp; are left as
        /// written.
        /// </summary>
        public static string ExtractStringFromHtml(string htmlMessage)
        {
            string textDropping = "";

            // True while inside a tag, from a '<' up to its closing '>'.
            bool cleaning = false;
            for (int indexResponse = 0; indexResponse < htmlMessage.Length; indexResponse++)
            {
                // This is tested before the skipping state, so a '<' inside a tag only sets
                // skipping again and is not kept.
                if (htmlMessage[indexResponse] == '<')
                    cleaning = true;
                else if (cleaning == true)
                {
                    // Only '>' ends skipping, and it is dropped together with the tag body.
                    if (htmlMessage[indexResponse] == '>')
                        cleaning = false;
                }
                else
                    textDropping += htmlMessage[indexResponse];
            }

            return textDropping;
        }
        #endregion

        #region Constants KeyVariables
        /// <summary>
        /// Key strings are matched exactly as written; for example the height key's value is
        /// "ResHeigth".
        /// </summary>
        public static readonly string COMPRESSION_MODE_KEY = "CompressionMode";
        public static readonly string KEY_MODEL = "CameraModel";
        public static readonly string VIDEO_MJPEG_CROP_WINDOW_MAX_WIDTH = "CropWindowMaxWidth";
        public static readonly string VIDEO_STREAM_CONSUMMERS_DALAYED_START = "DelayedStart";
        
        public static readonly string VIDEO_PROFIL_BIT_RATE = "BitRate";
        public static readonly string VIDEO_PROFIL_RATE_CONTROL = "RateControl";
        public static readonly string VIDEO_PROFIL_RES_HEIGHT = "ResHeigth";
        public static readonly string VIDEO_PROFIL_RES_WIDTH = "ResWidth";
        #endregion
    }
    #endregion
}
