/*
 * String names of event topics raised and handled by the recorded module, added to the shared
 * infrastructure topic names it inherits. Each value equals its constant's name, so a publisher
 * and a subscriber only meet if both use the same constant from here or the base class.
 */
namespace Syravex.Video.Modules.Recorded.Constants
{
    public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
    {
        /// <summary>
        /// Event for Quick Search from the date time picker
        /// </summary>
        public const string QuickQueryEvent = "QuickQueryEvent";
        public const string QuickForwardEvent = "QuickForwardEvent";
        public const string QuickBackwardEvent = "QuickBackwardEvent";
        public const string CollapseExpandRecordedView = "CollapseExpandRecordedView";

        public const string RecordedContentListItemDoubleClicked = "RecordedContentListItemDoubleClicked";

        public const string RecordedSiteRefresh = "RecordedSiteRefresh";
        public const string PlayingModeChanged = "PlayingModeChanged";

        public const string RecordedSiteRemove = "RecordedSiteRemove";

        public const string ClearAllRecentPlaybacks = "ClearAllRecentPlaybacks";
    }
}
