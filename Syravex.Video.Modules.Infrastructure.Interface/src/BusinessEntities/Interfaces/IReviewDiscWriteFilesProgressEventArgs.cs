/*
 * Task-change arguments that report the number of files and the index of the current file.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewDiscWriteFilesProgressEventArgs : IReviewTaskChangedEventArgs
    {
        int FilesCount { get; }

        int CurrentFileIndex { get; }
    }
}
