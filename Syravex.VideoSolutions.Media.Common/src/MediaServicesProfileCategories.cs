namespace Syravex.VideoSolutions.Media.Common
{
    /// <summary>
    /// The profile categories of the media services: a profile in one of them is a service of
    /// that kind.
    /// </summary>
    public static class MediaServicesProfileCategories
    {
        /// <summary>The media gateways (RTSP and HLS streaming to clients).</summary>
        public const string MediaGatewayServiceCategory = "0C6E4F7B-6C1A-4B8E-9D2F-3A5B7C9E1F20";
    }
}
