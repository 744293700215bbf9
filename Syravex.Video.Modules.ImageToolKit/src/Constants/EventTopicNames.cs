/*
 * Extends the infrastructure EventTopicNames base with one added topic, whose string value matches
 * its name.
 */
namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        public EventTopicNames()
            : base()
        {
        }
        public const string ImageToolkitEvent = "ImageToolkitEvent";
    }
}
