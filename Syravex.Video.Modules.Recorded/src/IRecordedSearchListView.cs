namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the search results list; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedSearchListView
    {
    }
}
