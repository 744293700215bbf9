/*
 * Subscribes to and unsubscribes from event topics named by strings.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewEventsManager
    {
        void Subscribe(string topic);

        void UnSubscribe(string topic);
    }
}
