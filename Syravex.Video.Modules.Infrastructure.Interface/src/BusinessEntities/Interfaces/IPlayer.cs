/*
 * Declares the video player contract. It covers opening live, recorded, file, multi-file and tour
 * content; transport control; overlays; and image capture. It also exposes playback state, the
 * time range and markers, and the 360-degree and digital PTZ settings. Each Play method with an
 * argument takes its own media-content type, while Play, Pause, Stop, Seek and Close take no
 * content. Four events report frames displayed, video opened, messages and playback-state changes.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System;
    using System.Windows.Forms;
    using Syravex.VideoSolutions.Business.Client;
    using Syravex.VideoSolutions.Business.Common;

    public interface IPlayer : IExtensibleObject
    {
        event EventHandler<FrameDisplayEventArgs> FrameDisplay;

        event EventHandler<VideoOpenedEventArgs> VideoOpened;

        event EventHandler<MessageEventArgs> Message;

        event EventHandler<PlaybackStateChangedEventArgs> PlaybackStateChanged;

        /// <summary>
        /// The content-specific openers. Each accepts only its own content interface, so the caller
        /// chooses the method that matches the kind of content.
        /// </summary>
        void PlayLive(IReviewLiveMediaContent mediaContnet);

        void PlayRecorded(IReviewRecordedMediaContent mediaContnet);

        void PlayFile(IReviewFileMediaContent mediaContnet);

        void PlayFiles(IReviewMediaBinderContent mediaContnet);

        void PlayTour(IReviewTourMediaContent mediaContnet);

        void Play();

        void Pause();

        void Stop();

        /// <summary>
        /// Takes an absolute DateTime, not a TimeSpan offset from StartTime.
        /// </summary>
        void Seek(DateTime seekTime);

        void Close();

        void SaveImage(string path);

        /// <summary>
        /// GetBitmap hands the image back as bytes, while SaveImage writes it to the given path.
        /// </summary>
        byte[] GetBitmap();

        /// <summary>
        /// Overlays are WinForms Controls, and each Add call has a matching Remove call that takes
        /// the same control.
        /// </summary>
        void AddOverlayControl(Control overlay);

        void RemoveOverlayControl(Control overlay);

        /// <summary>
        /// The status image comes with tooltip text. RemoveOverlayStatusImage takes no argument, so
        /// it does not name which image to remove.
        /// </summary>
        void AddOverlayStatusImage(string imagePath, string imagetooltip);

        void RemoveOverlayStatusImage();

        void SetCursor(Cursor cursor);

        double Rate { get; set; }

        /// <summary>
        /// Nullable, so null is a valid answer beside true and false.
        /// </summary>
        bool? IsRecording { get; }

        bool PlayOnOpen { get; set; }

        bool IsOpened { get; }

        bool VideoLoaded { get; }

        IReviewMediaContent PlayingItem { get; }

        ContentType PlayMode { get; }

        DateTime StartTime { get; }

        DateTime EndTime { get; }

        bool ContinuousPlayback { get; set; }

        /// <summary>
        /// Gets the start time of the timeline bar marker.
        /// </summary>
        /// <value>
        /// The start time of the timeline bar marker.
        /// </value>
        DateTime StartMarker { get; }

        /// <summary>
        /// Gets the end time of the timeline bar marker.
        /// </summary>
        /// <value>
        /// The end time of the timeline bar marker.
        /// </value>
        DateTime EndMarker { get; }

        /// <summary>
        /// Unlike StartMarker and EndMarker, the export markers are settable.
        /// </summary>
        DateTime StartExportMarker { get; set; }

        DateTime EndExportMarker { get; set; }

        DateTime CurrentFrameTime { get; }

        ReviewTimeZoneMode TimeZoneMode { get; }

        bool DigitalZoom { get; set; }

        AspectRatioMode AspectRatio { get; set; }

        bool Disable360LensDewarping { get; set; }

        IPlayerPtzOverlay PtzOverlay { get; }

        /// <summary>
        /// Write-only: callers can set the wait text but cannot read it back.
        /// </summary>
        string PlayerWaitMessage { set; }

        string DateTimeFormat { get; set; }

        string PlayerID { get; }

        /// <summary>
        /// newPosition is optional and is null when the caller omits it.
        /// </summary>
        void ModifyRange(DateTime newStartTime, DateTime newEndTime, DateTime? newPosition = null);

        ReviewPlaybackStates PlaybackState { get; }

        DateTime MaxAvailableTime { get; }

        string[] ThreeSixtyViewTypes { get; }

        string SelectedThreeSixtyViewType { get; set; }

        /// <summary>
        /// A method, kept beside the ThreeSixtyViewTypes array and the selected view type string.
        /// </summary>
        bool IsThreeSixty();

        IReviewDigitalPtzPosition DigitalPtzPosition { get; }

        string DigitalPresetName { get; }
    }

    /// <summary>
    /// PTZ settings reached through IPlayer.PtzOverlay: mouse PTZ control, the HUD, digital PTZ,
    /// and a read-only PTZ manager.
    /// </summary>
    public interface IPlayerPtzOverlay
    {
        bool EnableMousePtzControl { get; set; }

        bool ShowHud { get; set; }

        bool EnableDigitalPtz { get; set; }

        IPtzManager PtzManager { get; }
    }
}
