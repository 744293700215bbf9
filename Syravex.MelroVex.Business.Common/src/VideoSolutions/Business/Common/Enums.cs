using System;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// The state of a site's connection. The callers name the connected state in several ways
    /// (Connected, Ready, Online, OnLine, Up); all of them are the one connected state.
    /// </summary>
    public enum NextivaStatus
    {
        /// <summary>Not connected (not logged in, or the link was lost).</summary>
        Disconnected = 0,
        /// <summary>Logged in and reachable.</summary>
        Connected = 1,
        /// <summary>Same as <see cref="Connected"/>.</summary>
        Ready = Connected,
        /// <summary>Same as <see cref="Connected"/>.</summary>
        Online = Connected,
        /// <summary>Same as <see cref="Connected"/>.</summary>
        OnLine = Connected,
        /// <summary>Same as <see cref="Connected"/>.</summary>
        Up = Connected
    }

    /// <summary>
    /// Recording state of a camera.
    /// </summary>
    public enum RecStatus
    {
        /// <summary>State not known.</summary>
        Unknown,
        /// <summary>Not recording.</summary>
        NotRecording,
        /// <summary>Recording.</summary>
        Recording
    }

    /// <summary>
    /// Tile layout of a monitor screen: columns x rows.
    /// </summary>
    public enum ScreenLayouts
    {
        /// <summary>A layout with no known grid.</summary>
        Unknown = 0,
        /// <summary>One tile.</summary>
        Layout1x1,
        /// <summary>Two columns, one row.</summary>
        Layout2x1,
        /// <summary>Two by two.</summary>
        Layout2x2,
        /// <summary>Three columns, one row.</summary>
        Layout3x1,
        /// <summary>Three columns, two rows.</summary>
        Layout3x2,
        /// <summary>Three by three.</summary>
        Layout3x3,
        /// <summary>Four columns, one row.</summary>
        Layout4x1,
        /// <summary>Four columns, two rows.</summary>
        Layout4x2,
        /// <summary>Four columns, three rows.</summary>
        Layout4x3,
        /// <summary>Four by four.</summary>
        Layout4x4
    }

    /// <summary>
    /// How a filter's text is matched.
    /// </summary>
    public enum FilterStringSearchType
    {
        /// <summary>Whole text equal.</summary>
        Equal,
        /// <summary>Text starts with the value.</summary>
        StartsWith,
        /// <summary>Text contains the value.</summary>
        Contains,
        /// <summary>Text contains the value, matched as a LIKE pattern.</summary>
        LikeContains
    }

    /// <summary>
    /// Order of a sort.
    /// </summary>
    public enum SortingDirections
    {
        /// <summary>Smallest first.</summary>
        Ascending,
        /// <summary>Largest first.</summary>
        Descending,
        /// <summary>Same as <see cref="Ascending"/>.</summary>
        ASC = Ascending
    }

    /// <summary>
    /// Which of a camera's streams a player asks for.
    /// </summary>
    public enum QualityProfileSelections
    {
        /// <summary>The player picks from the tile size.</summary>
        Auto,
        /// <summary>Main stream only.</summary>
        MainOnly,
        /// <summary>Sub stream only.</summary>
        SubOnly
    }

    /// <summary>
    /// What a camera's PTZ auxiliaries support; the names match the client's
    /// ReviewPtzAuxiliaryCapabilities, which it converts by name.
    /// </summary>
    public enum PtzAuxiliariesCapabilities
    {
        /// <summary>On/off auxiliary.</summary>
        FIXED,
        /// <summary>Auxiliary taking a value.</summary>
        VARIABLE,
        /// <summary>Auxiliary can be turned on.</summary>
        AUXON,
        /// <summary>Auxiliary can be turned off.</summary>
        AUXOFF
    }

    /// <summary>
    /// The stage an export job has reached.
    /// </summary>
    public enum ExportJobState
    {
        /// <summary>Queued, not started.</summary>
        Pending,
        /// <summary>Asking the recorders for the video.</summary>
        RequestingData,
        /// <summary>Running.</summary>
        Executing,
        /// <summary>Running.</summary>
        InProgress,
        /// <summary>Rendering the output.</summary>
        Rendering,
        /// <summary>Being aborted.</summary>
        Aborting,
        /// <summary>Aborted.</summary>
        Aborted,
        /// <summary>Canceled by the user.</summary>
        Canceled,
        /// <summary>Failed.</summary>
        Failed,
        /// <summary>Done.</summary>
        Completed,
        /// <summary>Done.</summary>
        Succeeded
    }

    /// <summary>
    /// State of a playback.
    /// </summary>
    public enum EPlaybackState
    {
        /// <summary>Stopped.</summary>
        Stop,
        /// <summary>Playing.</summary>
        Play,
        /// <summary>Paused.</summary>
        Pause
    }
}
