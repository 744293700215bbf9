namespace Syravex.VideoSolutions.Adapters.Services.RecorderManager.Common
{
    /// <summary>
    /// The recorder manager's view of which recorders record which sources (service
    /// "RecorderStatusManagerService").
    /// </summary>
    public interface IRecordStatusManager
    {
        /// <summary>The ids of the recorders that record source <paramref name="sourceId"/> (empty for none).</summary>
        int[] GetRecordersForSource(int sourceId);
    }
}
