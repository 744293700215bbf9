namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recorded list's filter bar; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedListFilterView
    {
    }
}
