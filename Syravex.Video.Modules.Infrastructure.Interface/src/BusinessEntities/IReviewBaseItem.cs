/*
 * An item that exposes its underlying review object as BaseData.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewBaseItem
    {
        IReviewObject BaseData { get; } 
    }
}
