/*
 * Media content backed by a single review file, read-only through this interface.
 */
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewFileMediaContent : IReviewMediaContent
    {
        IReviewFile File { get; }
    }
}
