namespace Syravex.VideoSolutions.Configuration.CameraConfiguration
{
    /// <summary>
    /// Whether a camera is recorded.
    /// </summary>
    public enum CameraRecStatus
    {
        /// <summary>Recording is disabled for the camera.</summary>
        Disabled,
        /// <summary>Recording is enabled but nothing is being recorded.</summary>
        Idle,
        /// <summary>The camera is being recorded.</summary>
        Recording,
    }
}
