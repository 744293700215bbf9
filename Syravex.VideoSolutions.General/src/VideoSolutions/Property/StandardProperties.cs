/*
 * Defines text-backed identifiers for device properties, and the text values those properties can
 * take, across video, audio, serial, network, time, contact, relay, tampering and motion settings.
 * StandardProperties groups PropertyDefId fields into nested per-device classes, and every field
 * is built by passing a literal through the internal factory method, which forwards to
 * PropertyDefId.CreateNew. StandardPropertyValues groups accepted values the same way, mostly as
 * string constants, with two enums and one integer constant. At the point of use both sides are
 * plain text: an id converts to its string implicitly, and a value is a compile-time string
 * literal.
 */
namespace Syravex.VideoSolutions.Property
{
    using System;
    using System.Xml.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
	/// <summary>
	/// Wraps one id string. The private constructor is the only code that writes m_id, so a value
	/// keeps its text once it is built. The struct declares no parameterless constructor, so
	/// default(PropertyDefId), or a field that was never assigned, holds a null m_id. As a value
	/// type without its own Equals, two instances compare equal under Equals when their wrapped
	/// strings are equal.
	/// </summary>
	[System.Serializable]
    public struct PropertyDefId
    {
		/// <summary>
		/// Its text matches the name of the internal factory method in StandardProperties, so
		/// renaming that method leaves this string out of step with it. Because it is static
		/// readonly rather than const, it is read at run time and not copied into other assemblies.
		/// </summary>
		public static readonly string GENERATE_ID_METHOD = "GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB";
        #region Private Data

        /// <summary>
        /// For every predefined id in StandardProperties this text equals the name of the field
        /// that holds it. For example, VideoInput_Hue carries "VideoInput_Hue".
        /// </summary>
        private string m_id;

        #endregion Private Data

        #region Constructors

        /// <summary>
        /// Private, so code outside the struct cannot pass text in with new PropertyDefId(text). It
        /// can only obtain ids from CreateNew, from the predefined fields, or as default values
        /// with null text.
        /// </summary>
        private PropertyDefId(string id)
        {
            m_id = id;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Returns the raw id text with no formatting. String concatenation therefore yields
        /// exactly the key: "" + StandardProperties.VideoEncoder.VideoEncoder_BitRate gives
        /// "VideoEncoder_BitRate".
        /// </summary>
        public override string ToString()
        {
            return m_id;
        }

        /// <summary>
        /// Lets an id be passed wherever a string is expected, without a cast. The conversion only
        /// goes one way: no conversion from string back to PropertyDefId exists, so arbitrary text
        /// never becomes an id implicitly.
        /// </summary>
        public static implicit operator string(PropertyDefId propIdObj)
        {
            return propIdObj.ToString();
        }

        #endregion Public Methods

        /// <summary>
        /// Internal, so only code in the same assembly can create ids from text. It accepts any
        /// text, including null or text already used by another id, with no check. Ids are
        /// therefore distinct only when callers pass distinct names.
        /// </summary>
        internal static PropertyDefId CreateNew(string id)
        {
            return new PropertyDefId(id);
        }
		 
    }
    /// <summary>
    /// Root of the id catalogue. The private constructor prevents instances, so the class serves
    /// only to hold the factory method and the nested per-device classes.
    /// </summary>
    public class StandardProperties
    {
		private StandardProperties()
        {
        }

        /// <summary>
        /// Every field initializer below calls this method with a literal equal to the field's own
        /// name. It adds nothing to CreateNew and simply returns the new value.
        /// </summary>
        internal static PropertyDefId GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB(string id)
        {
             return PropertyDefId.CreateNew(id);
        }
		
        #region ServiceGenerator
        /// <summary>
        /// Ids for connection retry and timing settings; the names give no units. Each nested class
        /// fills its static fields from their initializers before any of those fields is first
        /// read, so all readers in the process see the same values.
        /// </summary>
        public class ServiceGenerator
        {
            private ServiceGenerator()
            {
            }

              public static PropertyDefId ServiceGenerator_RequestInterval = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceGenerator_RequestInterval");

              public static PropertyDefId ServiceGenerator_ConnectionTimeOut = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceGenerator_ConnectionTimeOut");

              public static PropertyDefId ServiceGenerator_MaxConnectionTry = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceGenerator_MaxConnectionTry");
        }

        #endregion ServiceGenerator

        #region ServiceRepresentative

        /// <summary>
        /// Ids for a device's identity and clock settings. Every text here keeps the
        /// ServiceRepresentative_ prefix, which keeps it distinct from ids with the same suffix in
        /// other groups.
        /// </summary>
        public class ServiceRepresentative
        {
            private ServiceRepresentative()
            {
            }

          
            public static PropertyDefId ServiceRepresentative_ProductName = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_ProductName");
            
            public static PropertyDefId ServiceRepresentative_ProductType = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_ProductType");

            public static PropertyDefId ServiceRepresentative_ProductVersion = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_ProductVersion");

            public static PropertyDefId ServiceRepresentative_Manufacturer = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_Manufacturer");

            public static PropertyDefId ServiceRepresentative_Country = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_Country");

            /// <summary>
            /// CurrentTime and LocalTime are separate ids with different texts, so they act as
            /// separate keys even though the names are close.
            /// </summary>
            public static PropertyDefId ServiceRepresentative_CurrentTime = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_CurrentTime");

            public static PropertyDefId ServiceRepresentative_LocalTime = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_LocalTime");

            public static PropertyDefId ServiceRepresentative_GMTOffset = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_GMTOffset");

            public static PropertyDefId ServiceRepresentative_DSTEnabled = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_DSTEnabled");

            public static PropertyDefId ServiceRepresentative_TimeZone = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_TimeZone");

            /// <summary>
            /// Distinct from ServiceRepresentative_TimeZone: the texts differ by the Supported
            /// prefix, so the two do not collide.
            /// </summary>
            public static PropertyDefId ServiceRepresentative_SupportedTimeZone = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("ServiceRepresentative_SupportedTimeZone");
        }
        #endregion ServiceRepresentative

        #region VideoInput
        /// <summary>
        /// Picture adjustment and video standard ids for an input. Only the Standard id has a value
        /// class of the same name under StandardPropertyValues.VideoInput; the adjustment ids have
        /// no text constants there.
        /// </summary>
        public class VideoInput
        {
            private VideoInput()
            {
            }

            public static PropertyDefId VideoInput_Standard = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoInput_Standard");

            public static PropertyDefId VideoInput_Brightness = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoInput_Brightness");

            public static PropertyDefId VideoInput_Hue = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoInput_Hue");

            public static PropertyDefId VideoInput_Saturation = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoInput_Saturation");

            public static PropertyDefId VideoInput_Contrast = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoInput_Contrast");

        }
        #endregion VideoInput

        #region VideoEncoder
        /// <summary>
        /// The largest id group. StandardPropertyValues.VideoEncoder has value classes named
        /// Resolution, CompressionMode, InputState, FrameRate, FrameRateControl,
        /// VideoRateControlMode and InputFilterMode, which match ids below once the prefix is
        /// dropped.
        /// </summary>
        public class VideoEncoder
        {
            private VideoEncoder()
            {
            }

          
            /// <summary>
            /// Separate from VideoEncoder_VideoResolution two fields down. The texts differ, so the
            /// two are different keys and are never equal under Equals.
            /// </summary>
            public static PropertyDefId VideoEncoder_Resolution = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_Resolution");

            public static PropertyDefId VideoEncoder_VideoResolution = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_VideoResolution");

            public static PropertyDefId VideoEncoder_CompressionMode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_CompressionMode");

            public static PropertyDefId VideoEncoder_Codec = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_Codec");

            public static PropertyDefId VideoEncoder_FrameRate = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_FrameRate");

            public static PropertyDefId VideoEncoder_BitRate = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_BitRate");

            public static PropertyDefId VideoEncoder_MaxCompression = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_MaxCompression");

            public static PropertyDefId VideoEncoder_MinCompression = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_MinCompression");

            public static PropertyDefId VideoEncoder_CompressionQuality = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_CompressionQuality");

            /// <summary>
            /// Unlike its neighbours, this field's name and text have no VideoEncoder_ prefix; the
            /// text is "VideoRateControlMode". That text is also the name of a value class under
            /// StandardPropertyValues.VideoEncoder.
            /// </summary>
            public static PropertyDefId VideoRateControlMode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoRateControlMode");

            /// <summary>
            /// Its value set is declared as the InputFilterMode enum, not as string constants like
            /// the other encoder values.
            /// </summary>
            public static PropertyDefId VideoEncoder_InputFilterMode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_InputFilterMode");

            public static PropertyDefId VideoEncoder_InputState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_InputState");

            public static PropertyDefId VideoEncoder_KeyFrameInterval = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_KeyFrameInterval");
           
            public static PropertyDefId VideoEncoder_CapacityRating = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_CapacityRating");

            public static PropertyDefId VideoEncoder_MaxBitRate = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_MaxBitRate");

            public static PropertyDefId VideoEncoder_FrameRateControl = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_FrameRateControl");

            public static PropertyDefId VideoEncoder_TargetFileSize = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_TargetFileSize");

            public static PropertyDefId VideoEncoder_VfsQuality = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_VfsQuality");

            public static PropertyDefId VideoEncoder_LiveSameAsRecording = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_LiveSameAsRecording");

            public static PropertyDefId VideoEncoder_MotionDetectionSupported = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_MotionDetectionSupported");

            public static PropertyDefId VideoEncoder_MotionDetectionMapState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_MotionDetectionMapState");

            public static PropertyDefId VideoEncoder_InterFramePeakLatency = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoEncoder_InterFramePeakLatency");
        }
        #endregion VideoEncoder

        #region PanTiltZoom
        /// <summary>
        /// Declares no ids, only a private constructor, so the class has no members that can be
        /// referenced.
        /// </summary>
        public class PanTiltZoom
        {
            private PanTiltZoom()
            {
            }

        }
        #endregion PanTiltZoom

        #region VideoOutput
        /// <summary>
        /// Repeats the VideoInput ids with a VideoOutput_ prefix. Input and output settings of the
        /// same kind are therefore different keys, for example "VideoInput_Brightness" and
        /// "VideoOutput_Brightness".
        /// </summary>
        public class VideoOutput
        {
            private VideoOutput()
            {
            }

            public static PropertyDefId VideoOutput_Standard = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoOutput_Standard");

            public static PropertyDefId VideoOutput_Brightness = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoOutput_Brightness");

            public static PropertyDefId VideoOutput_Hue = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoOutput_Hue");

            public static PropertyDefId VideoOutput_Saturation = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoOutput_Saturation");

            public static PropertyDefId VideoOutput_Contrast = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("VideoOutput_Contrast");

        }
        #endregion VideoOutput

        #region VideoDecoder
        /// <summary>
        /// Like PanTiltZoom, it holds nothing but a private constructor.
        /// </summary>
        public class VideoDecoder
        {
            private VideoDecoder()
            {
            }

        }
        #endregion VideoDecoder

       #region SerialPort
        /// <summary>
        /// Serial line ids. StandardPropertyValues.SerialPort has value classes named BitRate,
        /// StopBits, DataBits and Parity, which match four of the five ids here once the prefix is
        /// dropped.
        /// </summary>
        public class SerialPort
        {
            private SerialPort()
            {
            }

            public static PropertyDefId SerialPort_BitRate = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("SerialPort_BitRate");

            public static PropertyDefId SerialPort_StopBits = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("SerialPort_StopBits");

            public static PropertyDefId SerialPort_DataBits = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("SerialPort_DataBits");

            public static PropertyDefId SerialPort_FilteringFrequencyInMs = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("SerialPort_FilteringFrequencyInMs");

            public static PropertyDefId SerialPort_Parity = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("SerialPort_Parity");


        }
        #endregion SerialPort

        #region NetworkInterface
        /// <summary>
        /// Addressing ids for a network interface. The DHCP state texts sit under
        /// StandardPropertyValues.NetwokrInterface, whose spelling differs from this class name, so
        /// code that looks up values must use that spelling.
        /// </summary>
        public class NetworkInterface
        {
            private NetworkInterface()
            {
            }

            public static PropertyDefId NetworkInterface_MACAddress = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_MACAddress");

            public static PropertyDefId NetworkInterface_IPAddress = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_IPAddress");

            public static PropertyDefId NetworkInterface_SubnetMask = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_SubnetMask");

            public static PropertyDefId NetworkInterface_DNSName = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_DNSName");

            public static PropertyDefId NetworkInterface_PrimaryDNS = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_PrimaryDNS");

            public static PropertyDefId NetworkInterface_SecondaryDNS = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_SecondaryDNS");

            public static PropertyDefId NetworkInterface_Gateway = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_Gateway");

            public static PropertyDefId NetworkInterface_DHCPAddress = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_DHCPAddress");

            public static PropertyDefId NetworkInterface_DHCPState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NetworkInterface_DHCPState");
        }
        #endregion NetworkInterface

        #region NTPClient
        /// <summary>
        /// Address, port and on/off state ids for the time client. FTPServer and HTTPServer below
        /// repeat the same three-id pattern with their own prefixes, so "NTPClient_Port",
        /// "FTPServer_Port" and "HTTPServer_Port" are three separate keys.
        /// </summary>
        public class NTPClient
        {
            private NTPClient()
            {
            }

            public static PropertyDefId NTPClient_IPAddress = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NTPClient_IPAddress");

            public static PropertyDefId NTPClient_Port = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NTPClient_Port");

            public static PropertyDefId NTPClient_State = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("NTPClient_State");
        }
        #endregion NTPClient

        #region FTPServer
        /// <summary>
        /// Same pattern as NTPClient. Its State id has a value class of the same name under
        /// StandardPropertyValues.FTPServer.
        /// </summary>
        public class FTPServer
        {
            private FTPServer()
            {
            }

            public static PropertyDefId FTPServer_IPAddress = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("FTPServer_IPAddress");

            public static PropertyDefId FTPServer_Port = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("FTPServer_Port");

            public static PropertyDefId FTPServer_State = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("FTPServer_State");
        }
        #endregion FTPServer

        #region HTTPServer
        /// <summary>
        /// Same pattern again. Its value class StandardPropertyValues.HTTPServer.State holds only
        /// the upper-case ENABLED/DISABLED pair.
        /// </summary>
        public class HTTPServer
        {
            private HTTPServer()
            {
            }

            public static PropertyDefId HTTPServer_IPAddress = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("HTTPServer_IPAddress");

            public static PropertyDefId HTTPServer_Port = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("HTTPServer_Port");

            public static PropertyDefId HTTPServer_State = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("HTTPServer_State");
        }
        #endregion HTTPServer

        #region InputDryContact
        /// <summary>
        /// Three ids for each contact. The related value classes under
        /// StandardPropertyValues.InputDryContact are named PhysicalContactState,
        /// LogicalContactState and NormalState, so only the last matches its id's suffix exactly.
        /// </summary>
        public class InputDryContact
        {
            private InputDryContact()
            {
            }

            public static PropertyDefId InputDryContact_PhysicalState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("InputDryContact_PhysicalState");

            public static PropertyDefId InputDryContact_LogicalState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("InputDryContact_LogicalState");

            public static PropertyDefId InputDryContact_NormalState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("InputDryContact_NormalState");
        }
        #endregion InputDryContact

        #region OutputRelay
        /// <summary>
        /// The same three-id pattern as InputDryContact. The value classes under
        /// StandardPropertyValues.OutputRelay are named TriggerPhysicalState, TriggerLogicalState
        /// and NormalState.
        /// </summary>
        public class OutputRelay
        {
            private OutputRelay()
            {
            }

            public static PropertyDefId OutputRelay_PhysicalState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("OutputRelay_PhysicalState");

            public static PropertyDefId OutputRelay_LogicalState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("OutputRelay_LogicalState");

            public static PropertyDefId OutputRelay_NormalState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("OutputRelay_NormalState");
        }
        #endregion OutputRelay
 
        #region AudioEncoder
        /// <summary>
        /// Holds a single id, whose text has no AudioEncoder_ prefix.
        /// </summary>
        public class AudioEncoder
        {
			private AudioEncoder()
			{
			}

            /// <summary>
            /// The text "Audio_CompressionMode" is identical to AudioDecoder.Audio_CompressionMode.
            /// The two ids are equal under Equals and convert to the same string, so anything keyed
            /// by id text sees a single key for both.
            /// </summary>
            public static PropertyDefId Audio_CompressionMode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("Audio_CompressionMode");
        }
        #endregion AudioEncoder

        #region AudioDecoder
        /// <summary>
        /// Mirrors AudioEncoder, with one id of the same text.
        /// </summary>
        public class AudioDecoder
        {
			private AudioDecoder()
			{
			}

            /// <summary>
            /// Same text as the AudioEncoder id. The only compression value constants, PCM, ULAW,
            /// ALAW and GSM, are declared under StandardPropertyValues.AudioEncoder.
            /// </summary>
            public static PropertyDefId Audio_CompressionMode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("Audio_CompressionMode");
        }
        #endregion AudioDecoder

        #region AudioInput
        /// <summary>
        /// Mixes ids with the AudioInput_ prefix and two unprefixed ones, Audio_Mode and
        /// Audio_Gain, whose texts also appear in AudioOutput.
        /// </summary>
        public class AudioInput
        {
			private AudioInput()
			{
			}

            public static PropertyDefId AudioInput_InputType = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_InputType");

            /// <summary>
            /// Converts to "Audio_Mode", the same string as AudioOutput.Audio_Mode, so input and
            /// output mode cannot be told apart by text.
            /// </summary>
            public static PropertyDefId Audio_Mode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("Audio_Mode");

            public static PropertyDefId AudioInput_Mute = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_Mute");

            /// <summary>
            /// Same text as AudioOutput.Audio_Gain, so the same single-key rule applies.
            /// </summary>
            public static PropertyDefId Audio_Gain = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("Audio_Gain");

            public static PropertyDefId AudioInput_Bias = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_Bias");

            public static PropertyDefId AudioInput_BiasState = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_BiasState");

            public static PropertyDefId AudioInput_SamplingRate = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_SamplingRate");

            /// <summary>
            /// A separate key from AudioInput_SamplingRate. The sampling rate value classes under
            /// StandardPropertyValues.AudioInput.SamplingRate use a Name and Description pair, not
            /// single constants.
            /// </summary>
            public static PropertyDefId AudioInput_SupportedSamplingRate = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_SupportedSamplingRate");

            public static PropertyDefId AudioInput_SampleSize = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_SampleSize");

            public static PropertyDefId AudioInput_Channels = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_Channels");

            public static PropertyDefId AudioInput_Group = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("AudioInput_Group");
        }
        #endregion AudioInput

        #region AudioOutput
        /// <summary>
        /// Contains only the two shared ids. Both convert to the same strings as their AudioInput
        /// namesakes, "Audio_Mode" and "Audio_Gain".
        /// </summary>
        public class AudioOutput
        {
			private AudioOutput()
			{
			}

            public static PropertyDefId Audio_Mode = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("Audio_Mode");

            public static PropertyDefId Audio_Gain = StandardProperties.GenerateId_A8DE9593E351425dA4CB4C18BE4DF6FB("Audio_Gain");

        }
        #endregion AudioOutput

    }

    /// <summary>
    /// Catalogue of accepted value texts. Unlike StandardProperties, its constructor is public, but
    /// it has no instance members, so an instance carries nothing. The values are const, so the
    /// compiler copies each literal into the code that uses it, and a changed literal takes effect
    /// in another assembly only after that assembly is rebuilt.
    /// </summary>
    public class StandardPropertyValues
    {
        public StandardPropertyValues()
        {            
        }

        /// <summary>
        /// A general Yes/No/NA set. C# string == compares ordinally, so "yes" or "YES" does not
        /// match Yes.
        /// </summary>
        public class State
        {
            public const string Yes = "Yes";

            public const string No = "No";

            public const string NA = "NA";

            private State()
            { 
            }
        }


        #region VideoInput
        public class VideoInput
        {
            private VideoInput()
            {            
            }

           
            #region Standard
            /// <summary>
            /// The e prefix appears only in the constant names, not in the text: eNTSC is "NTSC".
            /// VideoOutput.Standard stores the same two texts under names without the prefix.
            /// </summary>
            public class Standard
            {
                public const string eNTSC = "NTSC";
                public const string ePAL = "PAL";

                private Standard() { }
            }
            #endregion Standard
        }
        
        #endregion VideoInput

        #region VideoEncoder
        /// <summary>
        /// Value sets for the encoder ids, plus EnhancedQualityMode, which has no id of a matching
        /// name in StandardProperties.VideoEncoder.
        /// </summary>
        public class VideoEncoder
        {
            private VideoEncoder()
            {            
            }

            #region Resolution
            /// <summary>
            /// The constant names spell out a pixel size, but the stored text is a short label, and
            /// only the label reaches other code. For example, eHiRes1280x720 compares equal to
            /// "HD720", not to "1280x720". The first five constants, QCIF through D1, carry only
            /// label names.
            /// </summary>
            public class Resolution
            {
                public const string eQCIF = "QCIF";
                public const string eCIF = "CIF";
                public const string e2CIF = "2CIF";
                public const string e4CIF = "4CIF";
                public const string eD1 = "D1";
               
                public const string eVGA = "VGA";
                public const string eHiRes1280x1024 = "SXGA";
                public const string eHiRes1280x720 = "HD720";
                public const string eHiRes1600x1200 = "UXGA";
                public const string eHiRes1920x1200 = "WUXGA";
                public const string eHiRes2048x1536 = "QXGA";
                public const string eHiRes2560x1600 = "WQXGA";
                public const string eHiRes854x480 = "WVGA";
                public const string eHiRes800x600 = "SVGA";
                public const string eHiRes1024x600 = "WSVGA";
                public const string eHiRes1024x768 = "XGA";
                public const string eHiRes1280x800 = "WXGA";
                public const string eHiRes1680x1050 = "WSXGA";
                public const string eHiRes1920x1080 = "HD1080";
                /// <summary>
                /// This constant and eHiRes3648x2752 store megapixel labels rather than letter
                /// codes. 2560 × 1920 is 4,915,200 pixels, stored as "5MP", and 3648 × 2752 is
                /// 10,039,296 pixels, stored as "10MP".
                /// </summary>
                public const string eHiRes2560x1920 = "5MP";
                public const string eHiRes2560x2048 = "QSXGA";
                public const string eHiRes3648x2752 = "10MP";

				private Resolution() { }
            }
            #endregion Resolution

            #region CompressionMode
            /// <summary>
            /// Codec texts have no separators, so "H264" matches and "H.264" or "H-264" does not.
            /// </summary>
            public class CompressionMode
            {
                public const string eMPEG4 = "MPEG4";
                public const string eSM4 = "SM4";
                public const string eMJPEG = "MJPEG";
                public const string eH264 = "H264";
                public const string eH265 = "H265";
				private CompressionMode() { }
            }
            #endregion CompressionMode

            #region InputState
            /// <summary>
            /// The texts contain spaces and a slash, for example "B/W video detected", so a match
            /// needs the whole phrase with the same case.
            /// </summary>
            public class InputState
            {
                public const string eUnknown = "Unknown";
                public const string eNoVideo = "No video detected";
                public const string eColorVideo = "Color video detected";
                public const string eBlackWhiteVideo = "B/W video detected";

				private InputState() { }
            }
            #endregion InputState

            #region FrameRate
            /// <summary>
            /// Holds separate rate sets per video standard, and their values differ. The class
            /// itself holds only the private constructor and the two nested sets.
            /// </summary>
            public class FrameRate
            {
				private FrameRate() { }
                
                #region NTSC
                /// <summary>
                /// Each value equals 30 divided by a whole number: 30/8 = 3.75, 30/4 = 7.5, 30/2 =
                /// 15. The names replace the decimal point with an underscore, so e3_75 is "3.75".
                /// </summary>
                public class NTSC
                {
                    public const string e1 = "1";
                    public const string e2 = "2";
                    public const string e3 = "3";
                    public const string e3_75 = "3.75";
                    public const string e5 = "5";
                    public const string e6 = "6";
                    public const string e7_5 = "7.5";
                    public const string e10 = "10";
                    public const string e15 = "15";
                    public const string e30 = "30";

					private NTSC() { }
                }
                #endregion NTSC

                #region PAL
                /// <summary>
                /// Each value equals 25 divided by a whole number. Quotients that do not end are
                /// cut, not rounded, to two decimals: 25/6 = 4.1666… is stored as "4.16", 25/3 =
                /// 8.333… as "8.33", and 25/12 = 2.0833… as "2.08", while 25/8 is exactly "3.125".
                /// Since these are text, "4.17" or "8.333" will not match.
                /// </summary>
                public class PAL
                {
                    public const string e1 = "1";
                    public const string e2_08 = "2.08";
                    public const string e3_125 = "3.125";
                    public const string e4_16 = "4.16";
                    public const string e5 = "5";
                    public const string e6_25 = "6.25";
                    public const string e8_33 = "8.33";
                    public const string e12_5 = "12.5";
                    public const string e25 = "25";

					private PAL() { }
                }
                #endregion PAL
            }
            #endregion FrameRate
       
            #region FrameRateControl
            /// <summary>
            /// Two mode texts, each written with spaces and capitalised words.
            /// </summary>
            public class FrameRateControl
            {
                public const string ConstantFileSize  = "Constant File Size";
                public const string VariableFileSize = "Variable File Size";

				private FrameRateControl() { }
            }            
            #endregion FrameRateControl
       
            #region VideoRateControlMode
            /// <summary>
            /// Five rate-control texts. The class name equals the text of the unprefixed
            /// VideoRateControlMode id in StandardProperties.VideoEncoder.
            /// </summary>
            public class VideoRateControlMode
            {
                public const string ConstantFrameRate = "Constant Frame Rate";
                public const string AdvancedConstantBitRate = "Advanced Constant Bit Rate";
                public const string ConstantBitRate = "Constant Bit Rate";
                public const string LongAndShortTermRate = "Long And Short Term Rate";
                public const string ConstantStorageRate = "Constant Storage Rate";
				private VideoRateControlMode() { }
            }
            #endregion VideoRateControlMode

            #region EnhancedQualityMode
            /// <summary>
            /// Holds the Normal and Enhanced texts.
            /// </summary>
            public class EnhancedQualityMode
            {
                public const string Normal = "Normal";
                public const string Enhanced = "Enhanced";
				private EnhancedQualityMode() { }
            }
            #endregion EnhancedQualityMode
            
            #region InputFilterMode
            /// <summary>
            /// The numbers are explicit, so NONE through HIGH keep the values 0 to 3 even if the
            /// members are reordered. Casting an int such as 4 to this enum succeeds without error
            /// and yields an unnamed value, so the type alone does not limit input to these four.
            /// </summary>
            public enum InputFilterMode
            {
                NONE = 0,
                LOW = 1,
                MEDIUM = 2,
                HIGH = 3
            }
            #endregion InputFilterMode
        }
        
        #endregion VideoEncoder

        #region VideoOutput
        public class VideoOutput
        {
            private VideoOutput()
            {            
            }

            #region Standard
            /// <summary>
            /// Same texts as VideoInput.Standard, "NTSC" and "PAL", but the constant names here
            /// have no e prefix.
            /// </summary>
            public class Standard
            {
                public const string NTSC = "NTSC";
                public const string PAL = "PAL";

                private Standard() { }
            }
            #endregion Standard

            #region StarveMode
            /// <summary>
            /// The texts differ in case from one another: "Color bar" uses a lower-case bar, while
            /// "Fixed Color Bar" does not. An exact comparison must keep each one as written.
            /// </summary>
            public class StarveMode
            {
                public const string ColorBar = "Color bar";
                public const string LastImage = "Last image";
                public const string Black = "Black";
                public const string White = "White";
                public const string FixedColorBar = "Fixed Color Bar";
                public const string ScreenSaver = "Screen Saver";

				private StarveMode() { }
            }
            #endregion StarveMode 
        }
        #endregion VideoOutput 

        #region SerialPort
        public class SerialPort
        {
            private SerialPort()
            {
            }

            #region BitRate
            /// <summary>
            /// Plain decimal digit strings with no separators. The largest, "115200", fits in an
            /// int when parsed.
            /// </summary>
            public class BitRate
            {
                public const string e110 = "110";
                public const string e300 = "300";
                public const string e1200 = "1200";
                public const string e2400 = "2400";
                public const string e4800 = "4800";
                public const string e9600 = "9600";
                public const string e19200 = "19200";
                public const string e38400 = "38400";
                public const string e57600 = "57600";
                public const string e115200 = "115200";

                private BitRate() { }
            }
            #endregion BitRate

            #region StopBits
            /// <summary>
            /// "1.5" is text, so e1_5 stays exact. Parsing it under a culture whose decimal mark is
            /// a comma reads it as 15, so a numeric parse needs the invariant culture.
            /// </summary>
            public class StopBits
            {
                public const string e1 = "1";
                public const string e1_5 = "1.5";
                public const string e2 = "2";

                private StopBits() { }
            }
            #endregion StopBits

            #region DataBits
            /// <summary>
            /// The data bit counts 5 to 8, as single-digit strings.
            /// </summary>
            public class DataBits
            {
                public const string e5 = "5";
                public const string e6 = "6";
                public const string e7 = "7";
                public const string e8 = "8";

                private DataBits() { }
            }
            #endregion DataBits

            #region Parity
            /// <summary>
            /// Five parity names, all upper case.
            /// </summary>
            public class Parity
            {
                public const string eNONE = "NONE";
                public const string eEVEN = "EVEN";
                public const string eODD = "ODD";
                public const string eMARK = "MARK";
                public const string eSPACE = "SPACE";

                private Parity() { }
            }
            #endregion Parity

            #region OperatingMode
            /// <summary>
            /// Each mode is its own nested class with a Name equal to the class name, in underscore
            /// form, and a Description in display form with a hyphen and spaces. For example,
            /// RS_485_2_wires has Name "RS_485_2_wires" and Description "RS-485 2 wires". These
            /// constructors are public.
            /// </summary>
            public class OperatingMode
            {
                public OperatingMode()
                {
                }

                #region RS422_4Wires
                public class RS_422_4_wires
                {
                    public const string Name = "RS_422_4_wires";
                    public const string Description =  "RS-422 4 wires";

					public RS_422_4_wires() { }
                }
                #endregion

                #region RS_485_4_wires
                public class RS_485_4_wires
                {
                    public const string Name = "RS_485_4_wires";
                    public const string Description = "RS-485 4 wires";

					public RS_485_4_wires() { }
                }
                #endregion

                #region RS_485_2_wires
                public class RS_485_2_wires
                {
                    public const string Name = "RS_485_2_wires";
                    public const string Description = "RS-485 2 wires";

					public RS_485_2_wires() { }
                }
                #endregion

                #region RS_232_2_wires
                public class RS_232_2_wires
                {
                    public const string Name = "RS_232_2_wires";
                    public const string Description = "RS-232 2 wires";

					public RS_232_2_wires() { }
                }
                #endregion

            }
            #endregion

        }
        #endregion SerialPort

        #region NetwokrInterface
        /// <summary>
        /// Holds only the DHCP state texts. Its name differs in spelling from
        /// StandardProperties.NetworkInterface and must be used exactly as written.
        /// </summary>
        public class NetwokrInterface
        {
            private NetwokrInterface()
            {
            }

            #region DHCPState
            public class DHCPState
            {
                public const string eENABLED = "ENABLED";
                public const string eDISABLED = "DISABLED";

                private DHCPState() { }
            }
            #endregion DHCPState
        }
        #endregion NetwokrInterface

        #region NTPClient
        public class NTPClient
        {
            private NTPClient()
            {
            }

            #region State
            /// <summary>
            /// Holds both an upper-case pair, ENABLED/DISABLED, and a capitalised pair,
            /// Enabled/Disabled. Ordinal comparison treats "ENABLED" and "Enabled" as different, so
            /// a check against one pair misses values written with the other.
            /// </summary>
            public class State
            {
                public const string eENABLED = "ENABLED";
                public const string eDISABLED = "DISABLED";

                public const string eDisabled = "Disabled";
                public const string eEnabled = "Enabled";

                private State() { }
            }
            #endregion State
        }
        #endregion NTPClient

        #region FTPServer
        public class FTPServer
        {
            private FTPServer()
            {
            }

            #region State
            /// <summary>
            /// Only the upper-case ENABLED/DISABLED pair, unlike NTPClient.State.
            /// </summary>
            public class State
            {
                public const string eENABLED = "ENABLED";
                public const string eDISABLED = "DISABLED";

                private State() { }
            }
            #endregion State
        }
        #endregion FTPServer

        #region HTTPServer
        public class HTTPServer
        {
            private HTTPServer()
            {
            }

            #region State
            public class State
            {
                public const string eENABLED = "ENABLED";
                public const string eDISABLED = "DISABLED";

                private State() { }
            }
            #endregion State
        }
        #endregion HTTPServer

        #region InputDryContact
        public class InputDryContact
        {
            private InputDryContact()
            {
            }

            #region PhysicalContactState
            /// <summary>
            /// Note the text "CLOSE", not "CLOSED". UNKNOWN is part of this set but not of
            /// NormalState below.
            /// </summary>
            public class PhysicalContactState
            {
                public const string eOPEN = "OPEN";
                public const string eCLOSE = "CLOSE";
                public const string eUNKNOWN = "UNKNOWN";

                private PhysicalContactState() { }
            }
            #endregion PhysicalContactState

            #region LogicalContactState
            /// <summary>
            /// ON/OFF/UNKNOWN texts, separate from the OPEN/CLOSE wording of the physical set.
            /// </summary>
            public class LogicalContactState
            {
                public const string eON = "ON";
                public const string eOFF = "OFF";
                public const string eUNKNOWN = "UNKNOWN";

                private LogicalContactState() { }
            }
            #endregion LogicalContactState

            #region NormalContactState
            /// <summary>
            /// Only two texts, OPEN and CLOSE, with no UNKNOWN.
            /// </summary>
            public class NormalState
            {
                public const string eOPEN = "OPEN";
                public const string eCLOSE = "CLOSE";

                private NormalState() { }
            }
            #endregion NormalContactState
        }
        #endregion InputDryContact

        #region OutputRelay
        public class OutputRelay
        {
            private OutputRelay()
            {
            }

            #region TriggerPhysicalState
            /// <summary>
            /// The same three texts as InputDryContact.PhysicalContactState, declared again under a
            /// different class name.
            /// </summary>
            public class TriggerPhysicalState
            {
                public const string eOPEN = "OPEN";
                public const string eCLOSE = "CLOSE";
                public const string eUNKNOWN = "UNKNOWN";

                private TriggerPhysicalState() { }
            }
            #endregion TriggerPhysicalState

            #region TriggerLogicalState
            /// <summary>
            /// The same texts as InputDryContact.LogicalContactState.
            /// </summary>
            public class TriggerLogicalState
            {
                public const string eON = "ON";
                public const string eOFF = "OFF";
                public const string eUNKNOWN = "UNKNOWN";

                private TriggerLogicalState() { }
            }
            #endregion TriggerLogicalState

            #region NormalState
            /// <summary>
            /// The same two texts as InputDryContact.NormalState.
            /// </summary>
            public class NormalState
            {
                public const string eOPEN = "OPEN";
                public const string eCLOSE = "CLOSE";

                private NormalState() { }
            }
            #endregion NormalState
        }
        #endregion OutputRelay

        #region AudioEncoder
        /// <summary>
        /// Public constructor, unlike most groups. Its CompressionMode is the only value set for
        /// the shared "Audio_CompressionMode" id text.
        /// </summary>
        public class AudioEncoder
        {
            public AudioEncoder()
            {
            }

            #region CompressionMode
            public class CompressionMode
            {
                public const string ePCM = "PCM";
                public const string eULAW = "ULAW";
                public const string eALAW = "ALAW";
                public const string eGSM = "GSM";
				private CompressionMode() { }
            }
            #endregion CompressionMode
        }
        #endregion AudioEncoder

        #region AudioInput
        public class AudioInput
        {
            public AudioInput()
            {
            }

            #region Mode
            /// <summary>
            /// The texts use hyphens, "FULL-DUPLEX" and "PUSH-TO-TALK", while the constant names
            /// use underscores.
            /// </summary>
            public class Mode
            {
                public const string eFULL_DUPLEX = "FULL-DUPLEX";
                public const string ePUSH_TO_TALK = "PUSH-TO-TALK";

                private Mode() { }
            }
            #endregion Mode

            #region InputType
            /// <summary>
            /// Hyphenated upper-case texts for the two input kinds.
            /// </summary>
            public class InputType
            {
                public const string eLINE_IN = "LINE-IN";
                public const string eMIC_IN = "MIC-IN";

                private InputType() { }
            }
            #endregion InputType

            #region Mute
            /// <summary>
            /// Declares no constructor, so the compiler supplies a public one; instances still hold
            /// no state.
            /// </summary>
            public class Mute
            {
                public const string eENABLED = "ENABLED";
                public const string eDISABLED = "DISABLED";
            }
            #endregion Mute

            #region SamplingRate
            /// <summary>
            /// Each rate is a nested class with a Name equal to its class name and a Description
            /// for display with a space before the unit. For example, SamplingRate_16kHz has Name
            /// "SamplingRate_16kHz" and Description "16 kHz".
            /// </summary>
            public class SamplingRate
            {
                public SamplingRate()
                {
                }

                #region _8kHz
                public class SamplingRate_8kHz
                {
                    public const string Name = "SamplingRate_8kHz";
                    public const string Description = "8 kHz";

                    public SamplingRate_8kHz() { }
                }
                #endregion

                #region _16kHz
                public class SamplingRate_16kHz
                {
                    public const string Name = "SamplingRate_16kHz";
                    public const string Description = "16 kHz";

                    public SamplingRate_16kHz() { }
                }
                #endregion

                #region _24kHz
                public class SamplingRate_24kHz
                {
                    public const string Name = "SamplingRate_24kHz";
                    public const string Description = "24 kHz";

                    public SamplingRate_24kHz() { }
                }
                #endregion
            }
            #endregion SamplingRate

            #region BiasState
            /// <summary>
            /// Like Mute, it has no declared constructor and repeats the ENABLED/DISABLED pair.
            /// </summary>
            public class BiasState
            {
                public const string eENABLED = "ENABLED";
                public const string eDISABLED = "DISABLED";
            }
            #endregion BiasState
        }
        #endregion AudioInput

        #region AudioOutput
        public class AudioOutput
        {
            public AudioOutput()
            {
            }

            #region Mode
            /// <summary>
            /// The same texts as AudioInput.Mode; they are declared again here to match the shared
            /// "Audio_Mode" id used by both groups.
            /// </summary>
            public class Mode
            {
                public const string eFULL_DUPLEX = "FULL-DUPLEX";
                public const string ePUSH_TO_TALK = "PUSH-TO-TALK";

                private Mode() { }
            }
            #endregion Mode

            #region PlayMode
            /// <summary>
            /// Capitalised texts, "Live" and "Playback", unlike the upper-case audio sets above.
            /// </summary>
            public class PlayMode
            {
                public const string eLIVE = "Live";
                public const string ePLAYBACK = "Playback";

                private PlayMode() { }
            }
            #endregion PlayMode
        }
        #endregion AudioOutput

        #region CameraTampering
        /// <summary>
        /// Value sets for camera tampering status and settings.
        /// </summary>
        public class CameraTampering
        {
            public CameraTampering()
            {
            }
            #region AlarmStatus
            /// <summary>
            /// Tampered/Normal, which differs from MotionDetection.AlarmStatus, whose texts are
            /// On/Off.
            /// </summary>
            public class AlarmStatus
            {
                public const string Tampered = "Tampered";
                public const string Normal = "Normal";

                private AlarmStatus() { }
            }
            #endregion

            #region CoverageStatus
            /// <summary>
            /// The same Enabled/Disabled texts as Detection, ResetOnSchedule and Audit below. Since
            /// the texts are identical, only the class name used tells these settings apart.
            /// </summary>
            public class CoverageStatus
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";

                private CoverageStatus() { }
            }
            #endregion
            #region OoPCurrentLevel
            /// <summary>
            /// Holds -1 under the name Invalid. It is the only int constant among these value
            /// classes, so it is compared as a number, not as text.
            /// </summary>
            public class OoPCurrentLevel
            {
                public const int Invalid = -1;

                private OoPCurrentLevel() { }
            }
            #endregion
            #region Detection
            public class Detection
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";
                private Detection() { }
            }
            #endregion
            #region ResetOnSchedule

            public class ResetOnSchedule
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";

                private ResetOnSchedule() { }
            }
            #endregion
            #region Audit

            public class Audit
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";
                private Audit() { }
            }
            #endregion
        }
        #endregion CameraTampering

        #region MotionDetection
        /// <summary>
        /// Repeats the CameraTampering set of classes. AlarmStatus uses On/Off, and the group adds
        /// the RegionTypeValues enum.
        /// </summary>
        public class MotionDetection
        {
            public MotionDetection()
            {
            }
            #region AlarmStatus
            /// <summary>
            /// "On" and "Off" in capitalised form, so the upper-case "ON"/"OFF" of the contact sets
            /// will not match.
            /// </summary>
            public class AlarmStatus
            {
                public const string On = "On";
                public const string Off = "Off";

                private AlarmStatus() { }
            }
            #endregion

            #region CoverageStatus
            public class CoverageStatus
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";

                private CoverageStatus() { }
            }
            #endregion

            #region Detection
            public class Detection
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";

                private Detection() { }
            }
            #endregion

            #region ResetOnSchedule
            public class ResetOnSchedule
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";

                private ResetOnSchedule() { }
            }
            #endregion ResetOnSchedule
            #region Audit
            public class Audit
            {
                public const string Enabled = "Enabled";
                public const string Disabled = "Disabled";

                private Audit() { }
            }
            #endregion
            #region RegionType

            /// <summary>
            /// Bitmap is 0 and Rectangles, which has no explicit value, is 1. Inserting a member
            /// between them would renumber Rectangles.
            /// </summary>
            public enum RegionTypeValues
            {
                Bitmap = 0,
                Rectangles
            }
            #endregion
        }
        #endregion MotionDetection

        #region DeInterlacing
        public class DeInterlacing
        {
            public DeInterlacing()
            {
            }

            #region DeInterlacingMode
            /// <summary>
            /// Three mode texts, None, Fast and Full.
            /// </summary>
            public class DeInterlacingMode
            {
                public const string None = "None";
                public const string Fast = "Fast";
                public const string Full = "Full";
                private DeInterlacingMode() { }
            }
            #endregion DeInterlacingMode

        }
        #endregion DeInterlacing

        #region VideoControlQualityMode
        /// <summary>
        /// The constants sit on the class itself, not in a nested class, so they are read as
        /// StandardPropertyValues.VideoControlQualityMode.BestQuality. The public constructor
        /// creates an instance with no state.
        /// </summary>
        public class VideoControlQualityMode
        {
            public const string BestPerformance = "Best Performance";
            public const string BestQuality = "Best Quality";

            public VideoControlQualityMode()
            {
            }
        }
        #endregion VideoControlQualityMode
    }
}
