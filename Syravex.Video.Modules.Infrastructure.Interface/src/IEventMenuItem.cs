/*
 * A menu item that carries an event name as a string.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IEventMenuItem
    {
        string EventName { get; }
    }
}
