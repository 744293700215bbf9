namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recent-playback list; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedRecentPlaybackView
    {
    }
}
