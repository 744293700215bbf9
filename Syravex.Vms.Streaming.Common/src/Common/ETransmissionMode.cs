namespace Syravex.Vms.Streaming.Common
{
    /// <summary>
    /// How a stream is sent to its destination.
    /// </summary>
    public enum ETransmissionMode
    {
        Unicast = 0,
        Multicast = 1,
    }
}
