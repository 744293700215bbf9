#pragma warning disable 1591

namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The numeric values in this enum are the protocol contract, so renumbering or reordering a
    /// member changes what is sent and read. Unrelated groups share the same numbers, and C# allows
    /// duplicate enum values, so Enum.ToString or Enum.GetName on a raw value may return a name
    /// from the wrong group. Compare against a known member of the group you expect instead. The
    /// Guid exposes the enum to COM, so COM clients bound to it depend on it staying the same.
    /// </summary>
    [Serializable]
    [Guid("A4EDD844-3FB1-450D-BAF8-C45F22E4A304")]
    [ComVisible(true)]
    public enum VSIP_DEFINES
    {
        /// <summary>
        /// 0x100 is 256, as carried in the version field.
        /// </summary>
        VSIP_PROTOCOL_VERSION                       = 0x100 /* currently supported VSIP protocol version */,

        // entity types
        VSIP_ENTITY_VIDEODECODER                    = 1,
        VSIP_ENTITY_VIDEOENCODER                    = 2,
        VSIP_ENTITY_AUDIODECODER                    = 3,
        VSIP_ENTITY_AUDIOENCODER                    = 4,
        VSIP_ENTITY_SERIALPORT                      = 5,
        VSIP_ENTITY_INPUTPIN                        = 6,
        VSIP_ENTITY_OUTPUTPIN                       = 7,
        VSIP_ENTITY_PTZMOTOR                        = 8,
        VSIP_ENTITY_PTZCONTROL                      = 9,
        VSIP_ENTITY_ARCHIVER                        = 10,

        // connection types
        VSIP_CONNECTION_NULL                        = 0,
        /// <summary>
        /// The connection types from here to BROADCAST are single bits, so they can be OR-ed
        /// together, for example in CONFIG_NETWORK_SUPPORTED_CONNECTION_TYPE. NULL (0) means no bit
        /// is set, and testing (value &amp; NULL) is always zero.
        /// </summary>
        VSIP_CONNECTION_UNICAST                     = 1,
        VSIP_CONNECTION_MULTICAST                   = 2,
        VSIP_CONNECTION_TCPSERVER                   = 4,
        VSIP_CONNECTION_TCPCLIENT                   = 8,
        /// <summary>
        /// 4 | 8 = 12. Testing for this value with equality matches only when both TCP bits are
        /// set; use (value &amp; VSIP_CONNECTION_TCP) != 0 to accept either one.
        /// </summary>
        VSIP_CONNECTION_TCP                         = VSIP_CONNECTION_TCPSERVER | VSIP_CONNECTION_TCPCLIENT,
        VSIP_CONNECTION_BROADCAST                   = 0x10,
        VSIP_CONNECTION_SSL                         = 0x20,
        VSIP_CONNECTION_RTP                         = 0x40,
        VSIP_CONNECTION_RAW_VOLATILE                = 0x80,
        /// <summary>
        /// 0x40 | 0x80 = 0xC0.
        /// </summary>
        VSIP_CONNECTION_RTP_VOLATILE                = VSIP_CONNECTION_RTP | VSIP_CONNECTION_RAW_VOLATILE,
        /// <summary>
        /// 12 | 0x80 = 0x8C, which carries both TCP bits together with the volatile bit.
        /// </summary>
        VSIP_CONNECTION_TCP_VOLATILE                = VSIP_CONNECTION_TCP | VSIP_CONNECTION_RAW_VOLATILE,
        /// <summary>
        /// 1 | 0x80 = 0x81. Unicast is the only base bit combined here.
        /// </summary>
        VSIP_CONNECTION_UDP_VOLATILE                = VSIP_CONNECTION_UNICAST | VSIP_CONNECTION_RAW_VOLATILE,

        // configuration constants
        CONFIG_NETWORK_PORT                         = 1,
        CONFIG_NETWORK_CONNECTION_TYPE              = 2,
        CONFIG_NETWORK_SUPPORTED_CONNECTION_TYPE    = 3,

        // video device configuration items
        CONFIG_VIDEO_ATTRIBUT_BRIGHTNESS            = 0x1001    /* UINT         */,
        CONFIG_VIDEO_ATTRIBUT_CONTRAST              = 0x1002    /* UINT         */,
        CONFIG_VIDEO_ATTRIBUT_GAIN_U                = 0x1003    /* UINT         */,
        CONFIG_VIDEO_ATTRIBUT_GAIN_V                = 0x1004    /* UINT         */,
        CONFIG_VIDEO_ATTRIBUT_HUE                   = 0x1005    /* UINT         */,
        CONFIG_VIDEO_ATTRIBUT_MOTION_ENC            = 0x1006    /* UINT         */,
        CONFIG_VIDEO_ATTRIBUT_SATURATION            = 0x1007    /* UINT         */,
        CONFIG_VIDEO_COMPRESSION_DATA_FORMAT        = 0x1011    /* UINT         */,
        CONFIG_VIDEO_COMPRESSION_BLOCK_REFRESH      = 0x1012    /* UINT         */,
        CONFIG_VIDEO_COMPRESSION_FRAME_RATE         = 0x1013    /* UINT         */,
        CONFIG_VIDEO_COMPRESSION_OVERLAY_RATE       = 0x1014    /* UINT         */,
        CONFIG_VIDEO_COMPRESSION_QUANTIZATION       = 0x1015    /* UINT         */,
        /// <summary>
        /// This item is in Kbps, while SS_VIDEO_CONFIG_BITRATE is commented as bits per second.
        /// Scale the value when moving it between the two.
        /// </summary>
        CONFIG_VIDEO_COMPRESSION_BIT_RATE           = 0x1016    /* UINT, in Kbps*/,
        CONFIG_VIDEO_COMPRESSION_INTRA_INTERVAL     = 0x1017    /* UINT         */,
        /// <summary>
        /// This holds a single VSIP_VIDEO_ANALOG_FORMAT_ value, not a mask.
        /// </summary>
        CONFIG_VIDEO_INFO_ANALOG_FORMAT             = 0x1021    /* UINT, analog view input type. See VSIP_VIDEO_ANALOG_FORMAT_NONE          */,
        /// <summary>
        /// This is a mask of VSIP_VIDEO_FORMAT_ bits. A value of 0 (FORMAT_NONE) means no format is
        /// supported.
        /// </summary>
        CONFIG_VIDEO_INFO_SUPPORTED_DATA_FORMAT     = 0x1022    /* UINT, bitmask of supported video formats. see VSIP_VIDEO_FORMAT_NONE       */,
        CONFIG_VIDEO_INFO_SOURCE_INPUT              = 0x1023    /* UINT                                                                     */,
        CONFIG_VIDEO_INFO_ENCODER_NUMBER            = 0x1024    /* UINT, current number of video encoders                                   */,
        CONFIG_VIDEO_STREAMING_RATE_CONTROL_MODE    = 0x1036    /* UINT                                                                     */,
        CONFIG_VIDEO_STREAMING_INPUT_FILTER_MODE    = 0x1037    /* UINT                                                                     */,
        CONFIG_VIDEO_ENERGY_VECTOR_FREQUENCY        = 0x1050    /* UINT, based on some predefined list                                      */,
        CONFIG_VIDEO_WEB_MULTICAST_IP_ADDRESS       = 0x1061    /* UINT, Multicast IP address                                               */,
        CONFIG_VIDEO_WEB_MULTICAST_IP_PORT          = 0x1062    /* UINT, Port for receiving multicast streams                               */,


        // audio device configuration items
        CONFIG_AUDIO_ATTRIBUT_PITCH                 = 0x2001    /* UINT                                     */,
        CONFIG_AUDIO_ATTRIBUT_VOLUME                = 0x2002    /* UINT                                     */,
        CONFIG_AUDIO_COMPRESSION_INPUT_TYPE         = 0x2010    /* UINT, analog audio input type, see VSIP_AUDIO_INPUTTYPE_LINEIN */,
        CONFIG_AUDIO_COMPRESSION_DATA_FORMAT        = 0x2011    /* UINT, see VSIP_AUDIO_FORMAT_NONE         */,
        CONFIG_AUDIO_COMPRESSION_SAMPLING_RATE      = 0x2012    /* UINT, Audio sampling rate in Hz          */,
        CONFIG_AUDIO_COMPRESSION_CHANNEL            = 0x2013    /* UINT, Audio input channel number         */,
        CONFIG_AUDIO_COMPRESSION_GAIN               = 0x2014    /* UINT, Microphone angle gain in dB        */,
        CONFIG_AUDIO_COMPRESSION_SAMPLE_BITS        = 0x2015    /* UINT                                     */,
        CONFIG_AUDIO_INFO_SUPPORTED_DATA_FORMAT     = 0x2021    /* UINT, bitmask of supported audio formats. see VSIP_AUDIO_FORMAT_NONE     */,
        CONFIG_AUDIO_AUDIO_MODE                     = 0x2047    /* UINT, Audio communication mode PTT or Duplex. see VSIP_AUDIO_MODE_PTT    */,

        // serial port configuration items
        CONFIG_SERIAL_PORT_BAUD_RATE                = 0x3001    /* UINT                     */,
        CONFIG_SERIAL_PORT_DATA_BITS                = 0x3002    /* UINT                     */,
        CONFIG_SERIAL_PORT_PARITY                   = 0x3003    /* UINT                     */,
        CONFIG_SERIAL_PORT_STOP_BITS                = 0x3004    /* UINT                     */,
        CONFIG_SERIAL_PORT_READ_ONCE                = 0x3005    /* UINT                     */,
        CONFIG_SERIAL_PORT_WRITE_ONCE               = 0x3006    /* UINT                     */,
        CONFIG_SERIAL_PORT_READ_INTERCHAR_TIMEOUT   = 0x3007    /* UINT                     */,
        CONFIG_SERIAL_PORT_READ_TOTAL_TIMEOUT       = 0x3008    /* UINT                     */,
        CONFIG_SERIAL_PORT_LINE_DRIVER              = 0x3009    /* UINT                     */,

        CONFIG_SERIAL_HANDSHAKE                     = 0x3011    /* UINT                     */,
        CONFIG_SERIAL_FLOW_SOFTWARE                 = 0x3012    /* UINT                     */,
        CONFIG_SERIAL_FLOW_CTS                      = 0x3013    /* UINT                     */,
        CONFIG_SERIAL_FLOW_DSR                      = 0x3014    /* UINT                     */,
        CONFIG_SERIAL_CONTROL_RTS                   = 0x3015    /* UINT                     */,
        CONFIG_SERIAL_CONTROL_DTR                   = 0x3016    /* UINT                     */,
        CONFIG_SERIAL_CONTROL_SOFTWARE              = 0x3017    /* UINT                     */,

        // IO pins
        CONFIG_IO_PIN_STATE                         = 0x4001    /* UINT, the state of a input or output pin*/,

        CONFIG_SYSTEM_REBOOTREQUIRED                = 0x5001    /* UINT, a bitfield that shows reboot requirements */,
        CONFIG_SYSTEM_DEVICE_NAME                   = 0x5002    /* UINT, the user settable name of the device*/,
        CONFIG_SYSTEM_DEVICE_TYPE                   = 0x5003    /* UINT, flags which indicate type of the device (PTZ, Indoor, Outdoor, etc... */,

        // Video data type
        VSIP_VIDEO_FORMAT_NONE                       = 0,
        VSIP_VIDEO_FORMAT_H261_CIF                   = 1,
        VSIP_VIDEO_FORMAT_H261_QCIF                  = 2,
        VSIP_VIDEO_FORMAT_H263_CIF                   = 4,
        VSIP_VIDEO_FORMAT_H263_QCIF                  = 8,
        VSIP_VIDEO_FORMAT_H263_CUSTOM                = 0x10,
        VSIP_VIDEO_FORMAT_MPEG4                      = 0x20,
        VSIP_VIDEO_FORMAT_H263_2CIF                  = 64,
        VSIP_VIDEO_FORMAT_H263_4CIF                  = 128,
        VSIP_VIDEO_FORMAT_H263_HALFD1                = 256,

        // Video anolog type
        VSIP_VIDEO_ANALOG_FORMAT_NONE                = 0,
        VSIP_VIDEO_ANALOG_FORMAT_NTSC                = 1,
        VSIP_VIDEO_ANALOG_FORMAT_PAL                 = 2,

        // Audio data type
        VSIP_AUDIO_FORMAT_NONE                       = 0,
        VSIP_AUDIO_FORMAT_PCM                        = 1,
        VSIP_AUDIO_FORMAT_ULAW                       = 2,
        VSIP_AUDIO_FORMAT_GSM                        = 4,

        // Audio source type
        VSIP_AUDIO_INPUTTYPE_LINEIN                  = 0,
        VSIP_AUDIO_INPUTTYPE_MIC                     = 1,

        // Audio Mode
        VSIP_AUDIO_MODE_PTT                          = 0,
        VSIP_AUDIO_MODE_FULL_DUPLEX                  = 1,

        // serial port info
        VSIP_SERIAL_PARITY_NONE                      = 'N',
        VSIP_SERIAL_PARITY_ODD                       = 'O',
        VSIP_SERIAL_PARITY_EVEN                      = 'E',
        VSIP_SERIAL_PARITY_MARK                      = 'M',
        VSIP_SERIAL_PARITY_SPACE                     = 'S',
        VSIP_SERIAL_LINE_DRIVER_NONE                 = 0,
        VSIP_SERIAL_LINE_DRIVER_RS232                = 1,
        VSIP_SERIAL_LINE_DRIVER_RS4XX                = 2,

        // content types
        VSIP_CONTENT_TYPE_NONE                      = 0,    // Invalid content
        VSIP_CONTENT_TYPE_VSIP                      = 1,
        VSIP_CONTENT_TYPE_STREAM                    = 2,
        VSIP_CONTENT_TYPE_VSIP_SSL_CLIENT           = 3,
        VSIP_CONTENT_TYPE_VSIP_SSL_SERVER           = 4,
        VSIP_CONTENT_TYPE_STREAM_SSL_CLIENT         = 5,
        VSIP_CONTENT_TYPE_STREAM_SSL_SERVER         = 6,

        // Value type
        VSIP_VALUE_TYPE_INVALID                      = 0,
        VSIP_VALUE_TYPE_CHAR                         = 1,
        VSIP_VALUE_TYPE_SHORT                        = 2,
        VSIP_VALUE_TYPE_INT                          = 3,
        VSIP_VALUE_TYPE_STRING                       = 4,
        VSIP_VALUE_TYPE_UINT                         = 5,
        VSIP_VALUE_TYPE_GUID                         = 6,


        // Video report
        VSIP_REPORT_VIDEO_RTCP_CUSTOM                = 1,
        VSIP_REPORT_VIDEO_LOST_MACROBLOCS            = 2,

        // Command
        VSIP_COMMAND_SEND_KEYFRAME                   = 1,
        VSIP_COMMAND_PROPRIETARY                     = 2,
        VSIP_COMMAND_SET_CONNECTION_VITAL            = 3,
        /// <summary>
        /// The command codes skip 4 and 5.
        /// </summary>
        VSIP_COMMAND_KEEPALIVE                       = 6,

        // message types
        VSIP_MSG_TYPE_NULL                          = 0,

        VSIP_MSG_TYPE_D_PING_REQ                    = 1,
        VSIP_MSG_TYPE_D_PING_RESP                   = 2,
        VSIP_MSG_TYPE_IC_CAPABILITIES_REQ           = 3,
        VSIP_MSG_TYPE_IC_CAPABILITIES_RESP          = 4,
        VSIP_MSG_TYPE_MC_STARTDEVICE_REQ            = 5,
        VSIP_MSG_TYPE_MC_STOPDEVICE_REQ             = 6,
        VSIP_MSG_TYPE_MC_SETCONFIG_REQ              = 7,
        VSIP_MSG_TYPE_MC_GETCONFIG_REQ              = 8,
        VSIP_MSG_TYPE_MC_GETCONFIG_RESP             = 9,
        VSIP_MSG_TYPE_MC_SENDCOMMAND_REQ            = 10,
        VSIP_MSG_TYPE_E_NOTIFY                      = 11,
        VSIP_MSG_TYPE_E_SUBSCRIBE_REQ               = 12,
        VSIP_MSG_TYPE_ER_ERROR                      = 13,
        VSIP_MSG_TYPE_MC_SETPROPCONFIG_REQ          = 14,
        VSIP_MSG_TYPE_MC_GETPROPCONFIG_REQ          = 15,
        VSIP_MSG_TYPE_MC_GETPROPCONFIG_RESP         = 16,
        VSIP_MSG_TYPE_MC_REPORT_REQ                 = 17,
        VSIP_MSG_TYPE_MC_REPORT_NOTIFY              = 18,
        VSIP_MSG_TYPE_D_CONTENT_TYPE_SWITCH_REQ      = 19,
        VSIP_MSG_TYPE_D_CONTENT_TYPE_SWITCH_RESP     = 20,
        VSIP_MSG_TYPE_MC_STARTDEVICEEX_REQ          = 21,
        VSIP_MSG_TYPE_MC_STOPDEVICEEX_REQ           = 22,
        VSIP_MSG_TYPE_E_SUBSCRIBE_EX_REQ            = 23,
        VSIP_MSG_TYPE_MC_SENDCOMMANDEX_REQ          = 24,

        /// <summary>
        /// XML messages use 0xF0 and 0xF1 (240 and 241), well above the numbered range 1–24. New
        /// binary message types can grow upward without reaching them.
        /// </summary>
        VSIP_MSG_TYPE_XML_MSG_REQ                   = 0xF0,
        VSIP_MSG_TYPE_XML_MSG_RESP                  = 0xF1,

        // error codes
        VSIP_ERROR_CODE_SUCCESS                      = 0,
        VSIP_ERROR_CODE_FAIL                         = 1,
        VSIP_ERROR_CODE_UNKNOWNCAPABILITY            = 2,
        VSIP_ERROR_CODE_REQUIRE_SERVER               = 3,
        VSIP_ERROR_CODE_REQUIRE_CLIENT               = 4,

        // event types
        VSIP_EVENT_TYPE_INVALID                      = 0,
        VSIP_EVENT_TYPE_INPUTPIN_STATECHANGE         = 1,
        VSIP_EVENT_TYPE_VIDEOINPUT_STATECHANGE       = 2,

        // InputPin data constants
        VSIP_EVENTARG_INPUTPIN_STATEON               = 0,
        VSIP_EVENTARG_INPUTPIN_STATEOFF              = 1,

        // VideoInput data constants
        VSIP_EVENTARG_VIDEOINPUT_STATEOFF            = 0,
        VSIP_EVENTARG_VIDEOINPUT_STATEON_COLOR       = 1,
        VSIP_EVENTARG_VIDEOINPUT_STATEON_NOCOLOR     = 2,

        // Logger error levels
        VSIP_ERROR_LEVEL_ERROR                       = 0,
        VSIP_ERROR_LEVEL_WARN                        = 1,
        VSIP_ERROR_LEVEL_INFO                        = 2,
    }



    // Additional VSIP Interface definitions not defined in VSIP
    // as they are not supported by all devices
    [Serializable]
    [Guid("1AD69787-FC27-4751-9EA9-B2959FD2B9AB")]
    [ComVisible(true)]
    public enum VSIP_INTERFACE_DEFINES
    {
        /// <summary>
        /// These proprietary command codes share the values 1 and 2 with the bit masks below. Which
        /// meaning applies depends on the message that carries them.
        /// </summary>
        SS_PROPRIETARY_CMD_REBOOT                            = 1,
        SS_PROPRIETARY_CMD_SAVE_SETTINGS                     = 2,

        // Video parameters
        SS_VIDEO_CONFIG_FRAMERATE                            = (1 << 0),     /* UINT, frames per sec                                         */
        SS_VIDEO_CONFIG_BITRATE                              = (1 << 1),     /* UINT, bits per second                                        */
        SS_VIDEO_CONFIG_KEY_INTERVAL                         = (1 << 2),     /* UINT, frames between key frames                              */
        SS_VIDEO_CONFIG_COMPRESSION_FORMAT                   = (1 << 3),     /* UINT, polymorphic                                            */
        SS_VIDEO_CONFIG_MAX_QUANT                            = (1 << 4),     /* UINT, decoder may ignore                                     */
        SS_VIDEO_CONFIG_STANDARD                             = (1 << 5),     /* UINT, analog video source, PAL or NTSC                       */
        SS_VIDEO_CONFIG_BRIGHTNESS                           = (1 << 6),     /* UINT                                                         */
        SS_VIDEO_CONFIG_CONTRAST                             = (1 << 7),     /* UINT                                                         */
        SS_VIDEO_CONFIG_SATURATION                           = (1 << 8),     /* UINT                                                         */
        SS_VIDEO_CONFIG_HUE                                  = (1 << 9),     /* UINT                                                         */
        SS_VIDEO_CONFIG_SUPPORTED_RESOLUTION                 = (1 << 10),    /* UINT, see VSIP_VIDEO_FORMAT_SM4_                             */
        SS_VIDEO_CONFIG_ENHANCED_QUALITY_MODE                = (1 << 11),    /* UINT, see ENHANCED_QUALITY_MODE_                             */

        SS_VIDEO_CONFIG_RATE_CONTROL                         = (1 << 16),    /* UINT                                                         */
        SS_VIDEO_CONFIG_INPUT_FILTER                         = (1 << 17),    /* UINT                                                         */
        SS_VIDEO_CONFIG_ENERGY_FREQUENCY                     = (1 << 18),    /* UINT                                                         */
        SS_VIDEO_CONFIG_MIN_QUANT                            = (1 << 19),    /* UINT, decoder may ignore                                     */
        SS_VIDEO_CONFIG_NETWORK_MAX_BIT_RATE                 = (1 << 20),    /* UINT                                                         */
        /// <summary>
        /// 0x1FFFFF sets bits 0–20. This covers every defined video bit up to NETWORK_MAX_BIT_RATE,
        /// and also the unassigned bits 12–15. A new bit above 20 is not included unless this value
        /// is widened.
        /// </summary>
        SS_VIDEO_CONFIG_ALL                                  = 0x1FFFFF,

        // Audio parameters
        SS_AUDIO_CONFIG_PITCH                                = (1 << 0),     /* UINT                                                         */
        SS_AUDIO_CONFIG_VOLUME                               = (1 << 1),     /* UINT                                                         */
        SS_AUDIO_CONFIG_INPUT_TYPE                           = (1 << 2),     /* UINT                                                         */
        SS_AUDIO_CONFIG_COMPRESSION_FORMAT                   = (1 << 3),     /* UINT, polymorphic                                            */
        SS_AUDIO_CONFIG_SAMPLE_RATE                          = (1 << 4),     /* UINT                                                         */
        SS_AUDIO_CONFIG_SAMPLE_BITS                          = (1 << 5),     /* UINT                                                         */
        SS_AUDIO_CONFIG_NUM_CHANNELS                         = (1 << 6),     /* UINT                                                         */
        SS_AUDIO_CONFIG_AUDIO_GAIN_DB                        = (1 << 7),     /* UINT, Pencil Wireless only                                   */
        SS_AUDIO_CONFIG_AUDIO_BIAS_STATE                     = (1 << 9),     /* UINT, Pencil Wireless only                                   */
        SS_AUDIO_CONFIG_AUDIO_BIAS_VOLT                      = (1 << 10),    /* UINT, Pencil Wireless only                                   */
        SS_AUDIO_CONFIG_AUDIO_MODE                           = (1 << 12),    /* UINT, Pencil Wireless only                                   */
        /// <summary>
        /// 0xFFFF sets bits 0–15. This covers every defined audio bit up to AUDIO_MODE (bit 12),
        /// and also the unassigned bits 8, 11 and 13–15.
        /// </summary>
        SS_AUDIO_CONFIG_ALL                                  = 0xFFFF,

        // Serial port parameters
        SS_SERIAL_CONFIG_PORT_BAUD_RATE                      = (1 << 0),     /* UINT                                                         */
        SS_SERIAL_CONFIG_PORT_LINE_DRIVER                    = (1 << 1),     /* UINT                                                         */

        /// <summary>
        /// These are full 32-bit property identifiers, used in the property configuration messages.
        /// They are not masks, and their low bits carry no selector meaning.
        /// </summary>
        VIDEO_ENCODER_STREAMING_PROTOCOL                     = 0x30040010,   /* UINT, possible values: 0 - UDP, 1 - TCP, 2 - RTSP/UDP 3 - RTSP/TCP */
        VIDEO_ENCODER_INPUT_FILTER                           = 0x3004001e,   /* UINT, possible values: 0 - None, 1 - Low, 2 - Medium, 3 - High      */
        VIDEO_ENCODER_ENCODE_MODE                            = 0x3004002b,   /* UINT, possible values: 0 - H.263, 1 - MPEG4                          */
        VIDEO_ENCODER_RATE_CONTROL                           = 0x30040029,   /* UINT, possible values: 0 - CFR, 1 - ACBR 2 - CBR 3 - CSR 4 - LSR     */
        VIDEO_ENCODER_DESTINATION                            = 0x30040006,   /* STRING (text pair of destination IP address and port number)         */
        SYSCFG_VSIP_PASSKEY_VERIFY                           = 0x500f001c,   /* String: Authentication element: AgentName (Default: Admin)           */

        VIDEO_ENCODER_INITIAL_STREAMING_STATE                = 0x3004000a,   /* UINT, possible values: 0 - Off, 1 - On                               */

        VIDEO_DECODER_CONNECTION_TYPE                        = 0x30120010,   /* UINT, possible values: 0 - Unicast, 1 - Multicast                    */
        VIDEO_DECODER_TRANSPORT_PROTOCOL                     = 0x30120013,   /* UINT, possible values: 1 - TCP, 0 - UDP                              */
        VIDEO_DECODER_SOURCE                                 = 0x30120006,   /* UINT, possible values: 0...7                                         */
        VIDEO_DECODER_INITIAL_STREAMING_STATE                = 0x30120009,   /* UINT, possible values: 0 - Off, 1 - On                               */

        // Video Encoder Property Parameters
        SS_PROP_VIDEO_CONFIG_ENCODER_ALL                     = 0xff,
        SS_PROP_VIDEO_CONFIG_STREAMING_PROTOCOL              = (1 << 0),
        SS_PROP_VIDEO_CONFIG_INPUT_FILTER                    = (1 << 1),
        SS_PROP_VIDEO_CONFIG_RATE_CONTROL                    = (1 << 2),
        SS_PROP_VIDEO_CONFIG_ENCODER_DESTINATION             = (1 << 4),
        SS_PROP_VIDEO_CONFIG_ENCODER_INITIAL_STREAMING_STATE = (1 << 5),

        // Video Decoder Property Parameters
        SS_PROP_VIDEO_CONFIG_DECODER_ALL                     = 0xff00,
        SS_PROP_VIDEO_CONFIG_DECODER_CONNECTION_TYPE         = (1 << 8),
        SS_PROP_VIDEO_CONFIG_DECODER_SOURCE                  = (1 << 9),
        SS_PROP_VIDEO_CONFIG_DECODER_INITIAL_STREAMING_STATE = (1 << 10),
        SS_PROP_VIDEO_CONFIG_DECODER_TRANSPORT_PROTOCOL      = (1 << 11),

        // All Video Encoder and Decoder Property Parameters
        SS_PROP_VIDEO_CONFIG_ALL                             = 0xffff,

        // Input Filters
        INPUT_FILTER_AUTO                                    = -1,
        INPUT_FILTER_NONE                                    = 0,
        INPUT_FILTER_LOW                                     = 1,
        INPUT_FILTER_MEDIUM                                  = 2,
        INPUT_FILTER_HIGH                                    = 3,

        // Rate Control
        RATE_CONTROL_CFR                                     = 0,
        RATE_CONTROL_ACBR                                    = 1,
        RATE_CONTROL_CBR                                     = 2,
        RATE_CONTROL_CSR                                     = 3,
        RATE_CONTROL_LSR                                     = 4,

        // Enhanced Quality Mode
        ENHANCED_QUALITY_MODE_ENHANCED                       = 1 << 0,       // Enable quality settings
        ENHANCED_QUALITY_MODE_NORMAL                         = 1 << 1,       // Disable quality settings

        // Video data type
        VSIP_VIDEO_FORMAT_SM4_QCIF                           = (1 << 0),     /* QCIF (176 x 144) supported                       */
        VSIP_VIDEO_FORMAT_SM4_2CIF                           = (1 << 1),     /* 2CIF (704 x 144) supported                       */
        VSIP_VIDEO_FORMAT_SM4_CIF                            = (1 << 2),     /* CIF (352 x 288) supported                        */
        VSIP_VIDEO_FORMAT_SM4_HALFD1                         = (1 << 3),     /* half D1 (704 x 288) supported                    */
        VSIP_VIDEO_FORMAT_SM4_CUSTOM                         = (1 << 4),     /* custom resolution supported                      */
        VSIP_VIDEO_FORMAT_SM4_4CIF                           = (1 << 7),     /* 4CIF (704 x 576) supported                       */
        VSIP_VIDEO_FORMAT_SM4_480LINES                       = (1 << 8),     /* 640 x 480 supported                              */
        VSIP_VIDEO_FORMAT_SM4_2CIFH                          = (1 << 9),     /* 2CIFH (704 x 144) supported                      */
        VSIP_VIDEO_FORMAT_SM4_VGA                            = (1 << 10),    /* VGA supported                                    */
        VSIP_VIDEO_FORMAT_SM4_SXGA                           = (1 << 11),    /* SXGA supported                                   */
        VSIP_VIDEO_FORMAT_SM4_UXGA                           = (1 << 12),    /* UXGA supported                                   */
        VSIP_VIDEO_FORMAT_SM4_QXGA                           = (1 << 13),    /* QXGA supported                                   */
        VSIP_VIDEO_FORMAT_SM4_D1                             = (1 << 14),    /* D1 supported                                     */

        // Connection Types
        SMARTSIGHT_SOCKET_BASE                               = 30100,
        SMARTSIGHT_HOSTTOHOST_SOCKET_BASE                    = 30200,
        /// <summary>
        /// -1 is a sentinel, not a real port. Cast to an unsigned type it becomes 0xFFFFFFFF, so
        /// check for it before using the value as a port.
        /// </summary>
        DEFAULT_PORT                                         = -1,

        // Default timeout in milliseconds
        DEFAULT_TIMEOUT                                      = -1,
    }
}
