/*
 * Holds the fixed strings the Scallop Imaging adaptor uses to talk to a camera. These are the
 * vendor name and version, RTSP path formats, CGI endpoint paths, setting keys, and XML request
 * templates. The templates leave Action, Authenticate and SettingsList empty; the paths in
 * ScallopImagingXmlParameters name those same elements relative to each template's root. Filling
 * them with the GET/SET/SAVE/RESTART values completes a request.
 */
using System;

namespace Syravex.Vms.CameraAdaptors.ScallopImaging.StreamConsumer
{
    public class ScallopImagingConstants
    {
        /// <summary>
        /// ScallopImagingH264StreamConsumer.AdaptorName returns this value.
        /// </summary>
        public static readonly string MANUFACTURER = "Scallop Imaging";
        public static readonly string VERSION = "1.0";
        public static readonly string ENCODER_ID = "EncoderId";
        public static readonly string MODEL_NAME = "ModelName";
        /// <summary>
        /// Composite format strings whose {0} is replaced by a base path, so "{0}/main" with
        /// "stream" gives "stream/main".
        /// </summary>
        public static readonly string MAIN_RTSP = "{0}/main";
        public static readonly string FULL_RTSP = "{0}/full";

        /// <summary>
        /// Each template is a complete XML document with empty Action, Username, Password and,
        /// except for the overview request, SettingsList elements, which callers fill in before
        /// sending.
        /// </summary>
        public static readonly string NETWORK_REQUEST = @"<?xml version=""1.0""?><NetworkRequest><Action></Action><Authenticate><Username></Username><Password></Password></Authenticate><SettingsList></SettingsList></NetworkRequest>";

        public static readonly string SYSOVERVIEW_REQUEST = @"<?xml version=""1.0""?><SysOverviewRequest><Action></Action><Authenticate><Username></Username><Password></Password></Authenticate></SysOverviewRequest>";

        public static readonly string DEVICECONFIG_REQUEST = @"<?xml version=""1.0""?><DeviceRequest><Action></Action><Authenticate><Username></Username><Password></Password></Authenticate><SettingsList></SettingsList></DeviceRequest>";

        public static readonly string IMAGECONFIG_REQUEST = @"<?xml version=""1.0""?><ImagingRequest><Action></Action><Authenticate><Username></Username><Password></Password></Authenticate><SettingsList></SettingsList></ImagingRequest>";

        /// <summary>
        /// Unlike the static readonly fields, this is a compile-time const, so it can be used in
        /// attributes or switch labels.
        /// </summary>
        public const string SPECIFIC_PROP_MAX_SIMULTANEOUS_CONNECTIONS = "MaxSimultaneousConnections";
    }

    public sealed class ScallopImagingCgiParameters
    {
        /// <summary>
        /// Paths relative to the camera's HTTP root, one CGI endpoint per settings area.
        /// </summary>
        public static readonly string PROTCONFIG_CGI_SETTING = @"/cgi-bin/protconfig.cgi";
        public static readonly string IMAGECONFIG_CGI_SETTING = @"/cgi-bin/imageconfig.cgi";
        public static readonly string DEVCONFIG_CGI_SETTING = @"/cgi-bin/devconfig.cgi";
        public static readonly string NETCONFIG_CGI_SETTING = @"/cgi-bin/netconfig.cgi";
        public static readonly string DATETIME_CGI_SETTING = @"/cgi-bin/datetime.cgi";
        public static readonly string SYSOVERVIEW_CGI_SETTING = @"/cgi-bin/sysoverview.cgi";
        /// <summary>
        /// The {0} placeholder takes the request value placed after "req=" in the query string.
        /// </summary>
        public static readonly string API_PARAM = @"/api/param.cgi?req={0}";

        /// <summary>
        /// Dotted setting key whose {0} selects the H.264 stream entry whose RTSP port is read.
        /// </summary>
        public static readonly string RTSPPORT = @"VideoInput.1.h264.{0}.Rtsp.Port";

        /// <summary>
        /// The NoneXml keys use dotted Section.Index.Name names, unlike the bare element names used
        /// with the XML requests.
        /// </summary>
        public static readonly string NoneXmlModelName = @"General.Brand.ModelName";
        public static readonly string FWVersion = @"FWVersion";

        public class Network
        {
            public static readonly string MACAddress = @"MACAddress";
            public static readonly string SubnetMask = @"SubnetMask";
            public static readonly string IPAddress = @"IPAddress";
            public static readonly string Gateway = @"Gateway";
            public static readonly string DNS1 = @"DNS1";
            public static readonly string DNS2 = @"DNS2";
            public static readonly string ConfigMode = @"ConfigMode";

            public static readonly string NoneXmlDhcp = @"Network.1.Dhcp";
            public static readonly string NoneXmlMACAddress = @"Network.1.MacAddress";
        }

        public class Imaging
        {
            public static readonly string DateTimeOverlay = @"DateTimeOverlay";
            public static readonly string Move = @"Move";
            public static readonly string Brightness = @"Brightness";
            public static readonly string FrameRate = @"FrameRate";
            public static readonly string Quality = @"Quality";
        }
    }

    public sealed class ScallopImagingXmlParameters
    {
        public static readonly string Get = @"GET";
        public static readonly string Set = @"SET";
        public static readonly string Save = @"SAVE";
        public static readonly string Restart = @"RESTART";
        public static readonly string Manual = @"MANUAL";
        public static readonly string Automatic = @"AUTOMATIC";
        public static readonly string Action = @"Action";
        /// <summary>
        /// Slash-separated paths relative to the request root, matching the Authenticate children
        /// in every template above.
        /// </summary>
        public static readonly string Username = @"Authenticate/Username";
        public static readonly string Password = @"Authenticate/Password";
        public static readonly string SettingsList = @"SettingsList";
    }
}
