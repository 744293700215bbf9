namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recorded view list; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedViewListView
    {
    }
}
