namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Export task status changes event args
    /// </summary>
    public interface IReviewExportTaskChangedEventArgs : IReviewTaskChangedEventArgs
    {
        /// <summary>
        /// Export status
        /// </summary>
        ReviewExportTaskState ExportStatus { get; }
    }
}
