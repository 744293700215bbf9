namespace Syravex.MediaCore.RTSPMediaSourceLib
{
    /// <summary>
    /// Why the native RTSP media source lost its connection, as passed to
    /// _IRtspMediaSourceEvents.OnDisconnection. It travels as a 32-bit COM enum; the values are
    /// set by the native source, and no managed code names one, so none is listed here.
    /// </summary>
    public enum RtspDisconnectionReason : int
    {
    }
}
