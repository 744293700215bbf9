/*
 * Recorded media content that also carries a media download object.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects
{
    public interface IReviewMediaDownloadMediaContent : IReviewRecordedMediaContent
    {
        IReviewMediaDownload MediaDownload { get; }
    }
}
