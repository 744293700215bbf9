using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>PTZ commands a camera supports.</summary>
    [Flags]
    public enum PtzCommandsCapabilities
    {
        /// <summary>None.</summary>
        NONE = 0,
        /// <summary>Focus near.</summary>
        FOCUSNEAR = 1,
        /// <summary>Focus far.</summary>
        FOCUSFAR = 2,
        /// <summary>Automatic focus.</summary>
        AUTOFOCUS = 4,
        /// <summary>Open the iris.</summary>
        IRISOPEN = 8,
        /// <summary>Close the iris.</summary>
        IRISCLOSE = 16
    }

    /// <summary>Extended PTZ commands a camera supports.</summary>
    [Flags]
    public enum PtzExtendedCommandsCapabilities
    {
        /// <summary>None.</summary>
        None = 0,
        /// <summary>Reading the current position.</summary>
        GetCurrent = 1
    }

    /// <summary>PTZ menu features a camera supports.</summary>
    [Flags]
    public enum PtzMenuCapabilities
    {
        /// <summary>None.</summary>
        NONE = 0,
        /// <summary>Menu shown without waiting for the camera.</summary>
        MENUASYNCREVIEW = 1
    }

    /// <summary>PTZ pattern features a camera supports.</summary>
    [Flags]
    public enum PtzPatternsCapabilities
    {
        /// <summary>None.</summary>
        NONE = 0,
        /// <summary>Running a pattern.</summary>
        RUN = 1,
        /// <summary>Recording a pattern.</summary>
        RECORD = 2
    }

    /// <summary>PTZ preset features a camera supports.</summary>
    [Flags]
    public enum PtzPresetsCapabilities
    {
        /// <summary>None.</summary>
        NONE = 0,
        /// <summary>Going to the home preset.</summary>
        GOTOHOME = 1
    }

    /// <summary>Focus or iris mode.</summary>
    public enum PtzModes
    {
        /// <summary>Set by hand.</summary>
        MANUAL,
        /// <summary>Set by the camera.</summary>
        AUTO,
        /// <summary>Set by the camera, smart mode.</summary>
        SMART
    }

    /// <summary>A pan/tilt/zoom position.</summary>
    [ComVisible(true)]
    public interface IPtzPosition
    {
        /// <summary>Pan.</summary>
        double Pan { get; }

        /// <summary>Tilt.</summary>
        double Tilt { get; }

        /// <summary>Zoom.</summary>
        double Zoom { get; }
    }

    /// <summary>A digital (dewarped) view of a panomorph camera: its view and positions.</summary>
    [ComVisible(true)]
    public interface IDigitalPtzPosition
    {
        /// <summary>Name of the view.</summary>
        string ViewName { get; }

        /// <summary>The position of each pane of the view.</summary>
        IPtzPosition[] Positions { get; }
    }

    /// <summary>A digital (dewarped) view of a panomorph camera.</summary>
    [Serializable]
    public class DigitalPtzPosition : IDigitalPtzPosition
    {
        /// <summary>Name of the view.</summary>
        public string ViewName { get; set; }

        /// <summary>The position of each pane of the view.</summary>
        public IPtzPosition[] Positions { get; set; }
    }

    /// <summary>A stored PTZ pattern.</summary>
    [ComVisible(true)]
    public interface IPattern : IDataObject
    {
        /// <summary>The pattern's name.</summary>
        string Name { get; set; }

        /// <summary>The pattern's number on the camera.</summary>
        int Number { get; }
    }

    /// <summary>A stored PTZ preset.</summary>
    [ComVisible(true)]
    public interface IPreset : IDataObject
    {
        /// <summary>The preset's name.</summary>
        string Name { get; set; }

        /// <summary>The preset's number on the camera.</summary>
        int Number { get; }
    }

    /// <summary>Who controls a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzStatus : IDataObject
    {
        /// <summary>The camera.</summary>
        ICamera Camera { get; }

        /// <summary>True when a user holds the camera's lock.</summary>
        bool IsLocked { get; }

        /// <summary>The user controlling the camera, null when none.</summary>
        ISecurityMember CurrentMember { get; }

        /// <summary>PTZ priority of the controlling user.</summary>
        int CurrentUserPriority { get; }
    }

    /// <summary>Tells that a PTZ camera's control status changed.</summary>
    public class PtzStatusChangedEventArgs : EventArgs
    {
        /// <summary>Carries the new status.</summary>
        public PtzStatusChangedEventArgs(IPtzStatus status)
        {
            Status = status;
        }

        /// <summary>The new status.</summary>
        public IPtzStatus Status { get; private set; }
    }

    /// <summary>Handles <see cref="IPtzManager.PtzStatusChanged"/>.</summary>
    public delegate void PtzStatusChangedEventHandler(object sender, PtzStatusChangedEventArgs e);

    /// <summary>Moves a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzCommandManager
    {
        /// <summary>Starts or stops automatic panning.</summary>
        void AutoPan(bool active);
        /// <summary>Pans at the given speed (sign gives the way).</summary>
        void Pan(int speed);
        /// <summary>Tilts at the given speed.</summary>
        void Tilt(int speed);
        /// <summary>Zooms at the given speed.</summary>
        void Zoom(int speed);
        /// <summary>Focuses at the given speed.</summary>
        void Focus(int speed);
        /// <summary>Opens or closes the iris at the given speed.</summary>
        void Iris(int speed);
        /// <summary>Pans, tilts and zooms at once.</summary>
        void PanTiltZoom(int panSpeed, int tiltSpeed, int zoomSpeed);
        /// <summary>Stops panning.</summary>
        void StopPan();
        /// <summary>Stops tilting.</summary>
        void StopTilt();
        /// <summary>Stops zooming.</summary>
        void StopZoom();
        /// <summary>Stops focusing.</summary>
        void StopFocus();
        /// <summary>Stops the iris.</summary>
        void StopIris();
        /// <summary>Stops every movement.</summary>
        void StopAll();
        /// <summary>Sets the focus mode.</summary>
        void SetFocusMode(PtzModes mode);
        /// <summary>Sets the iris mode.</summary>
        void SetIrisMode(PtzModes mode);
        /// <summary>A position to go to.</summary>
        IPtzPosition NewPosition(double pan, double tilt, double zoom);
        /// <summary>The current position.</summary>
        IPtzPosition GetPosition();
        /// <summary>Goes to a position.</summary>
        void SetPosition(IPtzPosition position);
        /// <summary>The commands the camera supports.</summary>
        PtzCommandsCapabilities GetSupportedCapabilities();
        /// <summary>True when the camera supports the command.</summary>
        bool IsCapabilitySupported(PtzCommandsCapabilities capability);
    }

    /// <summary>Extended commands of a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzExtendedCommandManager
    {
        /// <summary>The extended commands the camera supports.</summary>
        PtzExtendedCommandsCapabilities GetSupportedCapabilities();
        /// <summary>True when the camera supports the extended command.</summary>
        bool IsCapabilitySupported(PtzExtendedCommandsCapabilities capability);
        /// <summary>A position to go to.</summary>
        IPtzPosition NewPosition(double pan, double tilt, double zoom);
        /// <summary>The current position.</summary>
        IPtzPosition GetPosition();
        /// <summary>Goes to a position.</summary>
        void SetPosition(IPtzPosition position);
    }

    /// <summary>The on-screen menu of a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzMenuManager
    {
        /// <summary>Shows the menu.</summary>
        void Show();
        /// <summary>Hides the menu.</summary>
        void Hide();
        /// <summary>Selects the current entry.</summary>
        void Enter();
        /// <summary>Moves up.</summary>
        void MoveUp();
        /// <summary>Moves down.</summary>
        void MoveDown();
        /// <summary>Moves left.</summary>
        void MoveLeft();
        /// <summary>Moves right.</summary>
        void MoveRight();
        /// <summary>Next page.</summary>
        void Next();
        /// <summary>Previous page.</summary>
        void Previous();
        /// <summary>The menu features the camera supports.</summary>
        PtzMenuCapabilities GetSupportedCapabilities();
        /// <summary>True when the camera supports the feature.</summary>
        bool IsCapabilitySupported(PtzMenuCapabilities capability);
    }

    /// <summary>The patterns of a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzPatternManager
    {
        /// <summary>Every pattern (IPattern items).</summary>
        DataObjectCollection GetAllPatterns();
        /// <summary>How many patterns the camera holds.</summary>
        int GetNumberOfSupportedPatterns();
        /// <summary>The pattern with this name, or null.</summary>
        IPattern GetPatternByName(string name);
        /// <summary>The pattern with this number, or null.</summary>
        IPattern GetPatternByNumber(int number);
        /// <summary>A new, unsaved pattern with this number.</summary>
        IPattern NewPattern(int number);
        /// <summary>Saves a new pattern; returns it as saved.</summary>
        IPattern Save(IPattern pattern);
        /// <summary>Saves a changed pattern.</summary>
        void UpdatePattern(IPattern pattern);
        /// <summary>Deletes a pattern.</summary>
        void DeletePattern(IPattern pattern);
        /// <summary>Runs a pattern.</summary>
        void RunPattern(IPattern pattern);
        /// <summary>Runs the pattern with this number.</summary>
        void RunPatternByNumber(int number);
        /// <summary>Stops the running pattern.</summary>
        void StopPattern();
        /// <summary>Starts recording the pattern.</summary>
        void StartRecordingPattern(IPattern pattern);
        /// <summary>Stops recording the pattern.</summary>
        void StopRecordingPattern(IPattern pattern);
        /// <summary>The pattern features the camera supports.</summary>
        PtzPatternsCapabilities GetSupportedCapabilities();
        /// <summary>True when the camera supports the feature.</summary>
        bool IsCapabilitySupported(PtzPatternsCapabilities capability);
    }

    /// <summary>The presets of a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzPresetManager
    {
        /// <summary>Every preset (IPreset items).</summary>
        DataObjectCollection GetAllPresets();
        /// <summary>How many presets the camera holds.</summary>
        int GetNumberOfSupportedPresets();
        /// <summary>The preset with this name, or null.</summary>
        IPreset GetPresetByName(string name);
        /// <summary>The preset with this number, or null.</summary>
        IPreset GetPresetByNumber(int number);
        /// <summary>A new, unsaved preset with this number.</summary>
        IPreset NewPreset(int number);
        /// <summary>Saves a new preset at the current position; returns it as saved.</summary>
        IPreset Save(IPreset preset);
        /// <summary>Renames a preset; returns it as saved.</summary>
        IPreset Rename(IPreset preset);
        /// <summary>Saves the current position into the preset.</summary>
        void UpdatePreset(IPreset preset);
        /// <summary>Deletes a preset.</summary>
        void DeletePreset(IPreset preset);
        /// <summary>Goes to a preset.</summary>
        void GoToPreset(IPreset preset);
        /// <summary>Goes to the preset with this number.</summary>
        void GoToPresetNumber(int number);
        /// <summary>The preset features the camera supports.</summary>
        PtzPresetsCapabilities GetSupportedCapabilities();
        /// <summary>True when the camera supports the feature.</summary>
        bool IsCapabilitySupported(PtzPresetsCapabilities capability);
    }

    /// <summary>The auxiliaries (wiper, light...) of a PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzAuxiliaryManager
    {
        /// <summary>Turns the auxiliary on.</summary>
        void Set(int number);
        /// <summary>Turns the auxiliary off.</summary>
        void Clear(int number);
        /// <summary>How many auxiliaries the camera has.</summary>
        int GetSupportedCount();
        /// <summary>The auxiliary features the camera supports.</summary>
        PtzAuxiliariesCapabilities GetSupportedCapabilities();
        /// <summary>True when the camera supports the feature.</summary>
        bool IsCapabilitySupported(PtzAuxiliariesCapabilities capability);
    }

    /// <summary>Controls one PTZ camera.</summary>
    [ComVisible(true)]
    public interface IPtzManager
    {
        /// <summary>Raised when the camera's control status changes.</summary>
        event PtzStatusChangedEventHandler PtzStatusChanged;

        /// <summary>Movement commands.</summary>
        IPtzCommandManager Commands { get; }
        /// <summary>Extended commands.</summary>
        IPtzExtendedCommandManager ExtendedCommands { get; }
        /// <summary>The on-screen menu.</summary>
        IPtzMenuManager Menus { get; }
        /// <summary>The patterns.</summary>
        IPtzPatternManager Patterns { get; }
        /// <summary>The presets.</summary>
        IPtzPresetManager Presets { get; }
        /// <summary>The auxiliaries.</summary>
        IPtzAuxiliaryManager Auxiliaries { get; }

        /// <summary>Who controls the camera.</summary>
        IPtzStatus GetStatus();
        /// <summary>Takes the camera's lock.</summary>
        void LockPtz();
        /// <summary>Releases the camera's lock.</summary>
        void UnlockPtz();
        /// <summary>Ends the control session.</summary>
        void Close();
    }
}
