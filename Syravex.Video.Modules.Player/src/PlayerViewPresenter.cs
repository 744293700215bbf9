/*
 * Drives a video player control held by an IPlayerView, loading live, recorded, file, multi-file
 * and tour content into it and keeping the presenter's own playback state. Each Play method
 * records the content mode and item, gets an IMediaContent from the site's content manager, may
 * switch the quality profile, and opens the player. The player's opened callback then seeks,
 * applies deinterlacing, plays or pauses, applies any digital preset and publishes a global
 * PlayerOpened topic. The first displayed frame raises VideoLoadingCompleted, and failures raise
 * VideoLoadingFailed. Close clears the shared state fields and publishes PlayerClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using IDataObject = Syravex.VideoSolutions.Business.Common.IDataObject;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Player {
  public class PlayerViewPresenter : Presenter<IPlayerView> {

    /// <summary>
    /// Content mode of the current item, set at the start of each Play method.
    /// GetQualityProfilePrefernce and OnPlayerOpened both read it, so it must be set before either
    /// runs; Unknown means nothing is open.
    /// </summary>
    private ContentType m_PlayerMode = ContentType.Unknown;
    private bool m_PlayOnOpen = true;
    /// <summary>
    /// Last seek target set through SeekPlayerTime; DateTime.MinValue means no seek has been made
    /// since the last Close.
    /// </summary>
    private DateTime m_SeekTime = DateTime.MinValue;
    /// <summary>
    /// Export range markers; both are DateTime.MinValue when unset, and PlayLive, PlayRecorded and
    /// Close clear them.
    /// </summary>
    private DateTime m_StartExportMarker = DateTime.MinValue;
    private DateTime m_EndExportMarker = DateTime.MinValue;
    private IReviewMediaContent m_PlayingItem;
    /// <summary>
    /// Changes only through this presenter's Play and Pause methods. The Play or Pause that
    /// OnPlayerOpened calls on the player directly leaves it unchanged.
    /// </summary>
    private PlayerState m_PlayerState;
    private bool m_IsOpened;
    private DateTime m_StartTime;
    private DateTime m_EndTime;
    /// <summary>
    /// Set by the player's Disposed handler; Close checks it so that it never calls into a disposed
    /// player.
    /// </summary>
    private bool m_PlayerDisposed;

    #region Events

    ///<summary>Raised when the player view is finished loading</summary>
    public event EventHandler VideoLoadingCompleted;

    ///<summary>Raised when the video fails to load</summary>
    public event EventHandler<EventArgs<Exception>> VideoLoadingFailed;

    /// <summary>
    /// Re-raises error messages from the player control to subscribers, after Player_Message has
    /// shown and logged them.
    /// </summary>
    public event EventHandler<MessageEventArgs> Message;
    #endregion

    /// <summary>
    /// Wires this presenter to the player control once the view exists, then applies the overlay
    /// preference and starts muted. UnRegisterFromEvents removes the same two handlers.
    /// </summary>
    public override void OnViewReady() {
      base.OnViewReady();
      ((IComponent)this.View.Player).Disposed += new EventHandler(Player_Disposed);
      this.View.Player.Message += new MessageEventHandler(Player_Message);

      InitializePlayerPreferences();
      Mute();
    }

    /// <summary>
    /// Resolved lazily from the root work item's services and cached; the setter replaces the
    /// cached instance. GetQualityProfilePrefernce falls back to Auto when this is null.
    /// </summary>
    public ISitesManagerService SiteManagerService {
      get {
        if (m_SiteManagerService == null) {
          m_SiteManagerService = WorkItem.RootWorkItem.Services.Get<ISitesManagerService>();
        }
        return m_SiteManagerService;
      }
      set { m_SiteManagerService = value; }
    }

    /// <summary>
    /// Filled by CompositeUI dependency injection and used only to put the user name in permission
    /// log lines.
    /// </summary>
    IUserInformationService m_UserInformationService;
    [ServiceDependency]
    public IUserInformationService UserInformationService {
      get { return m_UserInformationService; }
      set { m_UserInformationService = value; }
    }

    /// <summary>
    /// Raises VideoLoadingCompleted once per load. Each Play method (except PlayFiles) and
    /// OnPlayerOpened reset m_VideoLoaded to false, so the first frame after opening fires the
    /// event and later frames do nothing.
    /// </summary>
    internal void OnFrameDisplayed(object sender, FrameDisplayedEventArgs e) {
      if (!m_VideoLoaded) {
        m_VideoLoaded = true;
        RaiseVideoLoadingCompleted();
      }
    }

    private void InitializePlayerPreferences() {
      // Reads the setting with true as the default, so the buffering progress shows unless the
      // setting turns it off.
      this.View.Player.Overlay.DisplayBufferingProgress = ReviewHelper.Instance.Settings.GetBoolean(
        "DisplayBufferingProgress", true);
    }

    private void RaiseVideoLoadingCompleted() {
      if (VideoLoadingCompleted != null) {
        VideoLoadingCompleted(this, EventArgs.Empty);
      }
    }

    private void RaiseVideoLoadingFailed(Exception ex) {
      if (VideoLoadingFailed != null) {
        VideoLoadingFailed(this, new EventArgs<Exception>(ex));
      }
    }

    public void OnCloseView() {
      CloseView();
    }

    /// <summary>
    /// True once a frame has been shown for the current item, and reset whenever a new item is
    /// opened or closed.
    /// </summary>
    private bool m_VideoLoaded = false;
    private ISitesManagerService m_SiteManagerService;

    /// <summary>
    /// Volume and its bounds pass straight through to the player control; nothing here clamps the
    /// value.
    /// </summary>
    public int Volume {
      get {
        return this.View.Player.Volume;
      }
      set {
        this.View.Player.Volume = value;
      }
    }

    public int VolumeMax {
      get {
        return this.View.Player.VolumeMax;
      }
    }

    public int VolumeMin {
      get {
        return this.View.Player.VolumeMin;
      }
    }

    /// <summary>
    /// Unlike the public Seek, this also records the target in m_SeekTime. OnPlayerOpened uses it
    /// for the initial seek.
    /// </summary>
    private void SeekPlayerTime(DateTime seekTime) {
      m_SeekTime = seekTime;
      this.View.Player.Seek(seekTime);
    }

    internal bool ContinuousPlayback {
      get {
        return this.View.Player.ContinuousPlayback;
      }
      set {
        this.View.Player.ContinuousPlayback = value;
      }
    }

    /// <summary>
    /// Reads the site from the work item state and asks it for the content manager under a fixed
    /// key. Any failure, including a missing site, is logged and gives null. The Play methods then
    /// throw on the null manager, and their catch raises VideoLoadingFailed.
    /// </summary>
    private IMediaContentManager GetContentManager() {
      try {
        INextivaSite site = this.WorkItem.State["NextivaSite"] as INextivaSite;
        IMediaContentManager ObjMediaContentManager =
          (IMediaContentManager)site.GetObject("DF5B068A-DDB5-4495-92AF-8BB8382E8F75");

        return ObjMediaContentManager;
      }
      catch (Exception ex) {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
      }
      return null;
    }

    /// <summary>
    /// Maps the named property value Full, Fast or None to the player's deinterlace mode. Any other
    /// value, or no property service, leaves the current mode as it is.
    /// </summary>
    private void SetInterlacingMode(string name) {
      if (PropertyService != null) {
        switch (PropertyService[name]) {
          case "Full":
            this.View.Player.DeinterlaceMode = DeinterlaceModes.Full;
            break;

          case "Fast":
            this.View.Player.DeinterlaceMode = DeinterlaceModes.Fast;
            break;

          case "None":
            this.View.Player.DeinterlaceMode = DeinterlaceModes.None;
            break;
        }
      }
    }

    /// <summary>
    /// Applies the live setting only when the current item is live content, so a settings change
    /// event during playback of another type has no effect.
    /// </summary>
    private void SetLiveInterlacingMode() {
      if (m_PlayingItem is IReviewLiveMediaContent) {
        SetInterlacingMode("Live De-Interlacing Mode");
      }
    }

    /// <summary>
    /// Same as the live variant, but only for recorded content and using the playback setting.
    /// </summary>
    private void SetPlayBackInterlacingMode() {
      if (m_PlayingItem is IReviewRecordedMediaContent) {
        SetInterlacingMode("Playback De-Interlacing Mode");
      }
    }
    #region Player Operations

    internal void UnMute() {
      this.View.Player.Muted = false;
    }

    internal void Mute() {
      this.View.Player.Muted = true;
    }

    /// <summary>
    /// Seeks the player without updating m_SeekTime, unlike SeekPlayerTime.
    /// </summary>
    public void Seek(DateTime seekTime) {
      this.View.Player.Seek(seekTime);
    }

    /// <summary>
    /// Logs the failure and rethrows it, so the caller still sees the exception.
    /// </summary>
    public void Stop() {
      try {
        this.View.Player.Stop();
      }
      catch (Exception ex) {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
        throw;
      }
    }

    private void ClearExportMarkers() {
      m_EndExportMarker = DateTime.MinValue;
      m_StartExportMarker = DateTime.MinValue;
    }

    /// <summary>
    /// Starts live video for a camera. Any exception, including a null content manager or a failed
    /// translation, is reported through VideoLoadingFailed rather than thrown. Play continues
    /// asynchronously in OnPlayerOpened once the player reports it is open.
    /// </summary>
    public void PlayLive(IReviewLiveMediaContent mediaContnet) {

      try {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Recieved request to play live for: " + mediaContnet.ContentItem.Name);

        // The mode is set first because GetQualityProfilePrefernce below picks the live quality
        // setting from it.
        m_PlayerMode = ContentType.Live;
        m_IsOpened = false;
        m_VideoLoaded = false;
        ClearExportMarkers();

        PlayingItem = mediaContnet;

        IMediaContentManager contentManager = GetContentManager();
        IReviewCamera camera = mediaContnet.ContentItem as IReviewCamera;
        // The review camera is translated into the client SDK camera type that the content manager
        // and quality lookup expect.
        ICamera sdkcamera = Translator.Translate<ICamera>(camera);

        IMediaContent content = contentManager.GetLive(sdkcamera);
        QualityProfileSelections newProfilePref = GetQualityProfilePrefernce(sdkcamera);
        // The player is closed and reconfigured only when the profile actually changes. When it
        // stays the same, Open replaces the content without an explicit Close.
        if (newProfilePref != this.View.Player.QualityProfileSelection) {
          this.View.Player.Close();
          this.View.Player.QualityProfileSelection = newProfilePref;
        }

        this.View.Player.Open(content);
      }
      catch (Exception ex) {
        RaiseVideoLoadingFailed(ex);
      }
    }

    /// <summary>
    /// Starts recorded video for the camera over the content's StartTime to EndTime range. It
    /// follows the same flow as PlayLive, and any seek or pause request on the content is applied
    /// later in OnPlayerOpened.
    /// </summary>
    public void PlayRecorded(IReviewRecordedMediaContent mediaContnet) {

      try {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Recieved request to play recorded for: " +
          mediaContnet.ContentItem.Name);

        m_PlayerMode = ContentType.Recorded;
        m_IsOpened = false;
        m_VideoLoaded = false;
        ClearExportMarkers();

        PlayingItem = mediaContnet;
        // The recording plays on past its range when its content asks for it.
        this.View.Player.ContinuousPlayback = mediaContnet.ContinuousPlayback;

        IMediaContentManager contentManager = GetContentManager();
        IReviewCamera camera = mediaContnet.ContentItem as IReviewCamera;
        ICamera sdkcamera = Translator.Translate<ICamera>(camera);

        IMediaContent content = contentManager.GetRecorded(
          sdkcamera, mediaContnet.StartTime, mediaContnet.EndTime);

        // Because m_PlayerMode is Recorded here, the quality lookup reads the playback quality
        // setting rather than the live one.
        QualityProfileSelections newProfilePref = GetQualityProfilePrefernce(sdkcamera);
        if (newProfilePref != this.View.Player.QualityProfileSelection) {
          this.View.Player.Close();
          this.View.Player.QualityProfileSelection = newProfilePref;
        }

        this.View.Player.Open(content);
      }
      catch (Exception ex) {
        RaiseVideoLoadingFailed(ex);
      }
    }

    /// <summary>
    /// Opens a single file. File mode always gets the Auto quality profile, and the player is
    /// closed unconditionally before opening. Export markers and m_IsOpened are not reset here.
    /// </summary>
    public void PlayFile(IReviewFileMediaContent mediaContnet) {
      try {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Recieved request to play file for: " +
          mediaContnet.ContentItem.Name);

        m_PlayerMode = ContentType.File;
        m_VideoLoaded = false;
        PlayingItem = mediaContnet;
        this.View.Player.Close();
        this.View.Player.QualityProfileSelection = GetQualityProfilePrefernce(null);
        IMediaContentManager contentManager = GetContentManager();
        IMediaContent content;
        // Alarm attachments open as an image positioned at the alarm's timestamp; every other file
        // opens by path.
        if (mediaContnet is ReviewAlarmFileMediaContent) {
          ReviewAlarmFileMediaContent ralmc = mediaContnet as ReviewAlarmFileMediaContent;
          content = contentManager.GetImage(mediaContnet.File.Path, ralmc.Attachment.Alarm.Timestamp);
        }
        else {
          content = contentManager.GetFile(mediaContnet.File.Path);
        }
        this.View.Player.Open(content);
      }
      catch (Exception ex) {
        RaiseVideoLoadingFailed(ex);
      }
    }

    /// <summary>
    /// Plays the clips of an export job as one recorded content. A null data object gives the Auto
    /// profile, the player is not closed first, and the playbar hides the file name.
    /// </summary>
    public void PlayFiles(IReviewMediaBinderContent mediaContnet) {
      try {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Recieved request to play file for: " +
          mediaContnet.ContentItem.Name);

        m_PlayerMode = ContentType.Recorded;
        PlayingItem = mediaContnet;
        this.View.Player.QualityProfileSelection = GetQualityProfilePrefernce(null);

        IMediaContentManager contentManager = GetContentManager();
        IMediaContent content = contentManager.GetFiles(
          GetMediaClips(mediaContnet.ExportJob.MediaClips), null);

        this.View.Player.PlaybarOverlay.DisplayFileName = false;

        this.View.Player.Open(content);
      }
      catch (Exception ex) {
        RaiseVideoLoadingFailed(ex);
      }
    }

    /// <summary>
    /// Builds one clip descriptor per exported clip file, in list order; an empty list yields an
    /// empty array.
    /// </summary>
    private MediaContentClipInfo[] GetMediaClips(IList<IReviewExportMediaClip> exportedJobClips) {
      List<MediaContentClipInfo> clips = new List<MediaContentClipInfo>();
      foreach (IReviewExportMediaClip clip in exportedJobClips) {
        clips.Add(new MediaContentClipInfo(clip.File));
      }

      return clips.ToArray();
    }

    /// <summary>
    /// Plays a camera tour. The tour is translated to the SDK type and used both to build the
    /// content and to choose the quality profile, which for Tour mode reads the live quality
    /// setting.
    /// </summary>
    public void PlayTour(IReviewTourMediaContent mediaContnet) {
      try {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Recieved request to play tour for: " +
          mediaContnet.ContentItem.Name);

        IReviewTour IRTour = mediaContnet.ContentItem as IReviewTour;
        ITour tour = Translator.Translate<ITour>(IRTour);

        m_PlayerMode = ContentType.Tour;
        m_VideoLoaded = false;

        PlayingItem = mediaContnet;

        IMediaContentManager contentManager = GetContentManager();
        IMediaContent content = contentManager.GetTour(tour);
        QualityProfileSelections newProfilePref = GetQualityProfilePrefernce(tour);

        if (newProfilePref != this.View.Player.QualityProfileSelection) {
          this.View.Player.Close();
          this.View.Player.QualityProfileSelection = newProfilePref;
        }
        this.View.Player.Open(content);
      }
      catch (Exception ex) {
        RaiseVideoLoadingFailed(ex);
      }
    }

    /// <summary>
    /// Closes the player and resets every piece of playback state to its initial value, then
    /// publishes PlayerClose globally. It does nothing once the player is disposed. Errors are
    /// shown in a message box and logged rather than thrown, so callers such as OnPlayerOpened's
    /// catch blocks can call it freely.
    /// </summary>
    internal void Close() {
      try {
        if (!m_PlayerDisposed && !View.Player.IsDisposed) {
          this.View.Player.Close();
          // Resets the playback rate so the next item starts at normal speed.
          this.View.Player.Rate = 1;
          m_PlayingItem = null;
          m_PlayerMode = ContentType.Unknown;
          m_SeekTime = DateTime.MinValue;
          m_VideoLoaded = false;
          m_IsOpened = false;
          m_StartExportMarker = DateTime.MinValue;
          m_EndExportMarker = DateTime.MinValue;
          WorkItem.EventTopics["PlayerClose"].Fire(this,
            new EventArgs<IPlayer>(View), WorkItem, PublicationScope.Global);
        }
      }
      catch (Exception ex) {
        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK,
        MessageBoxIcon.Error);
        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
      }
    }

    internal bool PlayerDisposed {
      get { return m_PlayerDisposed; }
      set { m_PlayerDisposed = value; }
    }

    /// <summary>
    /// Records disposal so Close stops touching the control, and drops the view's player extension
    /// entry if one is present.
    /// </summary>
    private void Player_Disposed(object sender, EventArgs e) {
      m_PlayerDisposed = true;
      if (View.ExtensionData.ContainsKey("NextivaPlayerExtenstion")) {
        View.ExtensionData.Remove("NextivaPlayerExtenstion");
      }
    }

    /// <summary>
    /// Handles the player's opened callback for whatever Play method ran last. It caches the range,
    /// does the initial seek for recorded items, applies deinterlacing for the mode, then plays or
    /// pauses, applies the digital preset and publishes PlayerOpened. Any failure is shown, logged,
    /// raised as VideoLoadingFailed and followed by Close.
    /// </summary>
    internal void OnPlayerOpened(object sender, OpenedEventArgs e) {
      try {
        m_IsOpened = true;
        m_VideoLoaded = false;
        // The range is cached so StartTime and EndTime still answer if the view later has no
        // player.
        this.m_StartTime = View.Player.Start;
        this.m_EndTime = View.Player.End;

        IReviewRecordedMediaContent rrmc = this.m_PlayingItem as IReviewRecordedMediaContent;
        if (rrmc != null) {
          // DateTime.MinValue on the content means there is no requested position, so no seek
          // happens.
          if (rrmc.SeekTime != DateTime.MinValue) {
            DateTime seekTime = rrmc.SeekTime;
            // Only alarm video adjusts its seek target into the opened range; other recorded
            // content seeks to the exact requested time.
            if (rrmc is IReviewAlarmVideoMediaContent) {
              ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Start Time:{0}, End Time:{1}, Seek Time:{2}",
              this.m_StartTime.ToString(), this.m_EndTime.ToString(), rrmc.SeekTime.ToString()));
              seekTime = ManipulateSeekTime(this.m_StartTime, this.m_EndTime, rrmc.SeekTime);
              ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Old Seek Time:{0}, New seek Time:{1}",
                rrmc.SeekTime.ToString(), seekTime.ToString()));
            }
            SeekPlayerTime(seekTime);
          }
        }

        // Tour shares the live deinterlacing path; file content gets no deinterlacing change.
        if (m_PlayerMode == ContentType.Live || m_PlayerMode == ContentType.Tour) {
          SetLiveInterlacingMode();
        }
        else if (m_PlayerMode == ContentType.Recorded) {
          SetPlayBackInterlacingMode();
        }

        if (View != null && View.PlayingItem != null &&
          View.PlayingItem.ContentInfo != null) {
          ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("OnPlayerOpened Camera open: {0}",
            View.PlayingItem.ContentInfo.Name));

        }

        bool pauseOnOpen = (rrmc != null) ? rrmc.PauseOnOpen : false;
        // Live video always plays. Other content plays only if the view's PlayOnOpen flag is set
        // and the recorded content did not ask to pause on open. For example, recorded content
        // with PauseOnOpen true opens paused even when PlayOnOpen is true.
        if (m_PlayerMode == ContentType.Live || (View.PlayOnOpen && !pauseOnOpen)) {
          this.View.Player.Play();
        }
        else {
          this.View.Player.Pause();
        }

        OpenDigitalPreset();

        // fire event player opened
        WorkItem.EventTopics["PlayerOpened"].Fire(this,
          new EventArgs<IPlayer>(View), WorkItem, PublicationScope.Global);
      }
      catch (ClientSDKException ex) {
        // SDK errors are localized from their HResult code with the SDK message as the fallback;
        // other exceptions get a generic message.
        string msg = ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message);
        ExtendedMessageBox.ShowMessage(msg, System.Windows.Forms.MessageBoxButtons.OK,
        System.Windows.Forms.MessageBoxIcon.Error);
        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
        RaiseVideoLoadingFailed(ex);
        Close();
      }
      catch (Exception ex) {
        ExtendedMessageBox.ShowMessage(
          ReviewLocalizationManager.Instance.LocalizeString("Failed to open video."),
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
        RaiseVideoLoadingFailed(ex);
        Close();
      }
    }

    /// <summary>
    /// Chooses a digital PTZ position from the playing item's preset and applies it to the player.
    /// A preset carrying extension data uses the extension's position; a recorded preset without
    /// extension data is translated from its own PtzPosition. With no preset, the player's position
    /// is left alone.
    /// </summary>
    private void OpenDigitalPreset() {
      IDigitalPreset preset = null;
      IReviewLiveMediaContent lMedia = this.m_PlayingItem as IReviewLiveMediaContent;
      if ((lMedia != null) && (lMedia.DigitalPreset != null)) {
        preset = lMedia.DigitalPreset.ExtensionData["NextivaDigitalPresetExtenstion"] as IDigitalPreset;
      }
      IReviewRecordedMediaContent dMedia = this.m_PlayingItem as IReviewRecordedMediaContent;
      // This is checked after the live case, so for an item that is recorded content, the recorded
      // preset's choice is the one applied.
      if ((dMedia != null) &&
          (dMedia.DigitalPreset != null) &&
          (dMedia.DigitalPreset.ExtensionData.Count > 0)) {
        preset = dMedia.DigitalPreset.ExtensionData["NextivaDigitalPresetExtenstion"] as IDigitalPreset;
      }

      if ((dMedia != null) &&
          (dMedia.DigitalPreset != null) &&
          (dMedia.DigitalPreset.ExtensionData.Count == 0)) {
        View.Player.DigitalPtzPosition = Translator.Translate<IDigitalPtzPosition>(dMedia.DigitalPreset.PtzPosition);
      }

      // A live preset's extension lookup may give null, in which case nothing is applied here.
      if (preset != null) {
        this.View.Player.DigitalPtzPosition = preset.Position;
      }
    }

    /// <summary>
    /// Computes the initial seek point for alarm video: the requested time capped at the range end,
    /// moved 4 seconds earlier, or the range start if the request is at or before it. With range
    /// 10:00:00 to 10:05:00, a request of 10:07:00 gives 10:04:56, 10:02:00 gives 10:01:56, and
    /// 09:59:00 gives 10:00:00.
    /// </summary>
    private DateTime ManipulateSeekTime(DateTime startTime, DateTime endTime, DateTime seekTime) {
      DateTime newSeekTime = seekTime;
      try {
        // Make sure that we always seek inside our time range
        newSeekTime = new DateTime(Math.Min(endTime.Ticks, seekTime.Ticks));

        // Seek 4 seconds before the desired time (just to speed up seek)
        newSeekTime = newSeekTime.AddSeconds(-4);

        // Make sure that we always seek inside our time range
        if (seekTime <= startTime) {
          newSeekTime = startTime;
        }
      }
      catch (Exception ex) {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
      }
      // If the date arithmetic throws, the error is logged and the time returned is whatever
      // newSeekTime held when it threw, starting from the original request.
      return newSeekTime;
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Raised through the CompositeUI event broker on the UI thread; toggles the debug overlay on
    /// the player.
    /// </summary>
    [EventSubscription("DisplayDebugInfoShortcut", ThreadOption.UserInterface)]
    public void OnDisplayDebugInfoChanged(object sender, EventArgs<bool> e) {
      DisplayDebugInfo(e.Data);
    }

    public void DisplayDebugInfo(bool display) {
      this.View.Player.DisplayDebugInfoOnOverlay = display;
    }

    /// <summary>
    /// The two interlacing subscriptions re-apply the setting when the user changes it, but each
    /// only acts when the current item is of the matching type.
    /// </summary>
    [EventSubscription("LiveInterlacingModeChangedEvent", ThreadOption.UserInterface)]
    public void OnLiveInterlacingModeChanged(object sender, PropertyItemEventArgs e) {
      SetLiveInterlacingMode();
    }

    [EventSubscription("PlayBackInterlacingModeChangedEvent", ThreadOption.UserInterface)]
    public void OnPlaybackInterlacingModeChanged(object sender, PropertyItemEventArgs e) {
      SetPlayBackInterlacingMode();
    }

    /// <summary>
    /// Loop calls are ignored when nothing is playing.
    /// </summary>
    public void SetLoop(DateTime start, DateTime end) {
      if (m_PlayingItem != null)
        View.Player.SetLoop(start, end);
    }

    public void ResetLoopMarkers() {
      if (m_PlayingItem != null)
        View.Player.ResetLoop();
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Picks the stream profile for a site object. Null objects, a missing site service or site, an
    /// unlimited link and file mode all give Auto. On a bandwidth-limited link, the live or
    /// playback quality property decides: Normal gives MainOnly, Full gives Auto, and any other
    /// value, including a missing one, gives SubOnly.
    /// </summary>
    private QualityProfileSelections GetQualityProfilePrefernce(IDataObject dataObject) {
      if (dataObject == null) {
        return QualityProfileSelections.Auto;
      }
      INextivaSite NextivaSite = dataObject.NextivaSite;
      if (SiteManagerService == null || NextivaSite == null) {
        return QualityProfileSelections.Auto;
      }
      ConnectionSettings cs = NextivaSite.GetConnectionSettings();

      if (!cs.IsBandwidthLimited) {
        // fast link so use auto selection
        return QualityProfileSelections.Auto;
      }

      IPropertyService PropertyService = WorkItem.Services.Get<IPropertyService>();

      // File mode is checked after the site lookup, so a limited link still returns Auto for
      // files.
      if (m_PlayerMode == ContentType.File) {
        return QualityProfileSelections.Auto;
      }

      string Quality;
      // Tour is treated as live here, matching the interlacing choice in OnPlayerOpened; every
      // other mode reads the playback property.
      if (m_PlayerMode == ContentType.Live || m_PlayerMode == ContentType.Tour) {
        Quality = PropertyService["Remote Live Video Quality"];
      }
      else {
        Quality = PropertyService["Remote Playback Video Quality"];
      }

      if (Quality == "Normal") {
        return QualityProfileSelections.MainOnly;
      }
      if (Quality == "Full") {
        return QualityProfileSelections.Auto;
      }
      else {
        return QualityProfileSelections.SubOnly;
      }
    }

    public void SaveImage(string path) {
      this.View.Player.SaveImage(path);
    }

    public void AddOverlayControl(Control overlay) {
      // The player attaches the overlay by its window handle, which forces the control's handle to
      // be created if it does not exist yet.
      this.View.Player.AddOverlayControl(overlay.Handle);
    }

    /// <summary>
    /// Failures while detaching, such as a control already disposed when its handle is read, are
    /// logged and swallowed.
    /// </summary>
    public void RemoveOverlayControl(Control overlay) {
      try {
        IntPtr overlayHandle = overlay.Handle;
        this.View.Player.RemoveOverlayControl(overlayHandle);
      }
      catch (Exception ex) {
        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
      }
    }
    #endregion
    #region  Properties

    public double Rate {
      get { return this.View.Player.Rate; }
      set { this.View.Player.Rate = value; }
    }
    public bool? IsRecording {
      get { return View.Player.PlaybarOverlay.IsRecording; }
    }

    /// <summary>
    /// Play and Pause here are the only places that update PlayerState.
    /// </summary>
    public void Play() {
      this.View.Player.Play();
      m_PlayerState = PlayerState.Playing;
    }

    public void Pause() {
      this.View.Player.Pause();
      m_PlayerState = PlayerState.Paused;
    }

    /// <summary>
    /// The player's absolute position, meaning the timestamp of the current frame.
    /// </summary>
    public DateTime CurrentFrameTime {
      get { return this.View.Player.AbsolutePosition; }
    }

    public IAuthorizationManagerService AuthorizationManagerService {
      get {
        return WorkItem.Services.Get<IAuthorizationManagerService>();

      }
    }

    public PlayerState PlayerState {
      get {
        return m_PlayerState;
      }
    }

    public IReviewMediaContent PlayingItem {
      get { return this.m_PlayingItem; }
      internal set { this.m_PlayingItem = value; }
    }

    public bool PlayOnOpen {
      get { return m_PlayOnOpen; }
      set { m_PlayOnOpen = value; }
    }
    public bool IsOpened {
      get { return m_IsOpened; }
      set { m_IsOpened = value; }
    }

    public bool VideoLoaded {
      get { return m_VideoLoaded; }
      set { m_VideoLoaded = value; }
    }

    public DateTime SeekTime {
      get {
        return m_SeekTime;
      }
      set {
        m_SeekTime = value;
      }
    }

    public ContentType PlayerMode {
      get {
        return m_PlayerMode;
      }
      set {
        m_PlayerMode = value;
      }
    }

    /// <summary>
    /// StartTime and EndTime prefer the live player values and fall back to the cached fields only
    /// when the view has no player.
    /// </summary>
    public DateTime StartTime {
      get {
        if (View.Player != null) {
          return View.Player.Start;
        }
        return m_StartTime;
      }
      set {
        m_StartTime = value;
      }
    }

    public DateTime EndTime {
      get {
        if (View.Player != null) {
          return View.Player.End;
        }
        return m_EndTime;
      }
      set {
        m_EndTime = value;
      }
    }

    public DateTime StartExportMarker {
      get { return m_StartExportMarker; }
      set { m_StartExportMarker = value; }
    }

    public DateTime EndExportMarker {
      get { return m_EndExportMarker; }
      set { m_EndExportMarker = value; }
    }

    /// <summary>
    /// Local on the playbar corresponds to DestinationLocalTime, and every other playbar mode
    /// reads as ServerLocalTime.
    /// </summary>
    public ReviewTimeZoneMode TimeZoneMode {
      get {
        if (View.Player.PlaybarOverlay.TimeZoneMode == PlaybarTimeZoneModes.Local)
          return ReviewTimeZoneMode.DestinationLocalTime;
        else
          return ReviewTimeZoneMode.ServerLocalTime;
      }
      // ServerLocalTime maps to the Server playbar mode; every other value maps to Local.
      set {
        if (value == ReviewTimeZoneMode.ServerLocalTime)
          View.Player.PlaybarOverlay.TimeZoneMode = PlaybarTimeZoneModes.Server;
        else
          View.Player.PlaybarOverlay.TimeZoneMode = PlaybarTimeZoneModes.Local;
      }
    }

    public bool DigitalZoom {
      get { return View.Player.Overlay.DigitalZoom; }
      set {
        View.Player.Overlay.DigitalZoom = value;
      }
    }

    /// <summary>
    /// Translates between the SDK and review aspect-ratio enums by member name. A name with no
    /// match reads as Auto, and setting an unmatched value leaves the player unchanged.
    /// </summary>
    public AspectRatioMode AspectRatio {
      get {
        AspectRatioModes sdkValue = View.Player.AspectRatioMode;
        if (Enum.IsDefined(typeof(AspectRatioMode), sdkValue.ToString())) {
          return (AspectRatioMode)Enum.Parse(typeof(AspectRatioMode),
            sdkValue.ToString());
        }
        return AspectRatioMode.Auto;
      }
      set {
        if (Enum.IsDefined(typeof(AspectRatioModes), value.ToString())) {
          View.Player.AspectRatioMode = (AspectRatioModes)Enum.Parse(
            typeof(AspectRatioModes), value.ToString());
        }
      }
    }

    /// <summary>
    /// The translator and property service are fetched from the work item on every access and are
    /// not cached.
    /// </summary>
    public IEntityTranslatorService Translator {
      get {
        return WorkItem.Services.Get<IEntityTranslatorService>();
      }
    }

    public IPropertyService PropertyService {
      get {
        return WorkItem.Services.Get<IPropertyService>();
      }
    }

    /// <summary>
    /// Maps the SDK playback state by name; any state without a same-named review value is reported
    /// as Buffering.
    /// </summary>
    public ReviewPlaybackStates PlaybackState {
      get {
        EPlaybackState sdkValue = View.Player.PlaybackState;
        if (Enum.IsDefined(typeof(ReviewPlaybackStates), sdkValue.ToString())) {
          return (ReviewPlaybackStates)Enum.Parse(typeof(ReviewPlaybackStates),
            sdkValue.ToString());
        }
        return ReviewPlaybackStates.Buffering;
      }
    }
    #endregion
    /// <summary>
    /// Shows and logs player errors only while an item is loaded, then forwards the message through
    /// the Message event. Access-denied errors first check remote-viewing privilege for the item's
    /// site, then fall back to matching the error description text to choose the message.
    /// </summary>
    public void Player_Message(object sender, MessageEventArgs e) {
      if (PlayingItem != null &&
        e.MessageType == NextivaVideoControlMessageType.Error) {
        if (e.HResult == ClientSDKErrors.AccessDenied) {
          string msg = string.Empty;
          // The privilege check takes priority, so a user without remote-viewing access sees that
          // message whatever the description says.
          if (PlayingItem != null && PlayingItem.ContentItem != null && PlayingItem.ContentItem.SiteID != null
                            && !AuthorizationManagerService.HasPrivilegePermissions(
                            this.PlayingItem.ContentItem.SiteID, ReviewPrivilegeTypes.Operations.RemoteViewingAccess, ReviewPermissions.Execute)) {
            msg = ReviewLocalizationManager.Instance.LocalizeString("You cannot view the selected video because you do not have permission for remote viewing.  If required, please contact your system administrator.");
            ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            msg = string.Format("Permission Manager: User= {0}, user didn't pass permission for remote viewing", UserInformationService.UserName);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, msg);
          }
          else if (e.Description == "Access to live video was denied.") {
            msg = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to view live video, Please contact your administrator");
            ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            msg = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to live video", UserInformationService.UserName);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, msg);
          }
          else if (e.Description == "Access to recorded video was denied.") {
            msg = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to view recorded video, Please contact your administrator");
            ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            msg = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to recorded video", UserInformationService.UserName);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, msg);
          }
          else if (e.Description == "Access to camera was denied." || e.Description == "Access denied.") {
            // The camera name is used in the message when the item has a non-empty name; otherwise
            // a generic camera message is shown.
            if (PlayingItem != null && PlayingItem.ContentItem != null && PlayingItem.ContentItem.Name != null && PlayingItem.ContentItem.Name != string.Empty) {
              msg = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to") + " " + PlayingItem.ContentItem.Name;
              ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
              msg = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to camera {1}", UserInformationService.UserName, this.PlayingItem.ContentItem.Name);
              ReviewHelper.Instance.WriteToLog(TraceLevel.Error, msg);
            }
            else {
              msg = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to view this camera, Please contact your administrator");
              ExtendedMessageBox.ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
              msg = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to this camera", UserInformationService.UserName);
              ReviewHelper.Instance.WriteToLog(TraceLevel.Error, msg);
            }
          }
        }
        else if (e.HResult == ClientSDKErrors.ServerConnectionFailedForVideoQuery) {
          ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Video query failed. Recorder is not available"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.InnerException.ToString());
        }
        else {
          string errorMsg = ReviewLocalizationManager.Instance.LocalizeCode(e.InnerException.HResult, e.InnerException.Message);
          ExtendedMessageBox.ShowMessage(errorMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
          ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.InnerException.ToString());
        }
        // Subscribers receive only error messages, after the user has already been shown the
        // dialog.
        RaiseMessage(e);
      }
    }

    private void RaiseMessage(MessageEventArgs e) {
      if (this.Message != null) {
        this.Message(this, e);
      }
    }

    /// <summary>
    /// Delegates compare equal by target and method, so removing new delegate instances detaches
    /// the handlers that OnViewReady added.
    /// </summary>
    internal void UnRegisterFromEvents() {
      this.View.Player.Message -= new MessageEventHandler(Player_Message);
      ((IComponent)this.View.Player).Disposed -= new EventHandler(Player_Disposed);
    }

    #region IPlayer Members

    public double DigitalZoomRatio {
      get { return this.View.Player.DigitalZoomRatio; }
    }

    /// <summary>
    /// Translates the player's current digital PTZ position into the review type; gives null when
    /// the player has none.
    /// </summary>
    public IReviewDigitalPtzPosition DigitalPtzPosition {
      get {
        var sdkDigitalPtzPosition = this.View.Player.DigitalPtzPosition;
        if (sdkDigitalPtzPosition != null) {
          var svc = WorkItem.Services.Get<IEntityTranslatorService>();
          return svc.Translate<IReviewDigitalPtzPosition>(sdkDigitalPtzPosition);
        }
        return null;
      }
    }

    public string DigitalPresetName {
      get { return View.Player.DigitalPresetName; }
    }
    #endregion
  }
}
