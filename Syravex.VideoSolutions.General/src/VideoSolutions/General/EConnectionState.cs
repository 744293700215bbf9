namespace Syravex.VideoSolutions.General
{
    /// <summary>Whether a device or service can be reached.</summary>
    public enum EConnectionState
    {
        /// <summary>Not reachable.</summary>
        Offline = 0,
        /// <summary>Reachable.</summary>
        Online = 1,
    }
}
