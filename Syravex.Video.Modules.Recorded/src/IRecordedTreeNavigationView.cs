namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recorded tree's navigation bar; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedTreeNavigationView
    {
    }
}
