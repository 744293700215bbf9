namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The view of the recorded search pane; its presenter calls no member of it.
    /// </summary>
    public interface IRecordedSearchPaneView
    {
    }
}
