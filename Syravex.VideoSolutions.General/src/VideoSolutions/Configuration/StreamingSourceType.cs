namespace Syravex.VideoSolutions.Configuration.CommonConfiguration
{
    /// <summary>
    /// What a streaming source carries.
    /// </summary>
    public enum StreamingSourceType
    {
        /// <summary>Video (a camera).</summary>
        Video = 0,
        /// <summary>Audio.</summary>
        Audio = 1,
    }
}
