namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// View contract of the export queue tree (ExportQueueTreeView), driven by its presenter.
    /// </summary>
    public interface IExportQueueTreeView
    {
    }
}
