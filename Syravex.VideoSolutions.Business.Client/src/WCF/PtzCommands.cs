using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF
{
    /// <summary>
    /// The commands the PTZ manager sends to its site through <see cref="ServerInvokeDelegate"/>;
    /// the comment of each names its parameters and what it returns.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PtzCommands")]
    internal enum PtzCommands
    {
        /// <summary>(bool active).</summary>
        [EnumMember] AutoPan,
        /// <summary>(int speed).</summary>
        [EnumMember] Pan,
        /// <summary>(int speed).</summary>
        [EnumMember] Tilt,
        /// <summary>(int speed).</summary>
        [EnumMember] Zoom,
        /// <summary>(int speed).</summary>
        [EnumMember] Focus,
        /// <summary>(int speed).</summary>
        [EnumMember] Iris,
        /// <summary>(int pan, int tilt, int zoom) speeds.</summary>
        [EnumMember] PanTiltZoom,
        /// <summary>No parameter.</summary>
        [EnumMember] StopPan,
        /// <summary>No parameter.</summary>
        [EnumMember] StopTilt,
        /// <summary>No parameter.</summary>
        [EnumMember] StopZoom,
        /// <summary>No parameter.</summary>
        [EnumMember] StopFocus,
        /// <summary>No parameter.</summary>
        [EnumMember] StopIris,
        /// <summary>No parameter.</summary>
        [EnumMember] StopAll,
        /// <summary>(int PtzModes value).</summary>
        [EnumMember] SetFocusMode,
        /// <summary>(int PtzModes value).</summary>
        [EnumMember] SetIrisMode,
        /// <summary>Returns the position.</summary>
        [EnumMember] GetPosition,
        /// <summary>(double pan, double tilt, double zoom).</summary>
        [EnumMember] SetPosition,
        /// <summary>Returns the PtzCommandsCapabilities as the Value.</summary>
        [EnumMember] GetCommandCapabilities,
        /// <summary>Returns the PtzExtendedCommandsCapabilities as the Value.</summary>
        [EnumMember] GetExtendedCommandCapabilities,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuShow,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuHide,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuEnter,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuUp,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuDown,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuLeft,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuRight,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuNext,
        /// <summary>No parameter.</summary>
        [EnumMember] MenuPrevious,
        /// <summary>Returns the PtzMenuCapabilities as the Value.</summary>
        [EnumMember] GetMenuCapabilities,
        /// <summary>Returns the patterns as the Items.</summary>
        [EnumMember] GetPatterns,
        /// <summary>Returns how many patterns the camera holds (the Value).</summary>
        [EnumMember] GetPatternCount,
        /// <summary>(int number, string name); returns the saved Item.</summary>
        [EnumMember] SavePattern,
        /// <summary>(int number, string name).</summary>
        [EnumMember] UpdatePattern,
        /// <summary>(int number).</summary>
        [EnumMember] DeletePattern,
        /// <summary>(int number).</summary>
        [EnumMember] RunPattern,
        /// <summary>No parameter.</summary>
        [EnumMember] StopPattern,
        /// <summary>(int number).</summary>
        [EnumMember] StartRecordingPattern,
        /// <summary>(int number).</summary>
        [EnumMember] StopRecordingPattern,
        /// <summary>Returns the PtzPatternsCapabilities as the Value.</summary>
        [EnumMember] GetPatternCapabilities,
        /// <summary>Returns the presets as the Items.</summary>
        [EnumMember] GetPresets,
        /// <summary>Returns how many presets the camera holds (the Value).</summary>
        [EnumMember] GetPresetCount,
        /// <summary>(int number, string name): stores the current position; returns the saved Item.</summary>
        [EnumMember] SavePreset,
        /// <summary>(int number, string name); returns the renamed Item.</summary>
        [EnumMember] RenamePreset,
        /// <summary>(int number): stores the current position into the preset.</summary>
        [EnumMember] UpdatePreset,
        /// <summary>(int number).</summary>
        [EnumMember] DeletePreset,
        /// <summary>(int number).</summary>
        [EnumMember] GoToPreset,
        /// <summary>Returns the PtzPresetsCapabilities as the Value.</summary>
        [EnumMember] GetPresetCapabilities,
        /// <summary>(int number).</summary>
        [EnumMember] AuxiliarySet,
        /// <summary>(int number).</summary>
        [EnumMember] AuxiliaryClear,
        /// <summary>Returns how many auxiliaries the camera has (the Value).</summary>
        [EnumMember] GetAuxiliaryCount,
        /// <summary>Returns the PtzAuxiliariesCapabilities as the Value.</summary>
        [EnumMember] GetAuxiliaryCapabilities,
        /// <summary>Returns the Status.</summary>
        [EnumMember] GetStatus,
        /// <summary>No parameter: takes the camera's lock for the session's user.</summary>
        [EnumMember] Lock,
        /// <summary>No parameter: releases the camera's lock.</summary>
        [EnumMember] Unlock
    }
}
