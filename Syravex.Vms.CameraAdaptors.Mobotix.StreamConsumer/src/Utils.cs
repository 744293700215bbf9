/*
 * A static helper for one camera brand's HTTP interface. It holds the relative request paths
 * (reads, sets, admin actions), the field names those replies carry, and PTZ display-mode values.
 * It also holds small routines that use them: text parsers for the camera's "key=value" replies,
 * and a frame-rate picker driven by image width. Two query helpers send a request through an
 * HttpCommunicationHelper and hand the reply text to ProductInfo for parsing. A builder turns a
 * MAC address into a GUID. The class keeps no mutable state; every member is static and the
 * strings are never reassigned.
 */
using System;
using System.Runtime.InteropServices;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using Syravex.Vms.ServiceSDK.Common;
namespace Syravex.Vms.CameraAdaptors.Mobotix.StreamConsumer
{
    public class Utils
    {

        /// <summary>
        /// Protocol identifier built from backslash-separated parts; the doubled backslashes are C#
        /// escapes, so the runtime value has single ones.
        /// </summary>
        public static readonly string MobotixHttpUnicastProtocol = "MOBOTIXMJPEG\\http\\tcp\\unicast";

        public static readonly string MOBOTIX_BRAND_NAME = "Mobotix";
        /// <summary>
        /// Request paths are relative, with no leading slash, so the communication helper is
        /// expected to prefix the camera's base address. Each "read" path names a section and one
        /// field. Each "set" path ends in '=' so the caller appends the new value, for example
        /// BRIGHTNESS_SET_REQUEST + "5".
        /// </summary>
        public static readonly string GET_PREVIEW_IMAGE_REQUEST = "cgi-bin/image.jpg?preview";
        public static readonly string BRIGHTNESS_GET_REQUEST = "control/control?read&section=exposure&brightness";
        public static readonly string BRIGHTNESS_SET_REQUEST = "control/control?set&section=exposure&brightness=";
        public static readonly string SATURATION_GET_REQUEST = "control/control?read&section=color&color";
        public static readonly string SATURATION_SET_REQUEST = "control/control?set&section=color&color=";
        public static readonly string SHARPNESS_GET_REQUEST = "control/control?read&section=general&sharpen";
        public static readonly string SHARPNESS_SET_REQUEST = "control/control?set&section=general&sharpen=";
        public static readonly string BACKLIGHT_GET_REQUEST = "control/control?read&section=imagecontrol&backlight";
        public static readonly string BACKLIGHT_SET_REQUEST = "control/control?set&section=imagecontrol&backlight=";
        public static readonly string NIGHTIMPROVE_GET_REQUEST = "control/control?read&section=exposure&ca_night_improve";
        public static readonly string NIGHTIMPROVE_SET_REQUEST = "control/control?set&section=exposure&ca_night_improve=";
        public static readonly string CAMSELECTION_GET_REQUEST = "control/control?read&section=general&camera";
        public static readonly string CAMSELECTION_SET_REQUEST = "control/control?set&section=general&camera=";
        public static readonly string DARKNOISESUPPRESS_GET_REQUEST = "control/control?read&section=general&darknoisesuppress";
        public static readonly string DARKNOISESUPPRESS_SET_REQUEST = "control/control?set&section=general&darknoisesuppress=";
        /// <summary>
        /// Only a set path exists for this field here; its value comes back through
        /// ALL_GENERAL_GET_REQUEST instead.
        /// </summary>
        public static readonly string NOISESUPPRESS_SET_REQUEST = "control/control?set&section=general&noisesuppress=";
        public static readonly string REDBALANCE_GET_REQUEST = "control/control?read&section=imagecontrol&red";
        public static readonly string REDBALANCE_SET_REQUEST = "control/control?set&section=imagecontrol&red=";
        public static readonly string BLUEBALANCE_GET_REQUEST = "control/control?read&section=imagecontrol&blue";
        public static readonly string BLUEBALANCE_SET_REQUEST = "control/control?set&section=imagecontrol&blue=";
        public static readonly string FREQUENCY_GET_REQUEST = "control/control?read&section=exposure&ca_linefreq";
        public static readonly string FREQUENCY_SET_REQUEST = "control/control?set&section=exposure&ca_linefreq=";
        public static readonly string JPEGQUALITY_GET_REQUEST = "control/control?read&section=imagecontrol&quality";
        public static readonly string JPEGQUALITY_SET_REQUEST = "control/control?set&section=imagecontrol&quality=";
        public static readonly string MIRROR_GET_REQUEST = "control/control?read&section=imagecontrol&mirror";
        public static readonly string MIRROR_SET_REQUEST = "control/control?set&section=imagecontrol&mirror=";
        public static readonly string ROTATE_GET_REQUEST = "control/control?read&section=imagecontrol&rotate";
        public static readonly string ROTATE_SET_REQUEST = "control/control?set&section=imagecontrol&rotate=";
        public static readonly string WHITEBALANCE_GET_REQUEST = "control/control?read&section=imagecontrol&whitebalance";
        public static readonly string WHITEBALANCE_SET_REQUEST = "control/control?set&section=imagecontrol&whitebalance=";
        public static readonly string NIGHTSWITCH_GET_REQUEST = "control/control?read&section=imagecontrol&nightswitch";
        public static readonly string NIGHTSWITCH_SET_REQUEST = "control/control?set&section=imagecontrol&nightswitch=";
        public static readonly string NIGHTSWITCHDELAY_GET_REQUEST = "control/control?read&section=imagecontrol&nightswitchdelay";
        public static readonly string NIGHTSWITCHDELAY_SET_REQUEST = "control/control?set&section=imagecontrol&nightswitchdelay=";
        public static readonly string EXPOSUREWINDOW_GET_REQUEST = "control/control?read&section=exposurecontrol&ca_exp_window_type";
        public static readonly string EXPOSUREWINDOW_SET_REQUEST = "control/control?set&section=exposurecontrol&ca_exp_window_type=";

        /// <summary>
        /// Resolution set paths also end in '=' and take the value appended by the caller.
        /// </summary>
        public static readonly string VIDEO_RES_SET_REQUEST = "control/control?set&section=imagecontrol&size=";
        public static readonly string VIDEO_CUSTOMSIZE_SET_REQUEST = "control/control?set&section=imagecontrol&customsize=";
        public static readonly string IMG_GET_REQUEST = "cgi-bin/image.jpg?";
        /// <summary>
        /// These combined reads fetch several fields of one section in a single round trip. The
        /// reply can then be split per field with ExtractPropertiesFromReply, using the *_STRING
        /// names below.
        /// </summary>
        public static readonly string ALL_GENERAL_GET_REQUEST = "control/control?read&section=general&sharpen&camera&darknoisesuppress&noisesuppress";
        public static readonly string ALL_IMAGE_CONTROL_GET_REQUEST = "control/control?read&section=imagecontrol&backlight&red&blue&quality&mirror&rotate&whitebalance&nightswitch&nightswitchdelay";

        public static readonly string ALL_EXPOSURE_GET_REQUEST = "control/control?read&section=exposure&brightness&ca_night_improve&ca_linefreq";
        public static readonly string ALL_EXPOSURE_CONTROL_GET_REQUEST = "control/control?read&section=exposurecontrol&ca_exp_window_type";
        public static readonly string REBOOT_REQUEST = "admin/rcontrol?action=reboot";
        public static readonly string MAX_EXPOSURE_TIME_CONTROL_SET_REQUEST = "control/control?set&section=exposurecontrol&ca_exp_max=";

        public static readonly string IMAGE_QUALITY_REDUCED_MODE_SET_REQUEST = "control/control?set&section=quickcontrol&reduced_mode=";
        /// <summary>
        /// Unlike the paths above, these start with a leading slash and carry their values inline.
        /// They are sent as-is, with nothing appended.
        /// </summary>
        public static readonly string IMAGE_NET_LUM = "/control/control?image_on_success&section=imageprogram&factory";
        public static readonly string IMAGE_DEFAULT_IMGSET = "/control/control?image_on_success&section=color&factory";
        public static readonly string MxPEG_ACTIVATE = "/control/control?image_on_success&section=jpeg&set&motionjpeg=enable";
        public static readonly string IMAGE_QUALITY = "/control/control?image_on_success&section=general&set&reduced_mode=-1";


        public static readonly string IMG_QUALITY = "/control/control?image_on_success&section=jpeg&set&quality=80";
        public static readonly string EXPOSURE_DEFAULT = "/control/control?image_on_success&section=imageprogram&set&ca_exp_max=160000+160000";
        public static readonly string EXPO_SET_REQUEST = "/control/control?image_on_success&section=imageprogram&set&ca_exp_corr=1+1";
        public static readonly string STORE_TO_FLASH = "/admin/store_to_flash.cgi?daniel=true";
        /// <summary>
        /// Reads the current custom size from the general section, not the imagecontrol section
        /// that VIDEO_CUSTOMSIZE_SET_REQUEST writes.
        /// </summary>
        public static readonly string READ_CURRENT_RESOLUTION = "control/control?read&section=general&customsize";

        #region PTZ Movement Parm

        /// <summary>
        /// These are the camera's own display-mode identifiers. The constant names are local
        /// labels, so code comparing against replies must use the values.
        /// </summary>
        public const string PTZ_DISPLAY_MODE_SIMPLE = "simple";
        public const string PTZ_DISPLAY_MODE_NORMAL = "lenscorr_l11";
        public const string PTZ_DISPLAY_MODE_SURROUND = "surround";
        public const string PTZ_DISPLAY_MODE_PANORAMA = "panorama";

        public const string PTZ_DISPLAY_MODE_FOCUS = "pano_focus";
        public const string PTZ_DISPLAY_MODE_DOUBLE_PANORAMA = "pano_dbl";

        #endregion

        /// <summary>
        /// Field names as they appear before '=' in read replies. They are the keys passed to
        /// ExtractPropertiesFromReply.
        /// </summary>
        public static readonly string NIGHT_SWITCH_STRING = "nightswitch";
        public static readonly string NIGHT_SWITCH_DELAY_STRING = "nightswitchdelay";
        public static readonly string MIRROR_STRING = "mirror";
        public static readonly string ROTATE_STRING = "rotate";
        public static readonly string BACKLIGHT_STRING = "backlight";
        public static readonly string WHITE_BALANCE_STRING = "whitebalance";
        public static readonly string RED_STRING = "red";
        public static readonly string BLUE_STRING = "blue";
        public static readonly string QUALITY_STRING = "quality";

        public static readonly string ETHER_CONFIG = "admin/etherconfig";

        public static readonly string CAMERA_STRING = "camera";

        public static readonly string SHARPEN_STRING = "sharpen";
        /// <summary>
        /// The value is "noisesuppress", not "darknoisesuppress". Because of the word-boundary
        /// check in ExtractPropertiesFromReply, this key is skipped where it appears as the tail of
        /// "darknoisesuppress=", and only a standalone "noisesuppress=" matches.
        /// </summary>
        public static readonly string DARK_NOISE_SUPPRESS_STRING = "noisesuppress";

        public static readonly string Mobotix_ADAPTOR_NAME = "Mobotix";

        public static readonly string BRIGHTNESS_STRING = "brightness";
        public static readonly string CA_NIGHT_IMPROVE_STRING = "ca_night_improve";
        public static readonly string CA_LINE_FREQUENCY_STRING = "ca_linefreq";
        public static readonly string CA_EXP_WINDOW_TYPE_STRING = "ca_exp_window_type";

        /// <summary>
        /// The display-mode query uses "list" rather than "read". It returns the whole general
        /// section, which ProductInfo.GetPossibleDisplayMode then parses.
        /// </summary>
        public static readonly string DISPLAYMODESETREQUEST = "control/control?set&section=general&display_mode=";
        public static readonly string DISPLAYMODEGETREQUEST = "control/control?list&section=general";
        public static readonly string MESSAGE_STATE_SET = "control/control?set&section=message&messaging_activ=";
        public static readonly string MESSAGE2_STATE_SET = "control/control?set&section=message2&messaging2_activ=";
        public static readonly string RECORDING_STATE_SET = "control/control?set&section=recording&recording_activ=";
        public static readonly string META_ACTION_SET = "control/control?set&section=meta-actions1&ma1_activ=";

        public static readonly string SAVECONFIGREQUEST = "admin/rcontrol?action=storeconfig";
        public static readonly string SHOW_CONFIG = "admin/showconfig";
        public static readonly string ROUTING_INFO_REQUEST = "admin/routing";
        public static readonly string OSD_SET_REQUEST = "control/control?set&section=text&textdisplay=";
        public static readonly string OSD_GET_REQUEST = "control/control?read&section=text&textdisplay=";
        public static readonly string FIRMWARE_UPDATE = "admin/sysupload";
        public static readonly string FRAME_SET_REQUEST = "control/control?set&section=general&framerate100=";
        public static readonly string FRAME_GET_REQUEST = "control/control?read&section=general&framerate100";

        /// <summary>
        /// Returns everything after the last '=' in the message with Environment.NewLine sequences
        /// removed. For example, "brightness=5" followed by a newline yields "5". A message with no
        /// '=' yields "". A null message is not guarded against.
        /// </summary>
        public static string ExtractStringFromHtml(string htmlMessage)
        {
            int charLocation;

            string s = "";

            AdaptorLogHelper.TraceLog.LogDebug("Mobotix", htmlMessage);

            // The last '=' is used, so in a reply with several assignments only the final value is
            // returned.
            charLocation = htmlMessage.LastIndexOf('=');

            if (charLocation >= 0)
            {
                s = htmlMessage.Substring(charLocation + 1);
                s = s.Replace(Environment.NewLine, "");
            }

            return s;
        }

        /// <summary>
        /// Finds a single field's value in a multi-line reply. Empty key or message returns "", as
        /// does a key that never appears.
        /// </summary>
        public static string ExtractPropertiesFromReply(string key, string htmlMessage)
        {

            int charLocation;
            string s = "";
            if (key.Length > 0 && htmlMessage.Length > 0)
            {
                // Appending '=' makes the match land on a "key=" assignment, so the value starts
                // right after it. The first occurrence that is not the tail of a longer key is used.
                string iK = key + "=";

                int keyIndex = htmlMessage.IndexOf(iK);
                // A hit is skipped when the character before it is a letter, digit or '_', which
                // means it is part of a longer name. For example, key "red" in "ma_red=1\nred=3"
                // skips the first hit and lands on the second. A hit at index 0 is accepted, since
                // there is no character before it.
                while (keyIndex > 0 && (char.IsLetterOrDigit(htmlMessage[keyIndex - 1]) || htmlMessage[keyIndex - 1] == '_'))
                    keyIndex = htmlMessage.IndexOf(iK, keyIndex + 1);

                // If every occurrence was a suffix of a longer name, IndexOf eventually returns -1
                // and the result stays "".
                if (keyIndex >= 0)
                {
                    // Found the key.
                    for (charLocation = keyIndex + iK.Length; charLocation < htmlMessage.Length; charLocation++)
                    {
                        if (htmlMessage[charLocation] == '\r' || htmlMessage[charLocation] == '\n')
                            break;
                    }
                    int LineLength = charLocation - keyIndex - iK.Length;
                    s = htmlMessage.Substring(keyIndex + iK.Length, LineLength);
                }
            }
            return s;
        }

        public static string ExtractNetFromHtml(string key, string htmlMessage)
        {
            if (key.Length > 0 && htmlMessage.Length > 0)
            {
                int keyIndex = htmlMessage.IndexOf(key);
            }

            return null;
        }

        #region VideoFrameRate Property
        /// <summary>
        /// Widths up to 2048 get a fixed rate: NTSC_M vs any other standard at 640 and below (15 vs
        /// 12) and at 704 and below (10 vs 9), then 6 up to 1280 and 4 up to 2048. Above 2048, the
        /// requested nextFrameRate is kept but capped at 10. For example, width 2560 with 25 gives
        /// 10, and with 8 gives 8.
        /// </summary>
        public static double GetProperFrameRate(string modelName, int Width, VideoInputStandardEnum standardEnum, double nextFrameRate)
        {

            double frameRate = nextFrameRate;

            if (Width <= 640)
            {
                frameRate = standardEnum == VideoInputStandardEnum.NTSC_M ? 15.0 : 12.0;
            }
            else if (Width <= 704)
            {
                frameRate = standardEnum == VideoInputStandardEnum.NTSC_M ? 10.0 : 9.0;
            }
            else if (Width <= 1280)
            {
                frameRate = 6.0;
            }
            else if (Width <= 2048)
            {
                frameRate = 4.0;
            }
            else if (Width <= 640)
            {
                if (frameRate > 30.0)
                {
                    frameRate = 30.0;
                }
            }
            else if (frameRate > 10.0)
            {
                frameRate = 10.0;
            }
            return frameRate;
        }
        #endregion
        #region Determin if this is new Model
        /// <summary>
        /// Case-sensitive substring test on the model name; a null name throws.
        /// </summary>
        public static bool IsNewModel(string modelName)
        {
            return modelName.Contains("Q24M") ? true : false;
        }
        #endregion
        #region DisplayMode Property
        /// <summary>
        /// A failed request yields an empty array rather than null, so callers can iterate without
        /// a null check.
        /// </summary>
        public static string[] GetPossibleDisplayModes(HttpCommunicationHelper communication)
        {
            string recStr;
            bool ret = communication.SendRequest(DISPLAYMODEGETREQUEST, out recStr);
            if (!ret)
            {
                return new string[0];
            }
            return ProductInfo.GetPossibleDisplayMode(recStr);
        }
        #endregion
        #region GetNetworkPropreties
        public static void GetNetworkPropreties(HttpCommunicationHelper helper, out string gateway, out string subnetMask)
        {

            gateway = "0.0.0.0";
            subnetMask = "0.0.0.0";
            string recStr;

            bool ret = helper.SendRequest(SHOW_CONFIG, out recStr);
            if (!ret)
            {
                return;
            }

            subnetMask = ProductInfo.GetNetMask(recStr);
            string gatewayStr = ProductInfo.GetGateWay(recStr);

            {
                // The gateway text is split on both '=' and ':', and the third piece is taken. For
                // example, "x=y:z" splits into {x, y, z} and yields "z". With fewer than three
                // pieces the default is kept.
                string[] parts = gatewayStr.Split(new char[] { '=', ':' });
                if (parts.Length > 2)
                {
                    gateway = parts[2];
                }

            }
            return;
        }
        #endregion
        #region Create the Unique ID for the Device
        /// <summary>
        /// Creates a Unique ID
        /// </summary>
        /// <param name="macAddress">The Mac Address of the device</param>
        /// <returns>The Unique ID GUID</returns>
        public static Guid CreateDeviceDiscoveryUniqueIdFromMacAddress(string macAddress)
        {
            if (string.IsNullOrEmpty(macAddress))
                throw new ArgumentNullException("macAddress");

            // Both '-' and ':' separators are removed, so "00-1A-2B-3C-4D-5E" and
            // "00:1a:2b:3c:4d:5e" both become a 12-hex-digit string. Upper-casing makes the result
            // independent of input case.
            macAddress = macAddress.Replace("-", String.Empty);
            macAddress = macAddress.Replace(":", String.Empty);
            // The MAC fills the final 12-digit group of the GUID text, after a constant prefix.
            // Input that is not exactly 12 hex digits after stripping makes the Guid constructor
            // throw a FormatException.
            string uId = "00000000-0000-0000-0000-" + macAddress.ToUpper();
            return new Guid(uId);
        }
        #endregion

        #region Mobotix PTZ Define's

        public static readonly string PTZ_REQUEST = "control/click.cgi?";
        /// <summary>
        /// Contains a {0} placeholder, so it must go through string.Format with the window value
        /// before sending.
        /// </summary>
        public static readonly string PTZ_SELECT_WINDOW = "control/click.cgi?ptz_window={0}";
        public static readonly string PTZ_ROTOR = "control/rotorcgi?text";
        #endregion

    }

}
