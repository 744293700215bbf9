namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// An export task failed: its export status and the error that stopped it.
    /// </summary>
    public interface IReviewExportTaskFailedEventArgs : IReviewExportTaskChangedEventArgs, IReviewTaskFailedEventArgs
    {
    }

    /// <summary>
    /// A disc-writing task failed: its disc-write status and the error that stopped it.
    /// </summary>
    public interface IReviewDiscWriteTaskFailedEventArgs : IReviewDiscWriteTaskChangedEventArgs, IReviewTaskFailedEventArgs
    {
    }
}
