/*
 * Wraps a value of any type T as a review item by adding a settable Data to IReviewBaseItem.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewItem<T> : IReviewBaseItem
    {
        T Data { get; set; }
    }
}
