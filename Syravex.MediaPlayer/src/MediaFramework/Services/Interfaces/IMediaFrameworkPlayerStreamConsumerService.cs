/*
 * Exposes the stream consumer untyped, so callers cast it to the type they expect.
 */
namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerStreamConsumerService
    {
        object StreamConsumer { get; }
    }
}
