namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// View contract of the pending exports tree (PendingExportsTreeView), driven by its presenter.
    /// </summary>
    public interface IPendingExportsTreeView
    {
    }
}
