using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// Lens of a camera.
    /// </summary>
    public enum LensTechnologies
    {
        /// <summary>An ordinary lens.</summary>
        Standard,
        /// <summary>A panomorph (360 degree) lens.</summary>
        Panomorph
    }

    /// <summary>
    /// How a panomorph camera is mounted.
    /// </summary>
    public enum MountingType
    {
        /// <summary>On the ceiling, looking down.</summary>
        Ceiling,
        /// <summary>On a wall, looking ahead.</summary>
        Wall,
        /// <summary>On the ground, looking up.</summary>
        Ground
    }

    /// <summary>
    /// Image format of a still image.
    /// </summary>
    public enum ImageFormat
    {
        /// <summary>JPEG.</summary>
        Jpeg,
        /// <summary>Bitmap.</summary>
        Bmp
    }

    /// <summary>
    /// A still image taken from a camera.
    /// </summary>
    [ComVisible(true)]
    public interface IImage
    {
    }

    /// <summary>
    /// A camera of a site.
    /// </summary>
    [ComVisible(true)]
    public interface ICamera : IDataObject
    {
        /// <summary>The camera's name.</summary>
        string Name { get; set; }

        /// <summary>Whether the recorder reaches the camera.</summary>
        CameraConnectionStates ConnectionState { get; }

        /// <summary>Whether the camera records.</summary>
        RecStatus RecordingStatus { get; }

        /// <summary>True when an audio source goes with the camera.</summary>
        bool HasAudioAssociated { get; }

        /// <summary>True when the camera can pan, tilt and zoom.</summary>
        bool IsPTZ { get; }

        /// <summary>The camera's lens.</summary>
        LensTechnologies LensTechnology { get; }

        /// <summary>The camera's number in IntelliStream.</summary>
        int IntelliStreamCameraNumber { get; }

        /// <summary>The groups the camera belongs to (ICameraGroup items).</summary>
        DataObjectCollection CameraGroups { get; }
    }

    /// <summary>
    /// A group of cameras of a site; groups form a tree.
    /// </summary>
    [ComVisible(true)]
    public interface ICameraGroup : IDataObject
    {
        /// <summary>The group's name.</summary>
        string Name { get; }

        /// <summary>Number of groups directly under this one.</summary>
        int GroupChildCount { get; }

        /// <summary>The group above this one, null for a root group.</summary>
        ICameraGroup Parent { get; }

        /// <summary>The groups directly under this one (ICameraGroup items).</summary>
        DataObjectCollection ChildrenGroups { get; }

        /// <summary>The cameras of the group (ICamera items).</summary>
        DataObjectCollection Cameras { get; }
    }

    /// <summary>
    /// Which cameras a camera query returns.
    /// </summary>
    [ComVisible(true)]
    public interface ICameraFilter
    {
        /// <summary>Most cameras returned.</summary>
        int MaximumNumberOfReturnedObjects { get; set; }

        /// <summary>Keeps cameras whose name matches.</summary>
        void AddCameraNameToFiltering(string name, FilterStringSearchType searchType);

        /// <summary>Keeps the camera with this resource ID.</summary>
        void AddCameraResourceIDToFiltering(int resourceID);
    }

    /// <summary>
    /// Raises the events of one camera.
    /// </summary>
    [ComVisible(true)]
    public interface ICameraEventsManager
    {
        /// <summary>Raised when the recorder gains or loses the camera.</summary>
        event ConnectionStateChangedEventHandler ConnectionStateChanged;
    }

    /// <summary>
    /// The cameras of a site.
    /// </summary>
    [ComVisible(true)]
    public interface ICameraManager : IManager
    {
        /// <summary>Raised when a camera's properties change.</summary>
        event CameraChangedEventHandler CameraChanged;

        /// <summary>Raised when a PTZ camera's control status changes.</summary>
        event PtzStatusChangedEventHandler PtzStatusChanged;

        /// <summary>An empty filter for <see cref="GetCameras"/>.</summary>
        ICameraFilter NewCameraFilter();

        /// <summary>The cameras the filter keeps (ICamera items).</summary>
        DataObjectCollection GetCameras(ICameraFilter filter);

        /// <summary>The cameras the filter keeps, with their basic information only.</summary>
        DataObjectCollection GetCamerasBasicInformation(ICameraFilter filter);

        /// <summary>The camera with this resource ID, or null.</summary>
        ICamera GetCameraByResourceID(string resourceID);

        /// <summary>The camera with this name, or null.</summary>
        ICamera GetCameraByName(string name);

        /// <summary>The camera with this IntelliStream number, or null.</summary>
        ICamera GetCameraByIntelliStreamNumber(int number);

        /// <summary>Saves a changed camera.</summary>
        void Save(ICamera camera);

        /// <summary>The events manager of the camera.</summary>
        ICameraEventsManager GetEventsManager(ICamera camera);

        /// <summary>The PTZ manager of a PTZ camera.</summary>
        IPtzManager GetPtzManager(ICamera camera);

        /// <summary>The camera's latest still image.</summary>
        IImage GetLatestStillImage(ICamera camera, ImageFormat format);

        /// <summary>The camera's still image at the given time.</summary>
        IImage GetStillImage(ICamera camera, DateTime time, ImageFormat format);
    }

    /// <summary>
    /// The camera groups of a site.
    /// </summary>
    [ComVisible(true)]
    public interface ICameraGroupManager : IManager
    {
        /// <summary>The root groups (ICameraGroup items).</summary>
        DataObjectCollection GetRootCameraGroups();

        /// <summary>The groups with this name (ICameraGroup items).</summary>
        DataObjectCollection GetCameraGroupsByName(string name);

        /// <summary>The group with this resource ID, or null.</summary>
        ICameraGroup GetCameraGroupByResourceID(string resourceID);

        /// <summary>Saves the cameras added to and removed from the group's Cameras.</summary>
        void Save(ICameraGroup group);
    }
}
