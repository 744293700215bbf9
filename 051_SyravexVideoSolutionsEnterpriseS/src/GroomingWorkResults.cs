namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Values are set explicitly, so reordering the members does not change what gets stored or
    /// sent.
    /// </summary>
    public enum GroomingWorkResults
    {
        None       = 0,
        Partial    = 1,
        Completed  = 2,
        Error      = 3,
    }
}
