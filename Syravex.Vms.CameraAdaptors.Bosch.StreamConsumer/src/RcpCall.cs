namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// What a remote-control call and its reply share: the command, its payload type and
    /// direction, the numeric descriptor (the coder or line the call is for), the session and the
    /// id string.
    /// </summary>
    public abstract class RcpCall
    {
        public RcpOpCodes Command { get; set; }

        public RcpDirection Direction { get; set; }

        public RcpType PayloadType { get; set; }

        public int NumericDescriptor { get; set; }

        public int SessionId { get; set; }

        public string Idstring { get; set; }
    }
}
