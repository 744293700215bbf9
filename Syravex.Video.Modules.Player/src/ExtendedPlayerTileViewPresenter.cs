using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// The presenter of a player tile: plays the media through the tile's player, tells the
    /// modules when the tile's video starts or fails, when its content is replaced and when the
    /// tile closes, steps and loops recorded video, and moves the tile out of its workspace
    /// (tear-off) and back.
    /// </summary>
    public class ExtendedPlayerTileViewPresenter : Presenter<IExtendedPlayerTileView>
    {
        private bool m_Selected;
        private int m_FrameAdvance;
        private string m_SyncGroupName;
        private IReviewWorkSpace m_WorkSpaceHost;
        private bool m_IsTearOff;
        private bool m_IsMaximized;
        private bool m_IsFullScreen;
        private bool m_PlayStarted;
        private PlayerView m_Player;

        #region View

        /// <summary>
        /// Listens to the tile's player: a video opened, its first frame, and a video that fails to
        /// open.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
            m_Player = View.Player;
            m_Player.VideoOpened += new EventHandler<VideoOpenedEventArgs>(Player_VideoOpened);
            m_Player.PlayingStarted += new EventHandler(Player_PlayingStarted);
            m_Player.PlayingFailed += new EventHandler<EventArgs<Exception>>(Player_PlayingFailed);
        }

        /// <summary>
        /// The tile is shown: its player keeps the aspect ratio chosen in the player's menu.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            ApplyAspectRatio();
        }

        /// <summary>
        /// Stops listening to the tile's player.
        /// </summary>
        public void UnregisterFromEvents()
        {
            if (m_Player != null)
            {
                m_Player.VideoOpened -= new EventHandler<VideoOpenedEventArgs>(Player_VideoOpened);
                m_Player.PlayingStarted -= new EventHandler(Player_PlayingStarted);
                m_Player.PlayingFailed -= new EventHandler<EventArgs<Exception>>(Player_PlayingFailed);
            }
        }

        /// <summary>
        /// The tile's content opened: the tile opens (its bars and context menu, and the modules
        /// add what they offer for the content); when the tile is the selected one, its selection
        /// is announced again, so what the selection offers (PTZ, output relays, image toolkit)
        /// follows the content now playing (the tile was selected when it was shown, before).
        /// </summary>
        private void Player_VideoOpened(object sender, VideoOpenedEventArgs e)
        {
            View.TileOpened();
            IWorkSpaceService workSpaces = WorkSpaceService;
            if (workSpaces != null && ReferenceEquals(workSpaces.SelectedTile, View))
            {
                WorkItem.RootWorkItem.EventTopics["SeletectedTileChangedEvent"].Fire(workSpaces,
                    new SelectedTileChangedEventArgs(View, View), WorkItem, PublicationScope.Global);
            }
        }

        private void Player_PlayingStarted(object sender, EventArgs e)
        {
            m_PlayStarted = true;
            Fire("VideoPlayingStarted", new EventArgs<IPlayerTile>(View));
            Fire("TileItemStatusChanged", new EventArgs<IReviewContent>(PlayingItem));
        }

        private void Player_PlayingFailed(object sender, EventArgs<Exception> e)
        {
            m_PlayStarted = false;
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "The tile's video failed to open: " + e.Data);
            Fire("VideoPlayingFailed", new EventArgs<IPlayerTile>(View));
        }

        private void Fire(string topic, EventArgs args)
        {
            WorkItem.EventTopics[topic].Fire(View, args, WorkItem, PublicationScope.Global);
        }

        #endregion

        #region Playing

        /// <summary>
        /// Before new content replaces the content of the tile, the modules hear of it while the
        /// tile still holds the old content (its task, its PTZ camera).
        /// </summary>
        private void BeforeNewContent()
        {
            m_PlayStarted = false;
            if (PlayingItem != null)
            {
                Fire("PlayerContentOverriden", new EventArgs<IPlayerTile>(View));
                Fire("TileItemChanged", new EventArgs<IPlayer>(View));
            }
        }

        /// <summary>
        /// Content known only by its camera's ids (restored from a workspace file) gets the camera
        /// from the cameras' manager.
        /// </summary>
        private void ResolveCamera(IReviewMediaContent content)
        {
            if (content.ContentItem == null && !String.IsNullOrEmpty(content.ContentItemId))
            {
                ICamerasManagerService cameras = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();
                if (cameras != null)
                {
                    content.ContentItem = cameras.GetCameraByResourceID(content.SiteItemID, content.ContentItemId);
                }
            }
        }

        /// <summary>
        /// Plays the camera's live video in the tile; a tile of a sync group leaves it first, as
        /// live video plays on its own.
        /// </summary>
        public void PlayLive(IReviewLiveMediaContent mediaContnet)
        {
            BeforeNewContent();
            if (!String.IsNullOrEmpty(m_SyncGroupName))
            {
                IPlayerSynchronizationManagerService synchronization = WorkItem.RootWorkItem.Services.Get<IPlayerSynchronizationManagerService>();
                synchronization.RemovePlayerFromGroup(View);
                synchronization.FireSynchronizationItemsChanged();
            }
            ResolveCamera(mediaContnet);
            m_Player.PlayLive(mediaContnet);
        }

        /// <summary>Plays the camera's recorded video in the tile.</summary>
        public void PlayRecorded(IReviewRecordedMediaContent mediaContnet)
        {
            BeforeNewContent();
            ResolveCamera(mediaContnet);
            m_Player.PlayRecorded(mediaContnet);
        }

        /// <summary>Plays a video file in the tile.</summary>
        public void PlayFile(IReviewFileMediaContent mediaContnet)
        {
            BeforeNewContent();
            m_Player.PlayFile(mediaContnet);
        }

        /// <summary>Plays the clips of an export job in the tile.</summary>
        public void PlayFiles(IReviewMediaBinderContent mediaContnet)
        {
            BeforeNewContent();
            m_Player.PlayFiles(mediaContnet);
        }

        /// <summary>Plays a tour in the tile.</summary>
        public void PlayTour(IReviewTourMediaContent mediaContnet)
        {
            BeforeNewContent();
            m_Player.PlayTour(mediaContnet);
        }

        /// <summary>Plays.</summary>
        public void Play()
        {
            m_Player.Play();
        }

        /// <summary>Pauses.</summary>
        public void Pause()
        {
            m_Player.Pause();
        }

        /// <summary>Stops.</summary>
        public void Stop()
        {
            m_Player.Stop();
        }

        /// <summary>Pauses a playing video, plays any other.</summary>
        public void TogglePlay()
        {
            if (PlaybackState == ReviewPlaybackStates.Play)
            {
                Pause();
            }
            else
            {
                Play();
            }
        }

        /// <summary>Steps forward by the frame advance (recorded video only).</summary>
        public void Forward()
        {
            Step(1);
        }

        /// <summary>Steps back by the frame advance (recorded video only).</summary>
        public void Rewind()
        {
            Step(-1);
        }

        /// <summary>The play bar's step forward.</summary>
        public void StepForward()
        {
            Step(1);
        }

        /// <summary>The play bar's step back.</summary>
        public void StepBackward()
        {
            Step(-1);
        }

        /// <summary>
        /// Pauses and moves the video by the frame advance: its seconds, or one frame when it is 0
        /// (a 30th of a second when the video gives no frame rate); never out of the video's range.
        /// Live video has nothing to step.
        /// </summary>
        private void Step(int direction)
        {
            if (PlayingItem == null || PlayerMode == ContentType.Live)
            {
                return;
            }
            double seconds = m_FrameAdvance;
            if (seconds == 0)
            {
                double frameRate = m_Player.Player.FrameRate;
                seconds = 1 / (frameRate > 0 ? frameRate : 30);
            }
            Pause();
            DateTime target = m_Player.CurrentFrameTime.AddSeconds(direction * seconds);
            if (target < StartTime)
            {
                target = StartTime;
            }
            if (target > EndTime)
            {
                target = EndTime;
            }
            m_Player.Seek(target);
        }

        /// <summary>
        /// Loops the video between the play bar's markers, or over the whole video when no
        /// markers are set.
        /// </summary>
        public void SetLoop()
        {
            DateTime start = m_Player.StartMarker;
            DateTime end = m_Player.EndMarker;
            if (start == DateTime.MinValue || end <= start)
            {
                start = StartTime;
                end = EndTime;
            }
            m_Player.SetLoop(start, end);
        }

        /// <summary>Ends the loop.</summary>
        public void ResetLoop()
        {
            m_Player.ResetLoopMarkers();
        }

        /// <summary>Saves the current frame as an image file.</summary>
        public void SaveImage(string path)
        {
            m_Player.SaveImage(path);
        }

        /// <summary>The current frame as an image file's bytes.</summary>
        public byte[] GetBitmap()
        {
            return m_Player.Player.GetBitmap();
        }

        /// <summary>Takes an overlay control off the video.</summary>
        public void RemoveOverlayControl(Control overlay)
        {
            m_Player.RemoveOverlayControl(overlay);
        }

        /// <summary>
        /// The tile's context menu also opens over its video, which covers the tile's content.
        /// </summary>
        public void RegisterContextMenu()
        {
            m_Player.Player.ContextMenuStrip = ((Tile)View).TileContextMenu;
        }

        /// <summary>
        /// Where the tile's own buttons on the left of the video end (0 with none): a status image
        /// goes beside them.
        /// </summary>
        public int GetOverlayButtonPosition()
        {
            int right = 0;
            foreach (Control control in m_Player.Player.Controls)
            {
                if (control.Visible && control.Top <= 4 && (control.Anchor & AnchorStyles.Right) == 0
                    && control.Text.Length > 0)
                {
                    right = Math.Max(right, control.Right);
                }
            }
            return right;
        }

        /// <summary>
        /// The font of the video's name and time: the client's font at the tile font size.
        /// </summary>
        public Font GetFont()
        {
            return new Font(ReviewHelper.Instance.NGFontName, float.Parse(ReviewHelper.Instance.Settings.GetString("Font Size")), FontStyle.Regular);
        }

        /// <summary>Asks for the help of the tile's video (live or recorded).</summary>
        public void HelpRequested()
        {
            string chapter = PlayerMode == ContentType.Recorded ? "Ch2ViewingRecordedVideo" : "Ch2SearchingLiveVideo";
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>(chapter), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// The player's menu changed the aspect ratio (kept in the settings): the tile follows.
        /// </summary>
        [EventSubscription("AspectRatioChanged", ThreadOption.UserInterface)]
        public void OnAspectRatioChanged(object sender, EventArgs e)
        {
            ApplyAspectRatio();
        }

        private void ApplyAspectRatio()
        {
            m_Player.AspectRatio = ReviewHelper.Instance.Settings.GetBoolean("MaintainAspectRatio")
                ? AspectRatioMode.Maintain : AspectRatioMode.Stretch;
        }

        /// <summary>The tile font size changed: the video's name and time follow.</summary>
        [EventSubscription("FontSizeChanged", ThreadOption.UserInterface)]
        public void OnFontSizeChanged(object sender, EventArgs<float> e)
        {
            Font font = new Font(ReviewHelper.Instance.NGFontName, e.Data, FontStyle.Regular);
            m_Player.Player.PlaybarOverlay.Skin.DateTimeFont = font;
            m_Player.Player.PlaybarOverlay.Skin.CameraNameFont = font;
        }

        /// <summary>The selection moved: the tile is selected when it is the new tile.</summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSelectedTileChanged(object sender, SelectedTileChangedEventArgs e)
        {
            Selected = ReferenceEquals(e.NewTile, View);
        }

        #endregion

        #region Workspace

        private IWorkSpaceService WorkSpaceService
        {
            get { return WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>(); }
        }

        /// <summary>
        /// Closes the tile's content: the modules hear of the content closed and of the tile
        /// closing (the player service keeps the tile for the next camera), the tile leaves its
        /// workspace or its tear-off window and its player closes.
        /// </summary>
        public void Close(bool closeWithValidation)
        {
            if (PlayingItem != null)
            {
                Fire("TileItemClose", new EventArgs<IReviewContent>(PlayingItem));
            }
            if (m_WorkSpaceHost != null || m_IsTearOff)
            {
                WorkSpaceService.Remove(View, m_WorkSpaceHost == null ? null : m_WorkSpaceHost.LayoutView);
            }
            m_IsTearOff = false;
            m_IsMaximized = false;
            m_IsFullScreen = false;
            m_PlayStarted = false;
            m_SyncGroupName = null;
            m_Player.Close();
            Fire("PlayerTileClosing", new EventArgs<IPlayerTile>(View));
        }

        /// <summary>
        /// Moves the tile into a window of its own, titled with its content's name, with its tool
        /// bar as View > Show Tile Toolbar sets it; the tile remembers its cell and layout to return to.
        /// </summary>
        public void TearOff()
        {
            if (m_IsTearOff || m_WorkSpaceHost == null)
            {
                return;
            }
            if (View.LayoutParent != null)
            {
                View.Location = View.LayoutParent.ControlLocation;
            }
            View.Layout = m_WorkSpaceHost.CurrentWorkSpaceLayout;
            string title = PlayingItem != null && PlayingItem.ContentItem != null ? PlayingItem.ContentItem.Name : String.Empty;
            WorkSpaceService.TearOffTile(View, new TileTearOffDisplayInfo(title, (bool)WorkItem.RootWorkItem.State["ShowTileToolBar"], false));
            View.ReturnToTileControl(true);
        }

        /// <summary>
        /// Brings a torn-off tile back to the cell it left (or the next free one).
        /// </summary>
        public void ReturnTile()
        {
            if (!m_IsTearOff)
            {
                return;
            }
            View.ReturnToTileControl(false);
            WorkSpaceService.ReturnTile(View, View.Location, View.Layout);
        }

        /// <summary>
        /// The tile as the client's services describe it: its ID, its cell and its content.
        /// </summary>
        public WorkspaceTileInfo WorkspaceTileInformation
        {
            get
            {
                PlayerTileInfo info = new PlayerTileInfo();
                info.ResourceID = View.TileID;
                if (PlayingItem != null)
                {
                    info.Content = PlayingItem.ContentInfo;
                }
                Cell cell = View.LayoutParent != null ? View.LayoutParent.ControlLocation : View.Location;
                if (cell != null)
                {
                    info.Cell = new CellInfo(cell.X, cell.Y, cell.WorkSpaceName);
                }
                return info;
            }
        }

        /// <summary>
        /// The tile's content as a workspace file keeps it (null with none).
        /// </summary>
        public SerializedContent SerializedTilecontent
        {
            get { return PlayingItem == null ? null : PlayingItem.SerializedContent; }
        }

        /// <summary>The workspace that holds the tile.</summary>
        public IReviewWorkSpace WorkSpaceHost
        {
            get { return m_WorkSpaceHost; }
            set { m_WorkSpaceHost = value; }
        }

        /// <summary>Whether the tile is in a window of its own.</summary>
        public bool IsTearOff
        {
            get { return m_IsTearOff; }
            set { m_IsTearOff = value; }
        }

        /// <summary>Whether the tile fills its workspace.</summary>
        public bool IsMaximized
        {
            get { return m_IsMaximized; }
            set { m_IsMaximized = value; }
        }

        /// <summary>Whether the tile fills the screen.</summary>
        public bool IsFullScreen
        {
            get { return m_IsFullScreen; }
            set { m_IsFullScreen = value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the tile is the selected one; the video's name takes the selected colour.
        /// </summary>
        public bool Selected
        {
            get { return m_Selected; }
            set
            {
                m_Selected = value;
                View.SetFontColor(value, UseOverlay);
            }
        }

        /// <summary>
        /// Whether the tile's bars lie over its video (the "Use Overlay" preference).
        /// </summary>
        public bool UseOverlay
        {
            get
            {
                IPropertyService properties = WorkItem.Services.Get<IPropertyService>();
                return properties != null && properties["Use Overlay"] == "On";
            }
        }

        /// <summary>Whether the tile's video showed its first frame.</summary>
        public bool PlayStarted
        {
            get { return m_PlayStarted; }
        }

        /// <summary>The seconds a step moves recorded video (0: one frame).</summary>
        public int FrameAdvance
        {
            get { return m_FrameAdvance; }
            set { m_FrameAdvance = value; }
        }

        /// <summary>The name of the synchronization group the tile plays in.</summary>
        public string SyncGroupName
        {
            get { return m_SyncGroupName; }
            set { m_SyncGroupName = value; }
        }

        /// <summary>The content the tile plays.</summary>
        public IReviewMediaContent PlayingItem
        {
            get { return m_Player.PlayingItem; }
            set { m_Player.PlayingItem = value; }
        }

        /// <summary>The kind of content the tile plays.</summary>
        public ContentType PlayerMode
        {
            get { return m_Player.PlayMode; }
        }

        /// <summary>The playback state of the tile's video.</summary>
        public ReviewPlaybackStates PlaybackState
        {
            get { return m_Player.PlaybackState; }
        }

        /// <summary>The playback speed.</summary>
        public double Rate
        {
            get { return m_Player.Rate; }
            set { m_Player.Rate = value; }
        }

        /// <summary>Whether the camera records (null: unknown).</summary>
        public bool? IsRecording
        {
            get { return m_Player.IsRecording; }
        }

        /// <summary>Whether opened content plays at once.</summary>
        public bool PlayOnOpen
        {
            get { return m_Player.PlayOnOpen; }
            set { m_Player.PlayOnOpen = value; }
        }

        /// <summary>Whether the content is open.</summary>
        public bool IsOpened
        {
            get { return m_Player.IsOpened; }
        }

        /// <summary>Whether the content's first frame was shown.</summary>
        public bool VideoLoaded
        {
            get { return m_Player.VideoLoaded; }
        }

        /// <summary>Start of the video.</summary>
        public DateTime StartTime
        {
            get { return m_Player.StartTime; }
        }

        /// <summary>End of the video.</summary>
        public DateTime EndTime
        {
            get { return m_Player.EndTime; }
        }

        /// <summary>The time zone the video's times show in.</summary>
        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return m_Player.TimeZoneMode; }
        }

        /// <summary>Whether the video zooms digitally.</summary>
        public bool DigitalZoom
        {
            get { return m_Player.DigitalZoom; }
            set { m_Player.DigitalZoom = value; }
        }

        /// <summary>How the video fits the tile.</summary>
        public AspectRatioMode AspectRatio
        {
            get { return m_Player.AspectRatio; }
            set { m_Player.AspectRatio = value; }
        }

        /// <summary>The PTZ control over the video.</summary>
        public IPlayerPtzOverlay PtzOverlay
        {
            get { return m_Player.PtzOverlay; }
        }

        /// <summary>Shows a wait message over the video.</summary>
        public string PlayerWaitMessage
        {
            set { m_Player.PlayerWaitMessage = value; }
        }

        /// <summary>Whether recorded video plays on past its range.</summary>
        public bool ContinuousPlayback
        {
            get { return m_Player.ContinuousPlayback; }
            set { m_Player.ContinuousPlayback = value; }
        }

        #endregion

        /// <summary>
        /// Stops listening to the player before the presenter leaves its work item.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnregisterFromEvents();
            }
            base.Dispose(disposing);
        }
    }
}
