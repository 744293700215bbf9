/*
 * Event-broker topic names for the Player module, added to those inherited from the shared
 * EventTopicNames class. Each constant's value is its own name, so a publisher and a subscriber
 * meet on a topic only when the strings match exactly. PlayerModuleController subscribes with
 * string literals such as "SynchronizationItemsChanged" and "SetFrameAdvance1Event" rather than
 * these constants. Changing a value here would therefore stop those subscriptions from receiving
 * the event.
 */
using System;

namespace Syravex.Video.Modules.Player.Constants
{
    /// <summary>
    /// Public Constants of Event Names to publish/subscribe 
    /// for services between Controls and services  in the local module.    
    /// </summary>
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        #region Inner Modules Events Names
        public const String SynchronizationGroupCleared = "SynchronizationGroupCleared";
        public const String SynchronizationGroupMasterChanged = "SynchronizationGroupMasterChanged";
        public const String SynchronizationItemsChanged = "SynchronizationItemsChanged";
        public const String LoopVideoEvent = "LoopVideoEvent";

        public const String OnPlayerSyncItemClicked = "OnPlayerSyncItemClicked";
        public const String OnGroupSyncItemClicked = "OnGroupSyncItemClicked";

        public const String SetFrameAdvance0Event = "SetFrameAdvance0Event";
        public const String SetFrameAdvance1Event = "SetFrameAdvance1Event";
        public const String SetFrameAdvance2Event = "SetFrameAdvance2Event";
        public const String SetFrameAdvance5Event = "SetFrameAdvance5Event";
        public const String SetFrameAdvance15Event = "SetFrameAdvance15Event";
        public const String SetFrameAdvance60Event = "SetFrameAdvance60Event";


        public const String DigitalPTZFromContextMenuEvent = "DigitalPTZFromContextMenuEvent";
        public const String StopDigitalPTZFromContextMenuEvent = "StopDigitalPTZFromContextMenuEvent";
        public const String DisplayDebugIndo = "DisplayDebugIndo";
        #endregion
    }
}
