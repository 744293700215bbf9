namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.Common
{
    /// <summary>The unique IDs the VSIP adaptor's services are registered under in the site's directory.</summary>
    public static class VsipServiceUniqueId
    {
        /// <summary>The main VSIP service generator (the adaptor that discovers and serves the VSIP devices).</summary>
        public const string MainVsipServiceGenerator = "6E1D2F0A-9C4B-4D7E-8A35-0B2C7F4E1A90";
    }
}
