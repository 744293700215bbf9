/*
 * Holds the fixed strings and numbers the adaptor uses for SSDP discovery, UPnP eventing,
 * device-information keys, configuration keys and transport names. All values are public statics
 * read by other classes. The H.264 stream consumer, for example, reads the device keys, the
 * web-service tags, the keep-alive period and the H.264 multicast transport name from here.
 */
namespace Syravex.Vms.CameraAdaptors.Dranetia.StreamConsumer
{
	public static class DranetiaConstants
	{
		public static readonly string MANUFACTURER_NAME = "Dranetia";
		public static readonly string HTTP_SERVICE_SPECIFIER = "http://";
		public static readonly int HTTP_DEFAULT_PORT = 80;

		/// <summary>
		/// Complete SSDP discovery datagram addressed to the standard multicast group. Each line
		/// ends in CRLF, and a blank line ends the headers. Its ST value equals
		/// DRANETIA_SSDP_RESPONSE_ST_VALUE, so replies carry the same URN. MX: 5 lets devices delay
		/// their replies by up to 5 seconds, the same span as
		/// DRANETIA_SSDP_SOCKET_SELECT_TIMEOUT_MS (5 * 1000 = 5000 ms).
		/// </summary>
		public static readonly string DRANETIA_SSDP_SEARCH_REQUEST =
		"M-SEARCH * HTTP/1.1\r\n" +
		"HOST: 239.255.255.250:1900\r\n" +
		"MAN: \"ssdp:discover\"\r\n" +
		"MX: 5\r\n" +
		"ST: urn:schemas-dranetia-com:device:Dranetia:1\r\n" +
		"\r\n";
		public static readonly string SSDP_SEARCH_MULTICAST_ADDRESS = "239.255.255.250";
		public static readonly int SSDP_SEARCH_MULTICAST_PORT = 1900;
		public static readonly int SSDP_SEARCH_MULTICAST_TTL = 4;
		/// <summary>
		/// Each header prefix keeps its trailing colon and space, so the value of a response line
		/// is the text that follows the prefix; for a LOCATION line, that is the URL.
		/// </summary>
		public static readonly string SSDP_RESPONSE_HEADER_FIELD_LOCATION = "LOCATION: ";
		public static readonly string SSDP_RESPONSE_HEADER_FIELD_SERVER = "SERVER: ";
		public static readonly string SSDP_RESPONSE_HEADER_FIELD_ST = "ST: ";
		public static readonly string SSDP_RESPONSE_HEADER_FIELD_USN = "USN: ";
		public static readonly string DRANETIA_SSDP_RESPONSE_ST_VALUE = "urn:schemas-dranetia-com:device:Dranetia:1";

		public static readonly string UPNP_METHOD_MSEARCH = "M-SEARCH";
		public static readonly string UPNP_METHOD_SUBSCRIBE = "SUBSCRIBE";
		/// <summary>
		/// A renewal uses the same SUBSCRIBE method as a first subscription.
		/// </summary>
		public static readonly string UPNP_METHOD_RENEW = "SUBSCRIBE";
		public static readonly string UPNP_METHOD_UNSUBSCRIBE = "UNSUBSCRIBE";
		public static readonly string UPNP_METHOD_NOTIFY = "NOTIFY";

		public static readonly string UPNP_HEADER_HOST = "HOST";
		public static readonly string UPNP_HEADER_CALLBACK = "CALLBACK";
		public static readonly string UPNP_HEADER_NT = "NT";
		public static readonly string UPNP_HEADER_NTS = "NTS";
		public static readonly string UPNP_HEADER_SEQUENCE = "SEQ";
		public static readonly string UPNP_HEADER_SID = "SID";
		public static readonly string UPNP_HEADER_TIMEOUT = "TIMEOUT";

		public static readonly string UPNP_NT_EVENT = "upnp:event";
		public static readonly string UPNP_NT_ROOTDEV = "upnp:rootdevice";
		public static readonly string UPNP_NTS_PROPCHANGE = "upnp:propchange";
		public static readonly int DRANETIA_SSDP_SOCKET_SELECT_TIMEOUT_MS = 5 * 1000;

		/// <summary>
		/// Key names used to look up device details in a key-value store. The stream consumer reads
		/// DEVICE_SERVER_KEY, MAC_ADDRESS_KEY, SERIAL_NUMBER_KEY and WEB_SERVICE_PORT_KEY from its
		/// StreamConsumerInfo, and it parses the last of these as an integer.
		/// </summary>
		public static readonly string UPNP_DEVICE_INFORMATION_KEY = "UPnPDeviceInfo";
		public static readonly string UPNP_DEVICES_INFO_CACHE_STATE_KEY = "UPnPDevicesInfoCache";
		public static readonly string VERSION_KEY = "GeneratorVersion";
		public static readonly string DEVICE_UUID = "DeviceUUID";
		public static readonly string UPNP_DESCRIPTION_URL_KEY = "UPnPUrl";
		public static readonly string DEVICE_SERVER_KEY = "Server";
		public static readonly string MAC_ADDRESS_KEY = "MAC";
		public static readonly string MODEL_KEY = "Model";
		public static readonly string SERIAL_NUMBER_KEY = "SerialNumber";
		public static readonly string WEB_SERVICE_PORT_KEY = "WSPort";

		/// <summary>
		/// A StreamConsumerInfo key counts as a web-service entry when splitting it on these tags
		/// gives more than one part, that is, when it contains either tag. For example, a key
		/// starting with urn:schemas-dranetia-com:service splits into an empty string and the
		/// remainder, which is two parts.
		/// </summary>
		public static readonly string[] DRANETIA_WEBSERVICE_TYPE_TAGS = { "urn:schemas-dranetia-com:service", "http://www.dranetia.com/api/" };


		/// <summary>
		/// Captures the method, a UUID in 8-4-4-4-12 form with uppercase hex digits, and the rest
		/// of the path from an HTTP/1.0 or HTTP/1.1 request line.
		/// </summary>
		public static readonly string HTTP_REQUEST_LINE_NOTIFY_REGEX = @"^(\w+) /([\dA-F]{8}-[\dA-F]{4}-[\dA-F]{4}-[\dA-F]{4}-[\dA-F]{12})/(.*) HTTP/1\.[0-1]";
		public static readonly string UPNP_HEADER_NT_REGEX = @"^NT: (upnp:\w+)";
		public static readonly string UPNP_HEADER_NTS_REGEX = @"^NTS: (upnp:\w+)";
		public static readonly string UPNP_HEADER_SID_REGEX = @"^SID: uuid:([\dA-F]{8}-[\dA-F]{4}-[\dA-F]{4}-[\dA-F]{4}-[\dA-F]{12})";
		public static readonly string HTTP_HEADER_CONTENTLENGTH_REGEX = @"^CONTENT-LENGTH: (\d+)";
		/// <summary>
		/// Captures the text after the blank line that ends the headers. Without
		/// RegexOptions.Singleline, the dot stops at the first line break in the body.
		/// </summary>
		public static readonly string HTTP_MESSAGEBODY_REGEX = @"\r\n\r\n(.*)";

		/// <summary>
		/// Configuration key names. RTSP_STREAMING_CONTROL_CONFIG_KEY is read from
		/// StreamConsumerInfo as a nullable boolean; when it is true and the transport is unicast,
		/// the consumer streams over RTSP.
		/// </summary>
		public static string MAX_CONNECTIONS_CONFIG_KEY = "MaxSimultaneousConnections";	
		public static string RTSP_STREAMING_CONTROL_CONFIG_KEY = "RtspControlledMediaStreams";
		public static string STALLED_CAMERA_REBOOT_DELAY_MINUTES = "StalledCameraRebootDelay";

		public static readonly string SARIX_MIN_FIRMWARE_VERSION = "1.8.2";

		public static readonly string CAPTURE_MODE_LITTERAL_FULLSCREEN = "4:3";
		public static readonly string CAPTURE_MODE_LITTERAL_WIDESCREEN = "16:9";

		/// <summary>
		/// Inclusive bounds for video property values, from 0 to 100.
		/// </summary>
		public static readonly int DRANETIA_VIDEO_PROPERTY_MIN_VALUE = 0;
		public static readonly int DRANETIA_VIDEO_PROPERTY_MAX_VALUE = 100;

		// In seconds...
		public static readonly int KEEPALIVE_TIMEOUT = 30;

		/// <summary>
		/// Transport names that are compared by exact string equality with the configured
		/// transport. Only a match on DranetiaH264MulticastProtocol makes the H.264 consumer treat
		/// its stream as multicast.
		/// </summary>
		public static readonly string DranetiaMpeg4UnicastProtocol = "PELCOMPEG4\\rtp\\udp\\unicast";
		public static readonly string DranetiaMpeg4MulticastProtocol = "PELCOMPEG4\\rtp\\udp\\multicast";
		public static readonly string DranetiaH264UnicastProtocol = "PELCOH264\\rtp\\udp\\unicast";
		public static readonly string DranetiaH264MulticastProtocol = "PELCOH264\\rtp\\udp\\multicast";
	}
}
