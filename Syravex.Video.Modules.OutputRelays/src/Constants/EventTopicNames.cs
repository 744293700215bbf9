/*
 * Adds the event topic name that is fired when the output relay toolbar view closes.
 */
namespace Syravex.Video.Modules.OutputRelays.Constants
{
    public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
    {
        public const string OutputRelayViewClosed = "OutputRelayViewClosed";
    }
}
