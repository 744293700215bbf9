/*
 * Extends the inherited shared event topic names with Live topic strings, each value spelled like
 * its constant, so one class reaches both sets.
 */
namespace Syravex.Video.Modules.Live.Constants
{
    public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
    {
        public const string CollapseExpandLiveView = "CollapseExpandLiveView";

        public const string LiveContentListItemDoubleClicked = "LiveContentListItemDoubleClicked";
        public const string LiveSiteRefresh = "LiveSiteRefresh";
        public const string LiveSiteRemove = "LiveSiteRemove";
    }
}
