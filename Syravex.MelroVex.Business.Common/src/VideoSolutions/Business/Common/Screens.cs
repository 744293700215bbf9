using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// A screen of the virtual matrix, showing its tiles in a layout.
    /// </summary>
    [ComVisible(true)]
    public interface IScreen : IDataObject
    {
        /// <summary>The screen's name.</summary>
        string Name { get; }

        /// <summary>The screen's tile layout.</summary>
        ScreenLayouts CurrentLayout { get; set; }
    }

    /// <summary>
    /// Which screens a screen query returns.
    /// </summary>
    [ComVisible(true)]
    public interface IScreenFilter
    {
        /// <summary>Keeps screens whose name matches.</summary>
        void AddNameToFiltering(string name, FilterStringSearchType searchType);
    }

    /// <summary>
    /// The screens of a site.
    /// </summary>
    [ComVisible(true)]
    public interface IScreenManager : IManager
    {
        /// <summary>Every screen (IScreen items).</summary>
        DataObjectCollection GetAllScreens();

        /// <summary>An empty filter for <see cref="GetScreens"/>.</summary>
        IScreenFilter NewScreenFilter();

        /// <summary>The screens the filter keeps (IScreen items).</summary>
        DataObjectCollection GetScreens(IScreenFilter filter);

        /// <summary>Saves a changed screen (its layout).</summary>
        void Save(IScreen screen);
    }

    /// <summary>
    /// A monitor (video wall output) of a site.
    /// </summary>
    [ComVisible(true)]
    public interface IMonitor : IDataObject
    {
        /// <summary>The monitor's name.</summary>
        string Name { get; }

        /// <summary>The monitor's number in IntelliStream.</summary>
        int IntelliStreamMonitorNumber { get; }

        /// <summary>True when the monitor can show cameras of other sites.</summary>
        bool SupportsMultisite { get; }
    }

    /// <summary>
    /// Which monitors a monitor query returns, and in which order.
    /// </summary>
    [ComVisible(true)]
    public interface IMonitorFilter
    {
        /// <summary>Most monitors returned.</summary>
        int MaximumNumberOfReturnedObjects { get; set; }

        /// <summary>Keeps monitors whose name matches.</summary>
        void AddMonitorNameToFiltering(string name, FilterStringSearchType searchType);

        /// <summary>Keeps the monitor with this resource ID.</summary>
        void AddMonitorResourceIDToFiltering(string resourceID);

        /// <summary>Sorts by monitor name.</summary>
        void AddMonitorNameToSorting(SortingDirections direction);
    }

    /// <summary>
    /// The monitors of a site.
    /// </summary>
    [ComVisible(true)]
    public interface IMonitorManager : IManager
    {
        /// <summary>An empty filter for <see cref="GetMonitors"/>.</summary>
        IMonitorFilter NewMonitorFilter();

        /// <summary>The monitors the filter keeps (IMonitor items).</summary>
        DataObjectCollection GetMonitors(IMonitorFilter filter);

        /// <summary>The monitor with this resource ID, or null.</summary>
        IMonitor GetMonitorByResourceID(string resourceID);

        /// <summary>The monitor with this name, or null.</summary>
        IMonitor GetMonitorByName(string name);

        /// <summary>The monitor with this IntelliStream number, or null.</summary>
        IMonitor GetMonitorByIntelliStreamNumber(int number);
    }

    /// <summary>
    /// A camera tour (cameras shown one after another).
    /// </summary>
    [ComVisible(true)]
    public interface ITour : IDataObject
    {
    }

    /// <summary>
    /// One step of a tour (a camera shown for a while).
    /// </summary>
    [ComVisible(true)]
    public interface ITourItem
    {
    }

    /// <summary>
    /// Runs tours on monitors.
    /// </summary>
    [ComVisible(true)]
    public interface ITourManager : IManager
    {
        /// <summary>Starts the tour on the monitor.</summary>
        void Start(ITour tour, IMonitor monitor);
    }

    /// <summary>
    /// Drives the monitors of an IntelliStream installation.
    /// </summary>
    [ComVisible(true)]
    public interface IIntelliStreamManager : IManager
    {
        /// <summary>Shows the camera's live video on the monitor.</summary>
        void SwitchCameraOnMonitor(ICamera camera, IMonitor monitor);

        /// <summary>Plays the camera's recording from start to end on the monitor, from position.</summary>
        void StartPlaybackOnMonitor(ICamera camera, IMonitor monitor, DateTime start, DateTime end, DateTime position);

        /// <summary>Shows the next camera on the monitor.</summary>
        void SwitchToNextCamera(IMonitor monitor);

        /// <summary>Shows the previous camera on the monitor.</summary>
        void SwitchToPreviousCamera(IMonitor monitor);

        /// <summary>Clears the monitor.</summary>
        void ClearMonitor(IMonitor monitor);
    }
}
