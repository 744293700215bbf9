/*
 * Declares the COM-facing contract of a video display control. Dual interfaces with fixed GUIDs
 * and dispatch IDs cover opening media, display mapping and zoom, overlays, playbar, skin, PTZ,
 * audio, debug counters and error codes, along with the enums and event delegates they use.
 * INextivaVideoControlDisplay reaches the overlay interfaces through its Overlay, PtzOverlay and
 * PlaybarOverlay properties, and the playbar in turn exposes the skin. COM clients bind by GUID,
 * dispatch ID and vtable position, so GUIDs, DispIds, enum member order and interface member order
 * all form a binary contract with registered clients.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Syravex.Logging;
using MediaType = Syravex.VideoSolutions.Business.Common.MediaType;

namespace Syravex.VideoSolutions.Business.Client
{
  #region Interfaces

  /// <summary>
  /// Dual interface: script hosts call members through IDispatch by DispId, and early-bound clients
  /// call them through the vtable, so changing the GUID, a DispId or the member order breaks
  /// existing callers. DispIds are grouped in blocks by interface: 100 main control, 300 audio, 400
  /// overlay, 500 display, 600 debug, 700 playbar, 750 skin, 800 internal, 900 PTZ.
  /// </summary>
  [Guid("16F1E6C6-3E0A-4ced-AC09-402D6A6B663B")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlDisplay
  {
    /// <summary>
    /// ComVisible(false) keeps this member out of the exported type library, so only .NET callers
    /// can use it; the same holds for the other Rectangle, Point and ZoomRectangle members here.
    /// </summary>
    [DispId(500)]
    [ComVisible(false)]
    void Zoom(Rectangle rect);
    [DispId(501)]
    [ComVisible(false)]
    void ZoomF(RectangleF rectF);
    /// <summary>
    /// Client coordinates are integer window pixels and video coordinates are floating-point, so
    /// MapVideoToClient returns an integer Point and a round trip can lose the fractional part.
    /// </summary>
    [DispId(502)]
    [ComVisible(false)]
    PointF MapClientToVideo(Point p);
    [DispId(503)]
    [ComVisible(false)]
    Point MapVideoToClient(PointF p);
    [DispId(504)]
    int VideoWidth { get; }
    [DispId(505)]
    int VideoHeight { get; }
    [DispId(506)]
    int AspectX { get; }
    [DispId(507)]
    int AspectY { get; }
    /// <summary>
    /// These three properties return the overlay interfaces declared below, so COM clients reach
    /// every overlay feature through this one display interface.
    /// </summary>
    [DispId(508)]
    INextivaVideoControlOverlay Overlay { get; }
    [DispId(509)]
    INextivaVideoControlPtzOverlay PtzOverlay { get; }
    [DispId(510)]
    [ComVisible(false)]
    RectangleF ZoomRectangle { get; set; }
    [DispId(511)]
    INextivaVideoControlPlaybarOverlay PlaybarOverlay { get; }
  }

  /// <summary>
  /// Internal and not exported to COM; with no explicit values, members number from 0 in
  /// declaration order, Starting 0 through Failed 4.
  /// </summary>
  internal enum HttpDownloadStatus
  {
    Starting,
    Processing,
    Finished,
    Canceled,
    Failed
  }

  /// <summary>
  /// Exported to COM with its own GUID; members take implicit values in declaration order (None 0,
  /// LetterBox 1), so inserting or reordering members changes numbers that COM clients already
  /// send.
  /// </summary>
  [Guid("6813B5FE-0589-4e58-B2B6-420393DDED87")]
  [ComVisible(true)]
  public enum AspectRatioModes
  {
    None,
    LetterBox,
  }

  [Guid("5F847ADB-8301-4a46-9D8E-E0262A6F1D7D")]
  [ComVisible(true)]
  public enum DeblockingModes
  {
    None,
    Dithering,
    Complex
  }

  /// <summary>
  /// Values are positional: None 0, Simple 1, CopyField 2, Advanced 3, Fast 4, Full 5; a new mode
  /// must go at the end to keep the existing numbers.
  /// </summary>
  [Guid("2E68F251-0A93-4f7c-8537-5D75FD4A2475")]
  [ComVisible(true)]
  public enum DeinterlaceModes
  {
    None,
    Simple,
    CopyField,
    Advanced,
    /// <summary>The player's fast de-interlacing (the "Fast" preference).</summary>
    Fast,
    /// <summary>The player's full de-interlacing (the "Full" preference).</summary>
    Full
  }

  /// <summary>
  /// Works with raw Win32 window handles as IntPtr rather than managed controls, so the handles
  /// cross COM as pointer-sized integers.
  /// </summary>
  [Guid("E5381450-78EF-4acb-A4AD-95A5D198C77F")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  [CLSCompliant(false)]
  public interface INextivaVideoControlInternal
  {
    [DispId(800)]
    IntPtr VideoWindowHandle { get; set; }
    [DispId(801)]
    string Name { get; set; }
    [DispId(802)]
    void AddOverlayControl(IntPtr overlayWindowHandle);
    [DispId(803)]
    void RemoveOverlayControl(IntPtr overlayWindowHandle);
  }

  /// <summary>
  /// Main COM entry point. OpenLive, OpenRecorded, OpenFile and CurrentSite are marked Obsolete,
  /// which raises compiler warnings for .NET callers while those members keep their DispIds and
  /// vtable slots for COM clients.
  /// </summary>
  [Guid("37D051CA-DD47-4128-BAA7-1D23297F85F2")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControl
  {

    [Obsolete("Client applications should use the Open method with Nextiva 6.0 and newer versions.")]
    [DispId(100)]
    void OpenLive([MarshalAs(UnmanagedType.Interface)]Syravex.VideoSolutions.Business.Common.ICamera camera);

    /// <summary>
    /// DateTime parameters cross COM as OLE DATE values, and start and end bound the requested
    /// recorded interval.
    /// </summary>
    [Obsolete("Client applications should use the Open method with Nextiva 6.0 and newer versions.")]
    [DispId(101)]
    void OpenRecorded([MarshalAs(UnmanagedType.Interface)]Syravex.VideoSolutions.Business.Common.ICamera camera,
                      DateTime start, DateTime end);

    /// <summary>
    /// A byte[] return reaches COM clients as a SAFEARRAY of bytes.
    /// </summary>
    [DispId(102)]
    byte[] GetBitmap();

    [Obsolete("Client applications doesn't need to call this anymore")]
    [DispId(103)]
    Syravex.VideoSolutions.Business.Common.INextivaSite CurrentSite { [return: MarshalAs(UnmanagedType.Interface)]get; [param: MarshalAs(UnmanagedType.Interface)]set; }

    /// <summary>
    /// Events take DispIds like other members, but their delegate types are ComVisible(false), as
    /// declared near the end.
    /// </summary>
    [DispId(104)]
    event FrameDisplayedEventHandler FrameDisplayed;

    [DispId(105)]
    event NewFrameSizeEventHandler NewFrameSize;

    [DispId(106)]
    event AtVideoStartEventHandler AtVideoStart;

    [DispId(107)]
    event AtVideoEndEventHandler AtVideoEnd;

    [DispId(108)]
    event MessageEventHandler Message;

    [DispId(109)]
    void SaveImage(string fileName);

    [DispId(110)]
    ITourController TourController { [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(111)]
    event TourChangedEventHandler TourChanged;

    [Obsolete("Client applications should use the Open method with Nextiva 6.0 and newer versions.")]
    [DispId(112)]
    void OpenFile(string fileName);

    [DispId(113)]
    AspectRatioModes AspectRatioMode { get; set; }

    [DispId(114)]
    DeinterlaceModes DeinterlaceMode { get; set; }

    [DispId(115)]
    DeblockingModes DeblockingMode { get; set; }

    [DispId(116)]
    event OpenedEventHandler Opened;

    [DispId(117)]
    Syravex.VideoSolutions.Business.Common.IQualityProfile CustomQualityProfile { [return: MarshalAs(UnmanagedType.Interface)]get; [param: MarshalAs(UnmanagedType.Interface)]set; }

    [DispId(118)]
    Syravex.VideoSolutions.Business.Common.QualityProfileSelections QualityProfileSelection { get; set; }

    /// <summary>
    /// MarshalAs(UnmanagedType.Interface) passes the content as a COM interface pointer of the
    /// declared interface type, not as a variant.
    /// </summary>
    [DispId(119)]
    void Open([MarshalAs(UnmanagedType.Interface)]Syravex.VideoSolutions.Business.Common.IMediaContent mediaContent);

    [DispId(120)]
    bool Disable360LensDewarping { get; set; }

    [DispId(121)]
    VideoTransportProtocols AllowedTransportProtocols { get; set; }

    [DispId(122)]
    PlayerMode PlayerMode { get; }

    [DispId(123)]
    Syravex.VideoSolutions.Business.Common.IDigitalPtzPosition DigitalPtzPosition { [return: MarshalAs(UnmanagedType.Interface)] get; [return: MarshalAs(UnmanagedType.Interface)] set; }

    /// <summary>
    /// BStr marshaling makes the name a COM BSTR in both directions, which is also the default for
    /// strings on COM interfaces.
    /// </summary>
    [DispId(124)]
    string DigitalPresetName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(125)]
    [ComVisible(true)]
    int VideoControlId { get; }
  }

  /// <summary>
  /// No DispIds are given, so dispatch IDs are assigned automatically from member position.
  /// Removing or reordering any property, even an obsolete one, would shift the IDs and vtable
  /// slots of every property after it. Each property returns an int error code.
  /// </summary>
  [Guid("7893415D-2749-41DB-BC92-F238102386EA")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlErrors
  {
    [Obsolete("This error is no longer in use.")]
    int CurrentSiteNotSet { get; }
    [Obsolete("This error is no longer in use.")]
    int VideoControlDOMDocument { get; }
    int UnableToDisplayOverlayOnVideoControl { get; }
    int VideoControlUnknownError { get; }
    int UnknownVideoControlError { get; }
    int EncoderCommunicationError { get; }
    int StreamerCommunicationError { get; }
    [Obsolete("This error is no longer in use.")]
    int VSIPError { get; }
    [Obsolete("This error is no longer in use.")]
    int ComServerCommunicationError { get; }
    int TourIsEmptyError { get; }
    int CannotSynchronizeError { get; }
    int FileDoesNotExistError { get; }
    int VideoWasNotLoadedYetError { get; }
    int CannotDisplayVideo_BandwidthLimitation { get; }
    int CannotDisplayVideo_MaximumInstances { get; }
    int StreamerCommunicationError_ReachedInstancesLimitation { get; }
    int StreamerCommunicationError_ServerNotReachable { get; }
    int MediaManagerIsNotReachable { get; }
    int CustomQualityProfilePropertyNotSet { get; }
    int StreamDisconnected_MediaServicesVideoLanCapacityThresholdExceeded { get; }
    int CannotDisplayVideo_VideoLanCapacityThresholdReached { get; }
    int CannotDisplayVideo_GraphicAdaptorError { get; }
    int StreamDisconnected_UnknownError { get; }
    int StreamDisconnected_SourceRemovedException { get; }
    int CannotDisplayVideo_MediaGatewayInternalError { get; }
    int StreamDisconnected_NoStreamFromDevice { get; }
    int StreamDisconnected_DeviceOffline { get; }
    int StreamDisconnected_SiteNotReachableException { get; }
    int CannotDisplayVideo_TimeoutException { get; }
    int MediaFileNotSupported { get; }
    int CannotChangeQuality { get; }
    int CannotChangeQuality_BandwidthLimitationException { get; }
    int CannotChangeQuality_MaximumPassthroughInstancesException { get; }
    int CannotChangeQuality_MaximumTranscodedInstancesException { get; }
    int CannotChangeQuality_MaximumUserBandwidthReachedException { get; }
    int CannotChangeQuality_VideoLanCapacityThresholdReachedException { get; }
    int StreamDisconnected_SystemTransmissionModeChangedException { get; }
    int CannotDispalyVideo_UnsupportedByPlatform { get; }
    int CannotDispalyVideo_H265Audio { get; }

  }

  [Guid("08E78807-C139-4e4f-A74D-2199768BB4E1")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlPtzOverlay
  {
    [DispId(900)]
    Syravex.VideoSolutions.Business.Common.IPtzManager PtzManager { get; set; }
    [DispId(901)]
    bool ShowHud { get; set; }
    [DispId(902)]
    bool EnableMousePtzControl { get; set; }
    [DispId(903)]
    bool EnableDigitalPtz { get; set; }
    /// <summary>
    /// Obsolete; the attribute names the string-typed ThreeSixtyLensViewType as its replacement,
    /// and SupportedThreeSixtyLensViewTypes lists the strings as a read-only array.
    /// </summary>
    [Obsolete("Client applications should use the ThreeSixtyLensViewType property instead")]
    [DispId(904)]
    ImmervisionLensViewModes ImmervisionLensViewMode { get; set; }
    [DispId(905)]
    string ThreeSixtyLensViewType { get; set; }
    [DispId(906)]
    string[] SupportedThreeSixtyLensViewTypes { get; }

  }

  [Guid("64D660ED-110E-473f-8E74-2BD83513914C")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlDebug
  {
    [DispId(601)]
    double FrameRate { get; }
    [DispId(602)]
    int FramesDrawn { get; }
    [DispId(603)]
    int AudioBufferFullness { get; }
    [DispId(604)]
    bool DisplayDebugInfoOnOverlay { get; set; }

  }

  [Guid("2F468E50-4914-4b88-80E1-792D4F3BDF42")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlOverlay
  {
    [DispId(400)]
    bool DigitalZoom { get; set; }
    [DispId(401)]
    bool DisplayRate { get; set; }
    [DispId(402)]
    bool DisplayBufferingProgress { get; set; }
    [DispId(403)]
    string LoadingText { get; set; }
    /// <summary>
    /// GetGraphics hands out a managed Graphics object, while GetHdc gives a raw device context for
    /// native drawing on the same overlay.
    /// </summary>
    [DispId(404)]
    Graphics GetGraphics();
    [DispId(405)]
    IntPtr GetHdc();
    /// <summary>
    /// ReleaseHdc takes no handle, so each GetHdc is paired with a ReleaseHdc call on the same
    /// overlay instead of the handle being passed back.
    /// </summary>
    [DispId(406)]
    void ReleaseHdc();
    [DispId(407)]
    void ClearOverlay();
    [DispId(408)]
    bool ShowErrorMessages { get; set; }
    [DispId(409)]
    void ShowText(string s);
    [DispId(410)]
    string BufferingText { get; set; }
    [DispId(411)]
    ZoomExitOptions ZoomExitOption { get; set; }
    [DispId(412)]
    NotAvailableVideoModes NotAvailableVideoMode { get; set; }

  }

  [Guid("97D83B94-45FB-4c28-B988-A5BF1DFF251A")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlPlaybarOverlay
  {
    [DispId(700)]
    PlaybarModes PlaybarMode { get; set; }
    [DispId(701)]
    PlaybarTimeZoneModes TimeZoneMode { get; set; }
    [DispId(702)]
    string DateTimeFormat { get; set; }
    [DispId(703)]
    INextivaVideoControlSkin Skin { get; set; }
    [DispId(704)]
    DateTime StartMarkerTime { get; }
    [DispId(705)]
    DateTime EndMarkerTime { get; }
    [DispId(706)]
    bool Active { get; set; }
    [DispId(707)]
    bool Loop { get; set; }
    [DispId(708)]
    bool DisplaySiteName { get; set; }
    [DispId(709)]
    bool DisplayTitleBar { get; set; }
    [DispId(710)]
    string Title { get; set; }
    /// <summary>
    /// These three events use the plain EventHandler delegate, so they carry no payload beyond
    /// sender and empty arguments.
    /// </summary>
    [DispId(711)]
    event EventHandler TransportBarClick;
    [DispId(712)]
    event EventHandler StepForward;
    [DispId(713)]
    event EventHandler StepBackward;
    [DispId(714)]
    Boolean AlwaysDisplayDateTime { get; set; }
    [DispId(715)]
    bool DisplayFileName { get; set; }
    /// <summary>
    /// Nullable&lt;bool&gt; is a generic value type that COM interop does not marshal, so the
    /// property has no DispId and ComVisible(false) keeps it .NET-only.
    /// </summary>
    [ComVisible(false)]
    Boolean? IsRecording { get; }

    /// <summary>
    /// IsRecording takes no DispId, so the sequence continues directly from 715 to 716.
    /// </summary>
    [DispId(716)]
    PlaybarAutohide PlaybarAutohideMode { get; set; }

  }

  [Guid("1C50A662-C204-48ef-8E4F-F1BFD8D5FDD3")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface INextivaVideoControlSkin
  {
    [DispId(750)]
    Font CameraNameFont { get; set; }
    [DispId(751)]
    Color CameraNameColor { get; set; }
    [DispId(752)]
    Font DateTimeFont { get; set; }
    [DispId(753)]
    Bitmap SkinBitmap { get; set; }
    [DispId(754)]
    Brush GetBrush(NextivaVideoControlSkinBrushTypes type, Rectangle rect);
  }

  /// <summary>
  /// Volume is a plain int, and VolumeMin and VolumeMax are exposed as separate read-only bounds
  /// that a client reads before it sets a value.
  /// </summary>
  [Guid("FFBF3EEC-F449-4530-A8FB-6FD3DB5215E0")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface IAudioPlaybackController
  {
    [DispId(301)]
    bool Muted { get; set; }

    [DispId(302)]
    int VolumeMin { get; }

    [DispId(303)]
    int VolumeMax { get; }

    [DispId(304)]
    int Volume { get; set; }

    [DispId(305)]
    bool HasAudio { get; }

    [DispId(306)]
    bool CanPlayAudio { get; }
  }

  /// <summary>
  /// ComVisible(false) keeps these delegates out of the type library, even though events declared
  /// on the COM-visible INextivaVideoControl use them.
  /// </summary>
  [ComVisible(false)]
  public delegate void AtVideoStartEventHandler(object sender, EventArgs e);
  [ComVisible(false)]
  public delegate void AtVideoEndEventHandler(object sender, EventArgs e);
  [ComVisible(false)]
  public delegate void FrameDisplayedEventHandler(object sender, FrameDisplayedEventArgs e);

  /// <summary>
  /// Unlike the interfaces above, it has no Guid, InterfaceType or DispId attributes, so no fixed
  /// interface ID or dispatch ID is pinned for it.
  /// </summary>
  public interface INextivaVideoControlDiagnostics
  {
    Syravex.VideoSolutions.Business.Common.IMediaStatistics GetDiagnostics();
    bool EnablePerformanceCounters { get; set; }
    int PerformanceCountersPeriod { get; set; }
  }

  /// <summary>
  /// Hashtable is non-generic, so keys and values from GetObjects are untyped and callers must cast
  /// them. Every other member takes the IManager as an argument, and SetSite also takes the
  /// concrete NextivaSite class rather than the INextivaSite interface that CurrentSite uses.
  /// </summary>
  public interface IObjectProvider
  {
    Hashtable GetObjects();
    void SetSite(Syravex.VideoSolutions.Business.Common.IManager _manager, NextivaSite _site);
    void Login(Syravex.VideoSolutions.Business.Common.IManager _manager);
    void Logout(Syravex.VideoSolutions.Business.Common.IManager _manager);
    void Initialize(Syravex.VideoSolutions.Business.Common.IManager _manager);
  }

  #endregion
}
