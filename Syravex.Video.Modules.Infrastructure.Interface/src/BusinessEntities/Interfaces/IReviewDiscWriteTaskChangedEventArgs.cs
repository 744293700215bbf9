/*
 * Task-change arguments that carry a settable disc-write status.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewDiscWriteTaskChangedEventArgs : IReviewTaskChangedEventArgs
    {
        DiscWriteStatus DiscWriteStatus { get; set; }
    }
}
