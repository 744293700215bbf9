/*
 * Gives the timeline module its own EventTopicNames type, inheriting the infrastructure constants.
 */
namespace Syravex.Video.Modules.Timeline.Constants
{
    public class EventTopicNames:Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
    {
        public EventTopicNames()
        {
        }
    }
}
