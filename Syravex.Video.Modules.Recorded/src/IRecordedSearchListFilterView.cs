namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the search results' filter bar; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedSearchListFilterView
    {
    }
}
