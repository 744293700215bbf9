namespace Syravex.VideoSolutions.Property
{
    /// <summary>The names of the properties the services share in their property bags.</summary>
    public static class PropertyDefConst
    {
        /// <summary>The port (int) an adaptor discovers its devices on.</summary>
        public const string DiscoveryPort = "DiscoveryPort";
    }
}
