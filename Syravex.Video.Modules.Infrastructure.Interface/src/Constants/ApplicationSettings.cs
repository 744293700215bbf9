namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Names of the application settings (ReviewHelper.Instance.Settings) read by the modules.
    /// </summary>
    public class ApplicationSettings
    {
        public const string InstantReplayTimeFrameInSeconds = "InstantReplayTimeFrameInSeconds";
        public const string MaxInstantJumpTimeFrameInSeconds = "MaxInstantJumpTimeFrameInSeconds";
    }
}
