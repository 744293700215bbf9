/*
 * Holds the string keys the PTZ module uses to name its commands and event topics. Each class
 * derives from the matching infrastructure constants class, so one type name such as
 * EventTopicNames exposes both the shared keys and the PTZ ones added here. A command or topic is
 * matched purely by its string value, so publisher and subscriber must agree on the exact text;
 * PtzServiceBase, for instance, fires a topic through WorkItem.EventTopics using
 * PtzCameraManagerCreated.
 */
namespace Syravex.Video.Modules.Ptz.Constants
{
    /// <summary>
    /// Adds the PTZ command keys; these are compile-time string constants, so changing a value
    /// changes the key that every binding looks up.
    /// </summary>
    public class CommandNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
                                        
    {
		public const string DisplayPtzBar = "DisplayPtzBar";

		public const string ShowMenuCommand = "ShowMenuCommand";
		public const string HideMenuCommand = "HideMenuCommand";
		public const string ShowAuxToolbarCommand = "ShowAuxToolbarCommand";
		public const string FocusNearCommand = "FocusNearCommand";
		public const string FocusFarCommand = "FocusFarCommand";
		public const string FocusStopCommand = "FocusStopCommand";
		public const string AutoFocusCommand = "AutoFocusCommand";
		public const string IrisOpenCommand = "IrisOpenCommand";
		public const string IrisCloseCommand = "IrisCloseCommand";
		public const string IrisStopCommand = "IrisStopCommand";
		public const string PtzLockCommand = "PtzLockCommand";
		public const string PtzUnLockCommand = "PtzUnLockCommand";
		public const string PatternStartRecordingCommand = "PatternStartRecordingCommand";
		public const string PatternStopRecordingCommand = "PatternStopRecordingCommand";
		public const string PatternRunCommand = "PatternRunCommand";
		public const string PatternEditCommand = "PatternEditCommand";
		public const string SavePatternCommand = "SavePatternCommand";
		public const string PatternDeleteCommand = "PatternDeleteCommand";
		public const string PresetEditCommand = "PresetEditCommand";
		public const string PresetAddCommand = "PresetAddCommand";
		public const string PresetEditDetailsCommand = "PresetEditDetailsCommand";
		/// <summary>
		/// The value ends in Commands, as does the value of PresetRunCommand below, so anything
		/// binding these two commands by literal string must use the value, not the constant's
		/// name.
		/// </summary>
		public const string PresetDeleteCommand = "PresetDeleteCommands";
		public const string PresetRunCommand = "PresetRunCommands";
        public const string DigitalZoomShowCommand = "DigitalZoomShowCommand";
        public const string DigitalZoomHideCommand = "DigitalZoomHideCommand";
        public const string PtzHudShowCommand = "PtzHudShowCommand";
        public const string PtzHudHideCommand = "PtzHudHideCommand";
        public const string PtzCloseTearoffBarCommand = "PtzCloseTearoffBarCommand";

		
    }

    /// <summary>
    /// Adds PTZ event topic keys on top of the inherited ones; because the class shares its base's
    /// name, code that imports this namespace and writes EventTopicNames gets both sets.
    /// </summary>
    public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
    {
		public const string ShowPtzBarEvent = "ShowPtzBarEvent";
		public const string ClosePtzBarEvent = "ClosePtzBarEvent";

    	public const string UpdatePTZSupportedCapabilities = "UpdatePTZSupportedCapabilities";
        public const string UpdatePTZMenuDisable = "UpdatePTZMenuDisable";
        
			/// <summary>
			/// Fired with global scope by PtzServiceBase.GetPtzManagerSync each time it caches a
			/// newly obtained PTZ manager for a camera.
			/// </summary>
			public const string PtzCameraManagerCreated = "PtzCameraManagerCreated";
            public const string PtzCameraManagerCreatedFailure = "PtzCameraManagerCreatedFailure";

		public const string PresetDeleted = "PresetDeleted";
		public const string PresetAdded = "PresetAdded";
		public const string LoadPresetsRequested = "LoadPresetsRequested";

		public const string LoadPatternsRequested = "LoadPatternsRequested";
		public const string PatternStartedRecording = "PatternStartedRecording";
		public const string PatternStoppedRecording = "PatternStoppedRecording";
		public const string PatternDeleted = "PatternDeleted";
		public const string PatternAdded = "PatternAdded";
		public const string PatternUpdated = "PatternUpdated";

		public const string PtzMenuShown = "PtzMenuShown";
		public const string PtzMenuHidden = "PtzMenuHidden";
		
		public const string FocusNear = "FocusNear";
		public const string FocusFar = "FocusFar";
		public const string FocusStop = "FocusStop";

		public const string IrisOpen = "IrisOpen";
		public const string IrisClose = "IrisClose";
		public const string IrisStop = "IrisStop";

		public const string PtzStatusChanged = "PtzStatusChanged";
    	public const string PtzLocked = "PtzLocked";
		public const string PtzUnLocked = "PtzUnLocked";
		public const string PtzInUse = "PtzInUse";

		public const string AuxiliryViewClosed = "AuxiliryViewClosed";
    }



    /// <summary>
    /// Declares no members of its own and only makes the inherited site names reachable under the
    /// PTZ constants namespace; WorkspaceNames below does the same.
    /// </summary>
    public class UIExtensionSiteNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {

    }
    public class WorkspaceNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.WorkspaceNames
    {

    }
}
