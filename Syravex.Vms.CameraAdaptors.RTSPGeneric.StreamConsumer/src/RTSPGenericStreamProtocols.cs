/*
 * Protocol identifiers for each codec and transport, used to register consumers and by
 * RTSPGenericStreamConsumer to recognise a multicast transport.
 */
namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    static class RTSPGenericStreamProtocols
    {
        #region stream protocols

        /// <summary>
        /// Each pair of identifiers differs only in its final segment, unicast or multicast.
        /// </summary>
        internal const string RTSPGenericH264RtspUnicast = @"RTSPGenericH264\rtp\udp\unicast";
        internal const string RTSPGenericH264RtspMulticast = @"RTSPGenericH264\rtp\udp\multicast";
        internal const string RTSPGenericMPEG4RtspUnicast = @"RTSPGenericMPEG4\rtp\udp\unicast";
        internal const string RTSPGenericMPEG4RtspMulticast = @"RTSPGenericMPEG4\rtp\udp\multicast";
        internal const string RTSPGenericMjpegRtspUnicast = @"RTSPGenericMJPEG\rtp\udp\unicast";
        internal const string RTSPGenericMjpegRtspMulticast = @"RTSPGenericMJPEG\rtp\udp\multicast";

        #endregion
    }
}
