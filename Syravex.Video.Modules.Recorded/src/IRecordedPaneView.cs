namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recorded pane that hosts the recorded views; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedPaneView
    {
    }
}
