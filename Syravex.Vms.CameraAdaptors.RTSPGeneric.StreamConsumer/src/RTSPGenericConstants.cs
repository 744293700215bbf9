/*
 * Shared string constants for the generic RTSP adaptor: the adaptor name, version strings, and the
 * keys used to read stream consumer settings from StreamConsumerInfo.
 */
namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public static class RTSPGenericConstants
    {
        public static readonly string MANUFACTURER = "RTSP-Compatible";
        public static readonly string Adaptor_Name = "RTSPGeneric";
        public static readonly string MacAddress = "MacAddress";

        public static readonly string EmptyRTSPCommand = "Undefined";
        /// <summary>
        /// RTSPGenericStreamConsumer reads the value under this key, casts it to string and parses
        /// it as the RTSP resource URI.
        /// </summary>
        public static readonly string RTSP_CommandString = "RTSP_CommandString";
        public static readonly string RTSP_Live_Command = "RTSP_Live_Command";
        public static readonly string RTSP_Record_Command = "RTSP_Record_Command";

        public static readonly string GeneratorVersion = "1.0";
        public static readonly string DeviceVersion = "2.0";
        public static readonly string VideoInputVersion = "1.0";
        public static readonly string VideoEncoderVersion = "1.0";
        
        public static readonly string COMPRESSION_MODE_KEY = "CompressionMode";
        /// <summary>
        /// MulticastUseRtsp reads the value under this key and treats a missing value as true.
        /// </summary>
        public static readonly string MULTICAST_USE_RTSP = "MulticastUseRtsp";
    }
}
