namespace Syravex.VideoSolutions.Helpers.Networking
{
    /// <summary>Tells the TCP/UDP ports a service of the system may not be given.</summary>
    public static class PortValidator
    {
        /// <summary>The last of the system's well-known ports.</summary>
        public const int LastWellKnownPort = 1023;

        /// <summary>True when <paramref name="port"/> is a well-known port (0 to 1023), which the system keeps for its own servers.</summary>
        public static bool IsReservedPort(int port)
        {
            return port >= 0 && port <= LastWellKnownPort;
        }
    }
}
