namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// An item that wraps one review object and stands for a group (its GroupData).
    /// </summary>
    public interface IReviewGroupItem<T> : IReviewItem<T>, IReviewBaseGroupItem where T : IReviewObject
    {
    }
}
