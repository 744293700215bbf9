namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recorded sites tree; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedTreeView
    {
    }
}
