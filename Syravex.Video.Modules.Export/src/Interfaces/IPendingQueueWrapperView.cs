namespace Syravex.Video.Modules.Export.Interfaces
{
    /// <summary>
    /// View contract of the pending exports panel (PendingExportsWrapperView), driven by
    /// PendingExportsWrapperViewPresenter.
    /// </summary>
    public interface IPendingQueueWrapperView
    {
    }
}
