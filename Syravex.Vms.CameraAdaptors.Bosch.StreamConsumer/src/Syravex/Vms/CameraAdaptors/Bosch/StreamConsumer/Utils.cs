/*
 * Holds camera request strings, model-identification tables and static helpers that query and
 * configure a camera over HTTP through HttpCommunicationHelper and RcpHttpWrapper. Identification
 * runs from GetHardwareVersion through GetModelId, which takes two characters of the version
 * string. Checks such as HasHDStream, IsPictureSettingsSupported and GetModel then use that ID to
 * choose per-model behaviour. ChangeCameraProperties first calls SetDefaultStreams, which reads
 * the encoder operation-mode pair, adjusts it for model and width through CombineBaseOperationMode
 * and the SetOperationModeOn helpers, and then writes a sequence of profile settings. The only
 * shared state is a static Random and the session number drawn from it once.
 */
using System;
using System.Linq;
using System.Text;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using System.Xml.Serialization;


namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer
{
    /// <summary>
    /// Exposes only constants and static members; nothing here depends on an instance.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Passed to ChangeCameraProperties, which only writes it into the log; the resolution
        /// choice there depends on width and height alone.
        /// </summary>
        public enum VIDEO_TYPE
        {
            PAL,
            NTSC
        };

        // --- Basic get/set requests for RCP commands ---
        public const string MAC_ADDRESS_REQUEST = @"rcp.xml?command=0x00BC&type=P_OCTET&direction=READ&num=1";
        public const string SUBNET_MASK_REQUEST = @"rcp.xml?command=0x007d&type=P_STRING&direction=READ&num=1";
        public const string NETWORK_GATEWAY_REQUEST = @"rcp.xml?command=0x007f&type=P_STRING&direction=READ&num=1";
        /// <summary>
        /// GetSoftwareVersion and GetHardwareVersion send these two reads and take the value from
        /// between the &lt;str&gt; tags of the reply.
        /// </summary>
        public const string HARDWARE_VERSION_REQUEST = @"rcp.xml?command=0x002e&type=P_STRING&direction=READ&num=1";
        public const string SOFTWARE_VERSION_REQUEST = @"rcp.xml?command=0x002f&type=P_STRING&direction=READ&num=1";
        /// <summary>
        /// {0} is a string.Format slot for the hex payload digits; the literal 0x before it means
        /// callers supply the digits only.
        /// </summary>
        public const string UNITID_WRITE = @"rcp.xml?command=0x0025&type=P_UNICODE&num=0&direction=WRITE&payload=0x{0}";
        public const string UNITID_READ = @"rcp.xml?command=0x0025&type=P_UNICODE&num=0&direction=READ";
        public const string DHCP_GET_REQUEST = @"rcp.xml?command=0x00af&type=T_OCTET&direction=READ&num=1";
        /// <summary>
        /// These three end with payload=, so the caller appends the value text directly to the
        /// request.
        /// </summary>
        public const string IPADDRESS_SET_REQUEST = @"rcp.xml?command=0x007c&type=P_STRING&direction=WRITE&num=1&payload=";
        public const string SUBNET_MASK_SET_REQUEST = @"rcp.xml?command=0x007d&type=P_STRING&direction=WRITE&num=1&payload=";
        public const string GATEWAY_SET_REQUEST = @"rcp.xml?command=0x007f&type=P_STRING&direction=WRITE&num=1&payload=";
        /// <summary>
        /// {0} is a string.Format slot for the num field, unlike the $ placeholders further down
        /// that ReplaceTargetCharByEncoderID fills.
        /// </summary>
        public const string IFRAME_QUANT_REQUEST = @"rcp.xml?command=0x060a&type=T_DWORD&direction=READ&num={0}";

        // --- PTZ commands ---
        public const string PTZ_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006011085000000";  // Start patrol - tour A
        /// <summary>
        /// The PTZ constants all write fixed payloads to the same command and differ only in the
        /// payload bytes, which are sent exactly as written.
        /// </summary>
        public const string PTZ_TOURA_RECORD_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006016080";
        public const string PTZ_TOURA_PLAYBACK_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006016081";
        public const string PTZ_TOURA_STOP_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006016083";
        public const string PTZ_TOURB_RECORD_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006017080";
        public const string PTZ_TOURB_PLAYBACK_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006017081";
        public const string PTZ_TOURB_STOP_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006017083";
        public const string PTZ_HOME_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x800006015080";   // Stop recording ; Stop playback ; Goto Home (always)
        public const string FOCUS_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x80000401F0820000";  // focus values: 0 to 4000
        public const string IRIS_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x80000401B0820000";   // iris values: 0 to 4000
        public const string GETPRESET_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x80000201B080070501";
        public const string SETPRESET_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x80000201B080070401";
        public const string AUXON_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x80000201B080070101";
        public const string AUXOFF_REQUEST = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=1&payload=0x80000201B080070201";

        // Set encoder1 and encoder2 to use h.264
        public const string SWITCH_H263_REQUEST = @"rcp.xml?command=0x0A9C&type=T_DWORD&direction=WRITE&num=$&idstring=videotype_l1_s$&payload=1";
        /// <summary>
        /// Each $ stands for the encoder number and is replaced in both the num field and the
        /// idstring by ReplaceTargetCharByEncoderID; for encoder 2 the request reads
        /// num=2&amp;idstring=videotype_l1_s2.
        /// </summary>
        public const string SWITCH_H264_REQUEST = @"rcp.xml?command=0x0A9C&type=T_DWORD&direction=WRITE&num=$&idstring=videotype_l1_s$&payload=2";

        // Multicast
        public const string SET_MULTICAST_ADDRESS_REQUEST = @"rcp.xml?command=0x01b4&type=P_STRING&direction=WRITE&num=$&payload=";
        /// <summary>
        /// SetMulticast appends the port as decimal text after payload=, so 5000 gives
        /// payload=5000.
        /// </summary>
        public const string SET_MULTICAST_PORT_REQUEST = @"rcp.xml?command=0x0286&type=T_WORD&direction=WRITE&num=$&payload=";
        /// <summary>
        /// SetMulticast sends this for the chosen encoder on every call, before any new address, so
        /// a disabled encoder is always the starting point.
        /// </summary>
        public const string DISABLE_MULTICAST_REQUEST = @"rcp.xml?command=0x01b4&type=P_STRING&direction=WRITE&num=$&payload=0.0.0.0";
        public const string GET_BASE_OPERATION = @"rcp.xml?command=0x0ad3&type=P_OCTET&direction=READ&num=1";

        /// <summary>
        /// Unlike the other requests, this is a bare path with no rcp.xml query.
        /// </summary>
        public const string REBOOT_REQUEST = @"reset";

        // Motion Detection
        public const string MOTIONDETECTION_ENABLE = @"rcp.xml?command=0x0A65&type=T_OCTET&direction=WRITE&num=1&payload=0x01";
        public const string MOTIONDETECTION_DISABLE = @"rcp.xml?command=0x0A65&type=T_OCTET&direction=WRITE&num=1&payload=0xFD";
        
	    public const string MOTIONDETECTION_MDPRESET_SET_REQUEST = @"rcp.xml?command=0x0A3B&type=T_DWORD&direction=WRITE&num=1&payload=0x00000040";
        /// <summary>
        /// The set request above carries 0x00000040 as fixed text, so changing this constant does
        /// not change what that request writes.
        /// </summary>
        public const int MOTIONDETECTION_MDPRESET = 0x40;  // 8x8
    
        ///
        /// Camera hware versions 
        ///
        public const string HWVER_DINION_HD1080P = @"F0004741";
        public const string HWVER_DINION_NBN498P = @"F0002C41";
        public const string HWVER_DINION_IP = @"F0000D40";
        public const string HWVER_DINION_HD720P = @"F0003941";
        public const string HWVER_AUTODOME_VG4100SERIESCOLOR = @"F0000E40";
        public const string HWVER_AUTODOME_VG4IVA100SERIESDN = @"F0002E40";
        public const string HWVER_AUTODOME_VG4IVA300SERIESDN = @"F0002E41";
        public const string HWVER_AUTODOME_VG5IVA700SERIESIP = @"F0002941";
        public const string HWVER_AUTODOME_VG5IVA800SERIESHD = @"F0004541";
        public const string HWVER_AUTODOME_EASYIIIP = @"F0002440";
        public const string HWVER_AUTODOME_JR800SERIESHD = @"F0004141";
        public const string HWVER_FLEXIDOME_NDN498P = @"F0002A41";
        public const string HWVER_FLEXIDOME = @"F0001140";
        public const string HWVER_B2000P_EX36IP = @"F0001940";

        /// <summary>
        /// Its characters at index 4 and 5 give MODELID_SIMULATOR, the same split GetModelId
        /// applies to every hardware version.
        /// </summary>
        public const string HWVER_SIMULATOR = @"F000FF40";

        /// 
        /// Bosch model ID codes
        /// 
        public const string MODELID_VG4_AUTODOME_IVA = @"2E";
        public const string MODELID_VG4_AUTODOME = @"0E";
        public const string MODELID_VG5_AUTODOME_IVA = @"29";
        public const string MODELID_VG5_AUTODOME_HD = @"45";
        public const string MODELID_AUTODOME_EASY_II_IP = @"24";
        public const string MODELID_AUTODOME_JR_HD = @"41";
        public const string MODELID_FLEXIDOME = @"11";
        public const string MODELID_FLEXIDOME_DAYNIGHT = @"2A";
        public const string MODELID_DINION = @"0D";
        public const string MODELID_DINION_720P = @"39";
        public const string MODELID_DINION_DAYNIGHT = @"2C";
        public const string MODELID_DINION_NBN_1080P = @"47";
        public const string MODELID_FLEXIDOME_NIN_1080P = @"58";
        public const string MODELID_DINION_932_1080P = @"4F";
        public const string MODELID_FLEXIDOME_NDN_1080P = @"48";
        public const string MODELID_B2000P_EX36IP = @"19";
        public const string MODELID_SIMULATOR = @"FF";

        /// <summary>
        /// Family names, distinct from the MODELNAME_ strings that GetModel returns.
        /// </summary>
        public const string MODEL_AUTODOME = @"AutoDome";
        public const string MODEL_FLEXIDOME = @"FlexiDome";
        public const string MODEL_DINION = @"Dinion";
        public const string MODEL_SIMULATOR = @"Simulator";

        /// <summary>
        /// GetModel returns one of these as legacyModelName; several are reachable both by exact
        /// hardware version and by the fallback on model ID.
        /// </summary>
        public const string MODELNAME_AUTODOME_VG4100SERIESCOLOR = @"AutoDome VG4 100 Series Color";
        public const string MODELNAME_AUTODOME_VG4IVA100SERIESDN = @"AutoDome VG4 IVA 100 Series Day/Night";
        public const string MODELNAME_AUTODOME_VG4IVA300SERIESDN = @"AutoDome VG4 IVA 300 Series Day/Night";
        public const string MODELNAME_AUTODOME_VG5IVA700SERIESIP = @"AutoDome VG5 IVA 700 Series IP";
        public const string MODELNAME_AUTODOME_VG5IVA800SERIESHD = @"AutoDome VG5 IVA 800 Series HD";
        public const string MODELNAME_AUTODOME_EASYIIIP = @"AutoDome Easy II IP";
        public const string MODELNAME_AUTODOME_JR800SERIESHD = @"AutoDome Jr 800 Series HD";
        public const string MODELNAME_FLEXIDOME = @"FlexiDome";
        public const string MODELNAME_FLEXIDOME_DAYNIGHT = @"FlexiDome Day/Night";
        public const string MODELNAME_DINION_IP = @"Dinion IP";
        public const string MODELNAME_DINION_HD720P = @"Dinion HD 720p";
        public const string MODELNAME_DINION_DAYNIGHT = @"Dinion Day/Night";
        public const string MODELNAME_DINION_NBN_HD1080P = @"Dinion HD 1080p";
        public const string MODELNAME_FLEXIDOME_NIN_1080P = @"FlexiDome VR HD 1080p";
        public const string MODELNAME_DINION_932_1080P = @"Dinion HDR HD 1080p";
        public const string MODELNAME_FLEXIDOME_NDN_1080P = @"FlexiDome HD 1080p";
        public const string MODELNAME_EX36IP = @"EX36-IP";
        public const string MODELNAME_SIMULATOR = @"Simulator";

        // 
        // Bicom operations
        // 
        public static readonly string http_bicom_setRequest = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=0&payload=0x890000163CF6C7";
        /// <summary>
        /// Ends at 0x, so a caller must append the hex payload digits.
        /// </summary>
        public static readonly string http_bicom_getRequest = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=0&payload=0x";
        /// <summary>
        /// Sent by SetParamByHTTPBicomCommand before its single retry when the first reply contains
        /// &lt;err&gt;.
        /// </summary>
        public static readonly string http_bicom_getPassword = @"rcp.xml?command=0x09A5&type=P_OCTET&direction=WRITE&num=0&payload=0x0002016001";
        public static readonly string http_bicom_NightMode = @"00040140";
        public static readonly string http_bicom_Synchronization = @"000401A0";

        // h.264 encoder mode
        const int ENCODER_OPMODE_COPY_OTHER_STREAM = 0;
        /// <summary>
        /// Codes placed in the two unsigned slots of the operation-mode payload by
        /// CombineBaseOperationMode and the SetOperationModeOn helpers; the first slot is read at
        /// offset 0, the second at offset 4.
        /// </summary>
        const int ENCODER_OPMODE_H264_MP_SD = 3;
        const int ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS = 4;
        const int ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS = 6;
        const int ENCODER_OPMODE_H264_MP_FIXED_720P_10FPS = 7;
        const int ENCODER_OPMODE_H264_MP_FIXED_1080P_5FPS = 9;

        // Pattern and presets hard-limits
        public const int PATTERN_MAX_NB = 2;
        public const int PRESETS_MAX_NB = 64;

        /// <summary>
        /// One shared generator; static field initializers run in textual order, so it exists
        /// before UNIQUE_SESSION_NUMBER is computed from it.
        /// </summary>
        private static readonly Random s_random = new Random();
        /// <summary>
        /// Drawn once per process when the type initializes; Next(0x10000) yields 0 through 65535,
        /// which fits in 16 bits. The field is public and not readonly, so any code can overwrite
        /// it.
        /// </summary>
        public static int UNIQUE_SESSION_NUMBER = s_random.Next(0x10000);

        /// <summary>
        /// True only for MODELID_VG5_AUTODOME_IVA; any other ID, including null, gives false.
        /// </summary>
        public static bool Is60FpsCam(string modelId)
        {
            return modelId == MODELID_VG5_AUTODOME_IVA;
        }

        /// <summary>
        /// Asks the camera whether a PTZ controller is available and answers true only when the
        /// flag reads as 1. A null helper, an offline camera and an error reply all end in false.
        /// Exceptions are caught and logged as warnings when a logger exists, so callers never see
        /// one.
        /// </summary>
        public static bool IsPtzCam(HttpCommunicationHelper helper)
        {
            var result = false;
            try
            {
                // Thrown inside the try, so the catch below takes it; there the null check skips
                // logging and false is returned.
                if (null == helper) { throw new ArgumentNullException("helper"); }
                var rcphttp = new RcpHttpWrapper(helper);
                RcpResponse response;
                rcphttp.SendRequest(new RcpRequest(RcpOpCodes.PTZControllerAvailable, RcpDirection.READ, RcpType.F_FLAG), out response);

                // A missing response is turned into an exception so that the shared catch handles
                // it; its message is what reaches the warning log.
                if(response == null)
                {
                    helper.Logger.LogInfo(helper.AdaptorName, () => { return string.Format("[{0}] Failed to get PTZ info. response is null", helper.Host); });
                    throw new InvalidOperationException("Camera is offline. Can't get PTZ information.");
                }

                if (response.isError())
                {
                    if (null != helper.Logger)
                    {
                        helper.Logger.LogWarning(helper.AdaptorName, () => { return string.Format("[{0}] Failed to get PTZ info. response.Error= {1}", helper.Host, response.Error); });
                    }
                    return result;
                }
                // Any value other than 1, including 0, counts as no PTZ support.
                if ((uint)1 != response.Output.ReadUInt())
                {
                    if (null != helper.Logger)
                    {
                        helper.Logger.LogInfo(helper.AdaptorName, () => { return string.Format("[{0}] Camera doesn't support PTZ. response.Output.ReadUInt= {1}", helper.Host, response.Output.ReadUInt()); });
                    }
                    return result;
                }
                result = true;
            }
            catch(Exception ex)
            {
                if (null != helper && null != helper.Logger)
                {
                    helper.Logger.LogWarning(helper.AdaptorName, () => { return string.Format("[{0}] Failed to get PTZ info. Ex: {1}\r\n{2}", helper.Host, ex.Message, ex.StackTrace); });
                }
            }
            return result;
        }

        // Helper methods
        public static bool SetParamByHTTPBicomCommand(IAdaptorLogger logger, string adaptorName, 
            string ipAddress, string username, string password, int port, string command, int value)
        {
            // Builds the payload as command, then type code 03, then the value as two hex bytes,
            // and sends it on a new HttpCommunicationHelper. If the reply contains <err>, it sends
            // http_bicom_getPassword and retries once. It returns false when the final reply still
            // contains <err> or when any exception is thrown, which is logged at debug level;
            // otherwise it returns true.
            try
            {
                if (value < 0) //2-comp
                    value += 0x00010000;

                command += @"03"; //data type for following float

                string valHex;
                // value >> 8 gives the high byte and value % 256 the low byte, each written as
                // lowercase hex padded to two digits. Example: 300 = 0x012C gives 01 then 2c; -2
                // becomes 65534 = 0xFFFE above and gives ff then fe.
                valHex = string.Format("{0:x}", value >> 8);
                if (valHex.Length < 2)
                    valHex = '0' + valHex;
                command += valHex;

                valHex = string.Format("{0:x}", (value % 256));
                if (valHex.Length < 2)
                    valHex = '0' + valHex;
                command += valHex;

                string response;
                // The full request is the fixed set prefix followed by command, 03 and four value
                // digits, for example prefix + command + 03012c for 300.
                string request = http_bicom_setRequest + command;
                var helper = new HttpCommunicationHelper(logger, adaptorName, ipAddress, port, username, password);
                helper.SendRequest(request, out response);
                if (response.Contains("<err>"))
                {
                    //probably the camera was rebooted and password was lost - rerun authentication
                    helper.SendRequest(http_bicom_getPassword);
                    //resend
                    helper.SendRequest(request, out response);
                }
                // Checked again after the possible retry, so only an error in the final reply
                // produces false.
                if (response.Contains("<err>"))
                    return false;
            }
            catch (Exception e)
            {
                // Covers failures in creating the helper or in sending; the caller sees only
                // false.
                logger.LogDebug(adaptorName, () => { return "Utils.SetParamByHTTPBicomCommand: SendHTTPBicomCommand Exception " 
                    + e.Message + " w/ " + e.StackTrace; });  
                return false;
            }
            return true;
        }

        //
        // Assumption: always starts with the string <str> and ends with </str>.
        //
        public static string ExtractStringFromRcpResponse(string response)
        {
            // Uses the first <str> and the first </str> in the response; if either is missing, an
            // empty string comes back.
            int start = response.IndexOf("<str>");
            int end = response.IndexOf("</str>");
            if ((start > 0) && (end > 0))
            {
                start += 5;  //skip the initial <str>
                // Example: for <rcp><str>1.2</str>, <str> starts at 5, the content at 10 and
                // </str> at 13, giving Substring(10, 3) = 1.2.
                return response.Substring(start, end - start);
            }
            return "";
        }

        /// <summary>
        /// Copies at most 17 characters after the first &lt;str&gt;, which is enough for six
        /// two-digit groups and five separators, and turns each space into a colon. Copying stops
        /// early at CR, LF or '&lt;'. An empty response, a missing &lt;str&gt; or fewer than 17
        /// characters after the tag gives an empty string. Example: &lt;str&gt;00 1a 2b 3c 4d
        /// 5e&lt;/str&gt; yields 00:1a:2b:3c:4d:5e.
        /// </summary>
        public static string ExtractMacAddressFromXML(string response)
        {
            string value = "";
            if (response.Length > 0)
            {
                int str_start = response.IndexOf(@"<str>");
                if ((str_start != -1) && (response.Length >= (str_start + @"<str>".Length + 17)))
                {
                    int str_start_mac = str_start + @"<str>".Length;
                    for (int i = str_start_mac; i < str_start_mac + 17; i++)
                    {
                        if ((response[i] == '\r') || (response[i] == '\n') || (response[i] == '<'))
                        {
                            break;
                        }
                        else if (response[i] != ' ')    // remove spaces and replace with ':'
                        {
                            value += response[i];
                        }
                        else if (response[i] == ' ')
                        {
                            value += ":";
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Maps a value from one range onto another
        /// </summary>
        /// <param name="inValue"></param>
        /// <param name="oldMinValue"></param>
        /// <param name="oldMaxValue"></param>
        /// <param name="newMinValue"></param>
        /// <param name="newMaxValue"></param>
        static public int MapValue(int inValue, int oldMinValue, int oldMaxValue, int newMinValue, int newMaxValue)
        {
            // When either range is empty or reversed, inValue is returned untouched. Otherwise
            // both lengths count their endpoints, and the offset from oldMinValue is scaled and
            // then truncated toward zero.
            int result = inValue;
            if ((oldMinValue < oldMaxValue) &&
                (newMinValue < newMaxValue))
            {
                if ((inValue >= oldMinValue) || (inValue <= oldMaxValue))
                {
                    int oldLength = oldMaxValue - oldMinValue + 1;
                    int newLength = newMaxValue - newMinValue + 1;
                    // Example: mapping 0..4000 onto 0..100 gives lengths 4001 and 101 and a scale
                    // of about 0.02524; inValue 2000 scales to 50.49, which truncates to 50.
                    float scaledValue = (float)newLength / (float)oldLength;
                    int delta = inValue - oldMinValue;
                    result = (int)((float)delta * scaledValue);
                    result = result + newMinValue;


                    // validate
                    if (result < newMinValue)
                    {
                        // Clamping keeps out-of-range inputs inside the new range; on the same
                        // map, 5000 scales to 126 and is cut to 100.
                        result = newMinValue;
                    }
                    else if (result > newMaxValue)
                    {
                        result = newMaxValue;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Turns encoderId into one character by adding 48 to its low byte, which gives the ASCII
        /// digit only for 0 through 9 (10 gives ':'), and replaces every replaceChar with it. An
        /// empty string is returned as is. Example: encoderId 1 on DISABLE_MULTICAST_REQUEST gives
        /// num=1.
        /// </summary>
        public static string ReplaceTargetCharByEncoderID(string requestString, char replaceChar, int encoderId)
        {
            string result = requestString;
            if (requestString.Length > 0)
            {
                char encoderName = (char)((byte)(encoderId & 0xff) + 48);
                result = requestString.Replace(replaceChar, encoderName);
            }
            return result;
        }


        /// <summary>
        /// Configuration Control Codes:
        ///
        /// 0x090b - negotiation    - encoder, type = T_DWORD
        /// decoder, type = T_DWORD
        /// left intercept, type = T_DWORD??
        /// 
        /// 0x0910 - profile settings - profile name, type = P_STRING
        /// width, type = DWORD
        /// height, type = DWORD
        /// Aspect ratio, type = DWORD
        /// 
        /// 0x0a22 - multi image generation - image aspect ratio = T_DWORD
        /// encoder quad image configuration = F_64
        /// 
        /// 0x0a3a - h.264 encoder - encoder = T_DWORD
        /// encoder mode = T_DWORD
        /// ee entropy encoding ?? T_OCTET 
        /// 
        /// 0x0A3B - MCC8X8 settings - encoder = T_DWORD
        /// Current MCC8X8 settings T_DWORD
        /// 0x0a3c - avc encoder configuration
        /// 
        /// see RCPHelpFile
        /// </summary>
        /// <param name="client"></param>
        /// <param name="videoType"></param>
        public static void ChangeCameraProperties(RcpHttpWrapper client, int boshCoder, int profile,
            VIDEO_TYPE videoType, int setWidth, int setHeight, double maxFrameRatePerHardwareVersion,
            double frameRate, uint minQuality, uint maxQuality, uint setKeyFrameInterval,
            uint setMaxDataRate, uint setTargetDataRate, string modelId)
        {
            // Writes one profile's name, resolution, quality, frame rate, key-frame distance and
            // bandwidth, then selects that profile for boshCoder. Each write into the payload
            // comes just before the request that sends it. The results of the sends are not
            // checked, so a rejected setting does not stop the later ones.
            client.ComHelper.Logger.LogInfo(client.ComHelper.AdaptorName, () => { return "Utils:ChangeCameraProperties: Begin."; });

            client.ComHelper.Logger.LogInfo(client.ComHelper.AdaptorName, () =>
            {
                return string.Format("[{10}] {0}: videoType={1} setWidth={2}, setHeight={3}, frameRate={4}, minQuality={5}, maxQuality={6}, setKeyFrameInterval={7}, setMaxDataRate={8}, setTargetDataRate={9}.",
                "Utils:ChangeCameraProperties", videoType, setWidth, setHeight, frameRate, minQuality, maxQuality, setKeyFrameInterval, setMaxDataRate, setTargetDataRate, client.IpAddress); });

            RcpPayload payload = new RcpPayload();

            //First set the default streams profile
            if (modelId != Utils.MODELID_B2000P_EX36IP)
            {
                // SetDefaultStreams can return early without writing anything; the profile writes
                // below go ahead regardless.
                SetDefaultStreams(client, boshCoder, setWidth, modelId);
            }
            
            //Set the profile name
            payload.WriteString(string.Format("Nextiva Profile {0}", profile));
            // The profile argument is the request number here and in every following write except
            // the last, so each setting lands in that profile.
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4ProfileName, RcpDirection.WRITE, RcpType.P_STRING, profile, payload));

            //Set the resolution
            uint resolutionOption = 1;
            // Most widths accept either of two heights, for example 704 with 576 or 480 gives 3,
            // while 1280x720 gives 12. Any other pair, such as 800x600, keeps the starting value
            // 1, the same as 352x288.
            if (((setWidth == 176) && ((setHeight == 144) || (setHeight == 120)))) //176*144
            {
                resolutionOption = 0;
            }
            else if (((setWidth == 352) && ((setHeight == 288) || (setHeight == 240)))) //352*288
            {
                resolutionOption = 1;
            }
            else if (((setWidth == 704) && ((setHeight == 288) || (setHeight == 240)))) //704*288
            {
                resolutionOption = 2;
            }
            else if (((setWidth == 704) && ((setHeight == 576) || (setHeight == 480)))) //704*576
            {
                resolutionOption = 3;
            }
            else if (((setWidth == 352) && ((setHeight == 576) || (setHeight == 480)))) //352*576
            {
                resolutionOption = 4;
            }
            else if (((setWidth == 464) && ((setHeight == 576) || (setHeight == 480)))) //464*576
            {
                resolutionOption = 5;
            }
            else if ((setWidth == 320) && (setHeight == 240)) //320*240
            {
                resolutionOption = 6;
            }
            else if ((setWidth == 640) && (setHeight == 480)) //640*480
            {
                resolutionOption = 7;
            }
            else if ((setWidth == 1280) && (setHeight == 720)) //1280*720
            {
                resolutionOption = 12;
            }
            else if ((setWidth == 1920) && (setHeight == 1080)) //1920*1080
            {
                resolutionOption = 14;
            }
            
            payload.WriteUInt(resolutionOption);
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4Resolution, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            // get out of auto qp mode
            payload.WriteUInt(0);
            client.SendRequest(new RcpRequest(RcpOpCodes.AutoVideoQualityMode, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            //Set the frame quant we want
            payload.WriteUInt(minQuality);
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4AVCIFrameQuant, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));
            // The same minQuality value is sent for both the I-frame and the P-frame quantiser.
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4AVCPFrameQuant, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            //Set the frame rate
            uint currFrameSkipRatio = (uint)Math.Ceiling(maxFrameRatePerHardwareVersion / frameRate);
            // The ratio is the hardware maximum divided by the wanted rate, rounded up so that the
            // maximum divided by the ratio does not exceed the wanted rate. Example: maximum 30
            // with 12 wanted gives 2.5, sent as 3, which is 10 fps.
            payload.WriteUInt(currFrameSkipRatio);
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4FrameSkipRatio, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            //Set the intra frame distancee (key Frame Distance is in milliseconds)
            payload.WriteUInt(setKeyFrameInterval);
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4IntraFrameDistance, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            //Set the bandwidth control
            payload.WriteUInt(setTargetDataRate);
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4BandwidthKbps, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            //Set the encoder max data rate
            payload.WriteUInt(setMaxDataRate);
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4BandwidthKbpsSoftLimit, RcpDirection.WRITE, RcpType.T_DWORD, profile, payload));

            //Set the AVC GOP structure
            payload.WriteByte(0x00);
            // A single zero byte is written as the GOP structure, typed T_OCTET unlike the DWORD
            // writes around it.
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4AVCGopStructure, RcpDirection.WRITE, RcpType.T_OCTET, profile, payload));

            payload.WriteUInt((uint)profile);
            // Sent last and the only request here numbered by encoder rather than profile; its
            // payload is the profile number, which ties boshCoder to the settings just written.
            client.SendRequest(new RcpRequest(RcpOpCodes.Mpeg4CurrentParams, RcpDirection.WRITE, RcpType.T_DWORD, boshCoder, payload));
        
            //Update the parameters so we won't have to reopen the stream
            client.ComHelper.Logger.LogInfo(client.ComHelper.AdaptorName, () =>
            {
                    return String.Format(@"[{6}]{0}: Encoder {1}, resolutionOption={2}, frameSkipRatio={3}, minQuality={4}, ProfileNumber={5}.",
                    "Utils:ChangeCameraProperties", boshCoder, resolutionOption, currFrameSkipRatio, minQuality, profile, client.IpAddress);
            });
            client.ComHelper.Logger.LogInfo(client.ComHelper.AdaptorName, () => { return "Utils:ChangeCameraProperties: End."; });
        }

        /// <summary>
        /// Returns false for null, for empty and for the ten listed IDs. It returns true for
        /// anything else, including IDs this class does not define.
        /// </summary>
        public static bool IsPictureSettingsSupported(string modelId)
        {
            if (string.IsNullOrEmpty(modelId))
                return false;
            if (modelId.Equals(Utils.MODELID_DINION_DAYNIGHT) || modelId.Equals(Utils.MODELID_DINION_720P)
                || modelId.Equals(Utils.MODELID_DINION_NBN_1080P) || modelId.Equals(Utils.MODELID_FLEXIDOME_NIN_1080P)
                || modelId.Equals(Utils.MODELID_DINION_932_1080P) || modelId.Equals(Utils.MODELID_FLEXIDOME_NDN_1080P)
                || modelId.Equals(Utils.MODELID_FLEXIDOME_DAYNIGHT) || modelId.Equals(Utils.MODELID_VG5_AUTODOME_HD)
                || modelId.Equals(Utils.MODELID_VG5_AUTODOME_IVA) || modelId.Equals(Utils.MODELID_AUTODOME_JR_HD))
                return false;
            return true;
        }
        
        /// <summary>
        /// True only for the seven listed IDs; null, empty and unknown IDs give false.
        /// </summary>
        public static bool HasHDStream(string modelId)
        {
            if (string.IsNullOrEmpty(modelId))
                return false;
            if (modelId.Equals(Utils.MODELID_VG5_AUTODOME_HD) || modelId.Equals(Utils.MODELID_DINION_720P)
                || modelId.Equals(Utils.MODELID_DINION_NBN_1080P) || modelId.Equals(Utils.MODELID_FLEXIDOME_NIN_1080P)
                || modelId.Equals(Utils.MODELID_DINION_932_1080P) || modelId.Equals(Utils.MODELID_FLEXIDOME_NDN_1080P)
                || modelId.Equals(Utils.MODELID_AUTODOME_JR_HD))
                return true;
            return false;
        }

        /// <summary>
        /// Returns 150 for every model; modelId is not read.
        /// </summary>
        public static uint GetInterFramePeakLatency(string modelId)
        {
            return 150;
        }

        /// <summary>
        /// Always disables multicast on encoderId first. Only when isMulticast is set does it then
        /// write the address and then the port, each appended after payload=. Reply texts are not
        /// checked, and the audit entry is written only on the enabling path.
        /// </summary>
        public static void SetMulticast(bool isMulticast, int encoderId, string multicastAddress
                                        , int multicastPort, HttpCommunicationHelper helper)
        {
            string request;
            string response;
            request = ReplaceTargetCharByEncoderID(DISABLE_MULTICAST_REQUEST, '$', encoderId);

            helper.SendRequest(request);

            if (isMulticast)
            {
                request = ReplaceTargetCharByEncoderID(SET_MULTICAST_ADDRESS_REQUEST, '$', encoderId);
                helper.SendRequest(request + multicastAddress, out response);

                request = ReplaceTargetCharByEncoderID(SET_MULTICAST_PORT_REQUEST, '$', encoderId);
                helper.SendRequest(request + multicastPort, out response);

                helper.Logger.LogAudit(helper.AdaptorName, () => { return string.Format("Set Multicast to {0}:{1}", multicastAddress, multicastPort); });
            }
        }


        /// <summary>
        /// Disconnects every active connection flagged as multicast whose local coder differs from
        /// boshCoder; connections on boshCoder itself are kept. Each disconnect is numbered by
        /// boshCoder and carries the connection's session id. Any exception ends the loop silently
        /// and is not logged.
        /// </summary>
        public static void CloseMulticastStreams(HttpCommunicationHelper http, int boshCoder)
        {
            try
            {
                var activeConnections = RcpActiveConnection.GetActiveConnection(http);
                foreach (var connection in activeConnections)
                {
                    if (connection.m_localCoder == boshCoder)
                        continue;
                    // Tests only the multicast bit, so connections that carry other flags
                    // alongside it still match.
                    if ((connection.m_flags & RcpActiveConnection.ActiveConnectionFlags.using_multicast) ==
                        RcpActiveConnection.ActiveConnectionFlags.using_multicast)
                    {
                        var rcphttp = new RcpHttpWrapper(http);
                        http.Logger.LogAudit(http.AdaptorName, () => { return string.Format("Removing Multicast left over streams" +
                                                                                " SID:{0:X} Encoder:{1}", connection.m_sessionId, connection.m_localCoder); });

                        rcphttp.SendRequest(new RcpRequest(RcpOpCodes.Disconnect, RcpDirection.WRITE, RcpType.P_OCTET, boshCoder, null, (int)connection.m_sessionId));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gives an empty string when the reply has no &lt;str&gt; tags.
        /// </summary>
        public static string GetSoftwareVersion(HttpCommunicationHelper helper)
        {
            string response;
            helper.SendRequest(SOFTWARE_VERSION_REQUEST, out response);
            return ExtractStringFromRcpResponse(response);
        }

        /// <summary>
        /// Gives an empty string when the reply has no &lt;str&gt; tags, which makes the GetModelId
        /// overload below throw.
        /// </summary>
        public static string GetHardwareVersion(HttpCommunicationHelper helper)
        {
            string response;
            helper.SendRequest(HARDWARE_VERSION_REQUEST, out response);
            return ExtractStringFromRcpResponse(response);
        }

        /// <summary>
        /// One hardware version read, then the two-character ID taken from it.
        /// </summary>
        public static string GetModelId(HttpCommunicationHelper helper)
        {
            var hardwareVersion = GetHardwareVersion(helper);
            return GetModelId(hardwareVersion);
        }

        public static string GetModelId(string hardwareVersion)
        {
            // Takes the characters at index 4 and 5; for example F0004741 gives 47, which is
            // MODELID_DINION_NBN_1080P. A null string, or one shorter than six characters, throws.
            return hardwareVersion.Substring(4, 2);
        }

        /// <summary>
        /// Reorders characters of the software version into a dotted form using positions 5, 6, 7,
        /// 0 and 1, so 12345678 becomes 6.78.12. An empty reply gives N/A; a non-empty reply
        /// shorter than eight characters throws.
        /// </summary>
        public static string GetVersion(HttpCommunicationHelper helper)
        {
            var response = GetSoftwareVersion(helper);
            if (string.IsNullOrEmpty(response))
                return "N/A";
            var arr = response.ToCharArray();
            return string.Format("{0}.{1}{2}.{3}{4}", arr[5], arr[6], arr[7], arr[0], arr[1]);
        }


        /// <summary>
        /// Looks the name up by exact hardware version first, then falls back to the model ID at
        /// index 4, so versions with other prefixes or suffixes still resolve. Returns true only
        /// when a name was found. Example: F0002E41 matches the IVA 300 name exactly, while
        /// F0002E42 falls back to ID 2E and gets the IVA 100 name.
        /// </summary>
        public static bool GetModel(string hardwareVersion, out string legacyModelName)
        {
            legacyModelName = string.Empty;
            if (string.IsNullOrEmpty(hardwareVersion))
            {
                return false;
            }

            switch (hardwareVersion)
            {
                case Utils.HWVER_DINION_HD1080P: legacyModelName = Utils.MODELNAME_DINION_NBN_HD1080P; break;
                case Utils.HWVER_DINION_HD720P: legacyModelName = Utils.MODELNAME_DINION_HD720P; break;
                case Utils.HWVER_DINION_NBN498P: legacyModelName = Utils.MODELNAME_DINION_DAYNIGHT; break;
                case Utils.HWVER_DINION_IP: legacyModelName = Utils.MODELNAME_DINION_IP; break;
                case Utils.HWVER_AUTODOME_VG4100SERIESCOLOR: legacyModelName = Utils.MODELNAME_AUTODOME_VG4100SERIESCOLOR; break;
                case Utils.HWVER_AUTODOME_VG4IVA100SERIESDN: legacyModelName = Utils.MODELNAME_AUTODOME_VG4IVA100SERIESDN; break;
                case Utils.HWVER_AUTODOME_VG4IVA300SERIESDN: legacyModelName = Utils.MODELNAME_AUTODOME_VG4IVA300SERIESDN; break;
                case Utils.HWVER_AUTODOME_VG5IVA700SERIESIP: legacyModelName = Utils.MODELNAME_AUTODOME_VG5IVA700SERIESIP; break;
                case Utils.HWVER_AUTODOME_VG5IVA800SERIESHD: legacyModelName = Utils.MODELNAME_AUTODOME_VG5IVA800SERIESHD; break;
                case Utils.HWVER_AUTODOME_EASYIIIP: legacyModelName = Utils.MODELNAME_AUTODOME_EASYIIIP; break;
                case Utils.HWVER_AUTODOME_JR800SERIESHD: legacyModelName = Utils.MODELNAME_AUTODOME_JR800SERIESHD; break;
                case Utils.HWVER_FLEXIDOME_NDN498P: legacyModelName = Utils.MODELNAME_FLEXIDOME_DAYNIGHT; break;
                case Utils.HWVER_FLEXIDOME: legacyModelName = Utils.MODELNAME_FLEXIDOME; break;
                case Utils.HWVER_B2000P_EX36IP: legacyModelName = Utils.MODELNAME_EX36IP; break;
                case Utils.HWVER_SIMULATOR: legacyModelName = Utils.MODELNAME_SIMULATOR; break;
            }

            // The fallback calls GetModelId, which throws for a non-empty version shorter than six
            // characters.
            if (string.IsNullOrEmpty(legacyModelName))
            {
                var modelId = GetModelId(hardwareVersion);
                switch (modelId)
                {
                    case Utils.MODELID_VG4_AUTODOME_IVA: legacyModelName = Utils.MODELNAME_AUTODOME_VG4IVA100SERIESDN; break;
                    case Utils.MODELID_VG4_AUTODOME: legacyModelName = Utils.MODELNAME_AUTODOME_VG4100SERIESCOLOR; break;
                    case Utils.MODELID_VG5_AUTODOME_IVA: legacyModelName = Utils.MODELNAME_AUTODOME_VG5IVA700SERIESIP; break;
                    case Utils.MODELID_VG5_AUTODOME_HD: legacyModelName = Utils.MODELNAME_AUTODOME_VG5IVA800SERIESHD; break;
                    case Utils.MODELID_AUTODOME_EASY_II_IP: legacyModelName = Utils.MODELNAME_AUTODOME_EASYIIIP; break;
                    case Utils.MODELID_AUTODOME_JR_HD: legacyModelName = Utils.MODELNAME_AUTODOME_JR800SERIESHD; break;
                    case Utils.MODELID_FLEXIDOME: legacyModelName = Utils.MODELNAME_FLEXIDOME; break;
                    case Utils.MODELID_FLEXIDOME_DAYNIGHT: legacyModelName = Utils.MODELNAME_FLEXIDOME_DAYNIGHT; break;
                    case Utils.MODELID_DINION: legacyModelName = Utils.MODELNAME_DINION_IP; break;
                    case Utils.MODELID_DINION_720P: legacyModelName = Utils.MODELNAME_DINION_HD720P; break;
                    case Utils.MODELID_DINION_DAYNIGHT: legacyModelName = Utils.MODELNAME_DINION_DAYNIGHT; break;
                    case Utils.MODELID_FLEXIDOME_NIN_1080P: legacyModelName = Utils.MODELNAME_FLEXIDOME_NIN_1080P; break;
                    case Utils.MODELID_DINION_932_1080P: legacyModelName = Utils.MODELNAME_DINION_932_1080P; break;
                    case Utils.MODELID_FLEXIDOME_NDN_1080P: legacyModelName = Utils.MODELNAME_FLEXIDOME_NDN_1080P; break;
                    case Utils.MODELID_B2000P_EX36IP: legacyModelName = Utils.MODELNAME_EX36IP; break;
                    case Utils.MODELID_SIMULATOR: legacyModelName = Utils.MODELNAME_SIMULATOR; break;
                }
            }

            return !string.IsNullOrEmpty(legacyModelName);
        }

        /// <summary>
        /// Reads the operation-mode pair for bosch_encoder and lets CombineBaseOperationMode adjust
        /// it for model and width. It then writes the pair back and writes a fixed H.264 encoder
        /// configuration. Both writes are numbered 1, whichever encoder was read.
        /// </summary>
        private static void SetDefaultStreams(RcpHttpWrapper client, int bosch_encoder, int width, string modelId)
        {
            RcpPayload payload = new RcpPayload();
            RcpResponse rcpResponse;
            bool success = client.SendRequest(new RcpRequest(RcpOpCodes.H264EncoderOperationMode, RcpDirection.READ, RcpType.P_OCTET, bosch_encoder), out rcpResponse);
            // An error reply to a request that was sent means the camera lacks this operation
            // mode, so the default streams are left alone. A send that brought back no response
            // also returns here.
            if (rcpResponse == null || (success && rcpResponse.isError()))
            {
                client.ComHelper.Logger.LogWarning(client.ComHelper.AdaptorName, () => { return string.Format(@"[{0}]: OperationMode not supported, not setting default streams", client.IpAddress); });
                return;
            }

            RcpPayload opModes = rcpResponse.Output;
            if (opModes.ReadByteArray() != null)
            {
                // The copy gives the deferred log delegate a reference fixed at this point, since
                // the ref call below may reassign opModes.
                RcpPayload _opModes = opModes;
                client.ComHelper.Logger.LogDebug(client.ComHelper.AdaptorName, () => { return string.Format(@"[{0}]: OperationMode={1}, first={2}, second={3} second2={5} for bosch encoder {4}",
                    client.IpAddress, _opModes.ReadString(), _opModes.ReadUInt(), _opModes.ReadUIntAdv(), bosch_encoder, _opModes.ReadUInt(4)); });
            }

            if (CombineBaseOperationMode(ref opModes, width, modelId, bosch_encoder)) //4032 - main profile no limit, no default key frame
            {
                // Written only when the reply held at least eight bytes.
                client.SendRequest(new RcpRequest(RcpOpCodes.H264EncoderOperationMode, RcpDirection.WRITE, RcpType.P_OCTET, 1, opModes));
            }
            else
            {
                // The None marker serves only the debug line below; opModes is not sent on this
                // path.
                opModes.WriteString("None");
            }

            payload.WriteString("000000000000000100000002"); //Data=0x60 - ENTROPY_CODING = 0 - CAVLC, INTRALOOP=1, INTRAPERIOD=2
            // Sent on both paths, even when the operation mode was left unchanged.
            client.SendRequest(new RcpRequest(RcpOpCodes.H264EncoderConfig, RcpDirection.WRITE, RcpType.P_OCTET, 1, payload));

            if (opModes.ReadByteArray() != null)
            {
                var _opModes = opModes;
                client.ComHelper.Logger.LogDebug(client.ComHelper.AdaptorName, () =>
                    {
                        return string.Format("[{0}]: OperationMode={1}, Default Profile={2}, Model id={3}", client.IpAddress,
                                             _opModes.ReadString(), "000000000000000100000002", modelId);
                    });
            }
        }
        
        /// <summary>
        /// Needs at least eight bytes, the two unsigned values read at offsets 0 and 4. If opModes
        /// is null or too short, it returns false and writes nothing. For the 1080p, VG5 HD or Jr
        /// HD and 720p model IDs it hands the payload to the matching helper; for any other ID it
        /// sets the first value to SD and keeps the second. It returns true whenever the size check
        /// passed, even if the values end up as they were.
        /// </summary>
        private static bool CombineBaseOperationMode(ref RcpPayload opModes, int width, string modelId, int boschEncoder)
        {
            bool changed = false;
            if (opModes != null && opModes.Size >= 8)
            {
                // These two reads are used only by the default branch; each helper reads the pair
                // again itself.
                uint newOpMode = opModes.ReadUInt();
                uint newSecondOpMode = opModes.ReadUInt(4);

                switch (modelId)
                {
                    case Utils.MODELID_DINION_NBN_1080P:
                    case Utils.MODELID_FLEXIDOME_NDN_1080P:
                    case Utils.MODELID_FLEXIDOME_NIN_1080P:
                    case Utils.MODELID_DINION_932_1080P:
                        SetOperationModeOnDinion1080p(ref opModes, width, boschEncoder);
                        break;
                    case Utils.MODELID_VG5_AUTODOME_HD:
                    case Utils.MODELID_AUTODOME_JR_HD:
                         SetOperationModeOnAutoDomeVG5andJR(ref opModes, width, boschEncoder);
                        break;
                    case Utils.MODELID_DINION_720P:
                        SetOperationModeOnDinion720p(ref opModes, width, boschEncoder);
                        break;
                    default:
                        newOpMode = ENCODER_OPMODE_H264_MP_SD;
                        // The first value is written and the second appended, matching the offsets
                        // 0 and 4 they were read from.
                        opModes.WriteUInt(newOpMode);
                        opModes.AppendUInt(newSecondOpMode);
                        break;
                }
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// For encoder 2 the first value is forced to the mode that matches width, and the second
        /// is kept only if compatible. For any other encoder only the second value changes, based
        /// on the first. Widths other than 1280 and 1920 go to the SD branch, and height is never
        /// consulted.
        /// </summary>
        private static void SetOperationModeOnDinion1080p(ref RcpPayload opModes, int width, int boschEncoder)
        {
            uint newOpMode = opModes.ReadUInt();
            uint newSecondOpMode = opModes.ReadUInt(4);

            switch (width)
            {
                case 1280:
                    if (boschEncoder == 2)
                    {
                        newOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS;
                        // At 1280 the second value stays only if it is 4 or 3; a current 6, for
                        // example, becomes 4, giving the pair 4,4.
                        if (newSecondOpMode != ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS && newSecondOpMode != ENCODER_OPMODE_H264_MP_SD)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS;
                    }
                    else
                    {
                        // Here the second value follows the first: 4 gives 4 and 6 gives 7. Any
                        // other first value leaves both values unchanged.
                        if (newOpMode == ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS;
                        else if (newOpMode == ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_10FPS;
                    }

                    break;
                case 1920:
                    if (boschEncoder == 2)
                    {
                        newOpMode = ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS;
                        // With a 1080p first value the allowed second values are 9, 7 and 3;
                        // anything else, such as 4, becomes 9, giving 6,9.
                        if (newSecondOpMode != ENCODER_OPMODE_H264_MP_FIXED_1080P_5FPS && newSecondOpMode != ENCODER_OPMODE_H264_MP_FIXED_720P_10FPS && newSecondOpMode != ENCODER_OPMODE_H264_MP_SD)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_FIXED_1080P_5FPS;
                    }
                    else
                    {
                        // For other encoders only a 1080p first value changes the second, setting
                        // it to 9.
                        if (newOpMode == ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_FIXED_1080P_5FPS;
                    }
                    break;
                default:
                    if (boschEncoder == 2)
                    {
                        newOpMode = ENCODER_OPMODE_H264_MP_SD; //Set base to: Main_profile_cif_at_30_fps
                        newSecondOpMode = ENCODER_OPMODE_H264_MP_SD;
                    }
                    else
                    {
                        // Other encoders keep the first value and only set the second to 3.
                        newSecondOpMode = ENCODER_OPMODE_H264_MP_SD;
                    }
                    break;
            }

            // Written back in the order read: the first value at the start, the second appended
            // after it.
            opModes.WriteUInt(newOpMode);
            opModes.AppendUInt(newSecondOpMode);
        }

        /// <summary>
        /// Encoder 2 sets the first value at 1280 and 1920. Encoder 3 only adjusts the second
        /// value, at 1280 or other widths but never at 1920. Other encoder numbers pass the pair
        /// through unchanged.
        /// </summary>
        private static void SetOperationModeOnAutoDomeVG5andJR(ref RcpPayload opModes, int width, int boschEncoder)
        {
            var newOpMode = opModes.ReadUInt();
            var newSecondOpMode = opModes.ReadUInt(4);

            switch (width)
            {
                case 1280:
                    if (boschEncoder == 2)
                    {
                        newOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS;
                        // A 1080p second value drops to SD when the first becomes 720p, so the
                        // pair 6,6 becomes 4,3.
                        if (newSecondOpMode == ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_SD;
                    }
                    else if (boschEncoder == 3)
                    {
                        // Unless the first value is 1080p, the second becomes 720p; a first value
                        // of 4 gives 4,4, and a first value of 6 leaves the second as read.
                        if (newOpMode != ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS;
                    }
                    break;
                case 1920:
                    if (boschEncoder == 2)
                    {
                        newOpMode = ENCODER_OPMODE_H264_MP_FIXED_1080P_30FPS;
                        // At 1920 the second value is set to 0, the copy-other-stream code,
                        // whatever it was before.
                        newSecondOpMode = ENCODER_OPMODE_COPY_OTHER_STREAM;
                    }
                    break;
                default:
                    if (boschEncoder == 3)
                    {
                        // Only a 720p first value changes the second, setting it to SD, so 4,4
                        // becomes 4,3.
                        if (newOpMode == ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS)
                            newSecondOpMode = ENCODER_OPMODE_H264_MP_SD;
                    }
                    break;
            }

            opModes.WriteUInt(newOpMode);
            opModes.AppendUInt(newSecondOpMode);
        }

        /// <summary>
        /// At 1280, encoder 2 sets the first value to 720p and encoder 3 sets the second to 0. At
        /// any other width only encoder 3 changes anything, setting the second to SD. All other
        /// encoders write the pair back as read.
        /// </summary>
        private static void SetOperationModeOnDinion720p(ref RcpPayload opModes, int width, int boschEncoder)
        {
            uint newOpMode = opModes.ReadUInt();
            uint newSecondOpMode = opModes.ReadUInt(4);
            
            switch (width)
            {
                case 1280:
                {
                    if (boschEncoder == 2)
                    {
                        newOpMode = ENCODER_OPMODE_H264_MP_FIXED_720P_30FPS;
                    }
                    else if (boschEncoder == 3)
                    {
                        newSecondOpMode = ENCODER_OPMODE_COPY_OTHER_STREAM;
                    }
                    break;
                }
                default:
                    if (boschEncoder == 3)
                    {
                        newSecondOpMode = ENCODER_OPMODE_H264_MP_SD;
                    }
                    break;
            }
            opModes.WriteUInt(newOpMode);
            opModes.AppendUInt(newSecondOpMode);
        }
    }
}
