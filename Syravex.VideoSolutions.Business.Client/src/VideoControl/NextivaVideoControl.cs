using System;
using System.Drawing;
using System.Drawing.Imaging;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Syravex.MediaPlayer;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The video control: plays a site's camera (live or recorded), clip files or a tour through
    /// the media player. The media is described by the site (its camera and recorded clips); the
    /// player's control drives play, pause, seek and rate, and its state changes come out as
    /// PlaybackStateChanged. A control joined to a <see cref="NextivaVideoControlSyncGroup"/> plays
    /// under the group's player control.
    /// </summary>
    [ComVisible(false)]
    public class NextivaVideoControl : UserControl, INextivaVideoControl, INextivaVideoControlDisplay, INextivaVideoControlInternal,
        INextivaVideoControlDebug, IAudioPlaybackController
    {
        private const string ContentManagerID = "56B6D1A7-782F-442e-BD21-B0DE81FFF89F";
        private const int NominalVideoWidth = 640;
        private const int NominalVideoHeight = 480;
        private static int s_LastVideoControlId;

        private readonly int m_VideoControlId = Interlocked.Increment(ref s_LastVideoControlId);
        private readonly SyncMediaControl m_OwnControl;
        private BaseMediaControl m_MediaControl;
        private IMediaSource m_Source;
        private SiteStreamSource m_Stream;
        private MediaContent m_Content;
        private PlayerMode m_PlayerMode = PlayerMode.NoMode;
        private readonly VideoControlOverlay m_Overlay;
        private readonly VideoControlPtzOverlay m_PtzOverlay;
        private readonly VideoControlPlaybarOverlay m_PlaybarOverlay;
        private readonly VideoControlTourController m_TourController;
        private RectangleF m_ZoomRectangle = new RectangleF(0, 0, 1, 1);
        private int m_Volume = 100;
        private ToolTip m_ToolTip;
        private readonly System.Windows.Forms.Timer m_FrameTimer;
        private DateTime m_LastFrameTime;
        private PointF? m_DragFrom;

        /// <summary>Raised when a frame is displayed.</summary>
        public event FrameDisplayedEventHandler FrameDisplayed;
        /// <summary>Raised when the size of the video frames changes.</summary>
        public event NewFrameSizeEventHandler NewFrameSize;
        /// <summary>Raised when playback reaches the start of the media.</summary>
        public event AtVideoStartEventHandler AtVideoStart;
        /// <summary>Raised when playback reaches the end of the media.</summary>
        public event AtVideoEndEventHandler AtVideoEnd;
        /// <summary>Raised for an error or a notice about the media.</summary>
        public event MessageEventHandler Message;
        /// <summary>Raised when a tour moves to another item.</summary>
        public event TourChangedEventHandler TourChanged;
        /// <summary>Raised when the media is opened.</summary>
        public event OpenedEventHandler Opened;
        /// <summary>Raised when the playback state or rate changes.</summary>
        public event PlaybackStateChangedEventHandler PlaybackStateChanged;

        /// <summary>
        /// A control playing nothing yet.
        /// </summary>
        public NextivaVideoControl()
        {
            m_OwnControl = new SyncMediaControl(m_VideoControlId);
            m_Overlay = new VideoControlOverlay(this);
            m_PtzOverlay = new VideoControlPtzOverlay(this);
            m_PlaybarOverlay = new VideoControlPlaybarOverlay(this);
            m_TourController = new VideoControlTourController(this);
            Attach(m_OwnControl);
            m_FrameTimer = new System.Windows.Forms.Timer();
            m_FrameTimer.Interval = 100;
            m_FrameTimer.Tick += FrameTimer_Tick;
        }

        #region Opening

        /// <summary>
        /// Opens a content made by the site's media content manager: a camera's live video, its
        /// recording between two times, clip files, or a tour. A content the site cannot play is
        /// reported through <see cref="Message"/>.
        /// </summary>
        public void Open(IMediaContent mediaContent)
        {
            MediaContent content = mediaContent as MediaContent;
            if (content == null)
            {
                throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The content was not made by the media content manager.", null);
            }
            Close();
            try
            {
                SiteStreamSource stream;
                PlayerMode mode;
                if (content.Tour != null)
                {
                    // The site hands the client no tour items: a tour cannot be played here.
                    RaiseMessage(NextivaVideoControlMessageType.Error, NextivaVideoControlErrors.TourIsEmptyError, "The tour is empty.");
                    return;
                }
                if (content.Camera != null && content.Start == null)
                {
                    if (content.Camera.ConnectionState == CameraConnectionStates.Disconnected)
                    {
                        RaiseMessage(NextivaVideoControlMessageType.Error, NextivaVideoControlErrors.StreamDisconnected_DeviceOffline, "The camera is offline.");
                        return;
                    }
                    stream = SiteStreamSource.Live(content.Camera.Name);
                    mode = PlayerMode.LiveMode;
                }
                else if (content.Camera != null)
                {
                    stream = Recorded(content);
                    if (stream == null)
                    {
                        RaiseMessage(NextivaVideoControlMessageType.Error, ClientSDKErrors.NoClipsFound, "No clips found.");
                        return;
                    }
                    mode = PlayerMode.PlaybackMode;
                }
                else if (content.Clips != null && content.Clips.Length > 0)
                {
                    MediaContentClipInfo missing = content.Clips.FirstOrDefault(c => !File.Exists(c.FileName));
                    if (missing != null)
                    {
                        RaiseMessage(NextivaVideoControlMessageType.Error, NextivaVideoControlErrors.FileDoesNotExistError, "The file " + missing.FileName + " does not exist.");
                        return;
                    }
                    stream = SiteStreamSource.Recorded(content.Clips.Min(c => c.StartTime), content.Clips.Max(c => c.EndTime),
                        string.Join(";", content.Clips.Select(c => c.FileName)), null);
                    mode = PlayerMode.FileMode;
                }
                else
                {
                    throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The content holds nothing to play.", null);
                }

                IMediaSource source = MediaSourceFactory.CreateMediaSource(new MediaSourceCreationData(stream, m_VideoControlId), null, m_VideoControlId);
                source.Load(ExecutionMode.Sync);
                source.Control = m_MediaControl;
                m_Source = source;
                m_Stream = stream;
                m_Content = content;
                m_PlayerMode = mode;
                m_LastFrameTime = DateTime.MinValue;
                m_FrameTimer.Start();
            }
            catch (ClientSDKException ex)
            {
                RaiseMessage(NextivaVideoControlMessageType.Error, ex.HResult, ex.Message, ex);
                return;
            }
            NewFrameSize?.Invoke(this, new NewFrameSizeEventArgs(NominalVideoWidth, NominalVideoHeight));
            Opened?.Invoke(this, new OpenedEventArgs());
        }

        /// <summary>The clips the site finds of the content's camera over its range (null: none).</summary>
        private static SiteStreamSource Recorded(MediaContent _content)
        {
            IContentManager contents = (IContentManager)_content.Camera.NextivaSite.GetObject(ContentManagerID);
            IClipRequest request = contents.NewClipRequest(_content.Camera);
            request.StartTime = _content.Start.Value;
            request.EndTime = _content.End ?? _content.Start.Value;
            IClipContent clips = contents.GetClips(request);
            return string.IsNullOrEmpty(clips.Video) ? null : SiteStreamSource.Recorded(request.StartTime, request.EndTime, clips.Video, clips.Audio);
        }

        /// <summary>
        /// Continuous playback: the recording's range reaches on to now. The recording over the
        /// longer range takes the place of the one playing, under the same player control and at
        /// the position that one has reached, so it plays on and no content is opened anew.
        /// </summary>
        private void ReachOnToNow()
        {
            MediaContent content = new MediaContent { Site = m_Content.Site, Camera = m_Content.Camera, Start = m_Content.Start, End = DateTime.Now };
            SiteStreamSource stream = Recorded(content);
            IMediaSource source = MediaSourceFactory.CreateMediaSource(new MediaSourceCreationData(stream, m_VideoControlId), null, m_VideoControlId);
            source.Load(ExecutionMode.Sync);
            DateTime position = AbsolutePosition;
            m_Source.Control = null;
            m_Source.Unload(ExecutionMode.Sync);
            source.Control = m_MediaControl;
            m_Source = source;
            m_Stream = stream;
            m_Content = content;
            Seek(position);
        }

        /// <inheritdoc/>
        [Obsolete("Client applications should use the Open method with Nextiva 6.0 and newer versions.")]
        public void OpenLive(ICamera camera)
        {
            Open(new MediaContent { Site = camera.NextivaSite, Camera = camera });
        }

        /// <inheritdoc/>
        [Obsolete("Client applications should use the Open method with Nextiva 6.0 and newer versions.")]
        public void OpenRecorded(ICamera camera, DateTime start, DateTime end)
        {
            Open(new MediaContent { Site = camera.NextivaSite, Camera = camera, Start = start, End = end });
        }

        /// <inheritdoc/>
        [Obsolete("Client applications should use the Open method with Nextiva 6.0 and newer versions.")]
        public void OpenFile(string fileName)
        {
            Open(new MediaContent { Site = CurrentSite, Clips = new[] { new MediaContentClipInfo(fileName) } });
        }

        /// <summary>
        /// Stops and unloads the media; the control then plays nothing.
        /// </summary>
        public void Close()
        {
            IMediaSource source = m_Source;
            if (source == null)
            {
                return;
            }
            if (m_MediaControl.MediaSources.Count == 1)
            {
                m_MediaControl.Stop();
            }
            m_FrameTimer.Stop();
            source.Control = null;
            source.Unload(ExecutionMode.Sync);
            m_Source = null;
            m_Stream = null;
            m_Content = null;
            m_PlayerMode = PlayerMode.NoMode;
            m_PlaybarOverlay.ResetMarkers();
        }

        /// <summary>
        /// Reopens the recording on the range <paramref name="newStartTime"/> to
        /// <paramref name="newEndTime"/> and moves to <paramref name="newPosition"/> (when given),
        /// keeping the playback state.
        /// </summary>
        public void ModifyRange(DateTime newStartTime, DateTime newEndTime, DateTime? newPosition)
        {
            MediaContent content = m_Content;
            if (content == null || content.Camera == null || content.Start == null)
            {
                throw new ClientSDKException(NextivaVideoControlErrors.VideoWasNotLoadedYetError, "No recording is loaded.", null);
            }
            EPlaybackState state = PlaybackState;
            double rate = Rate;
            Open(new MediaContent { Site = content.Site, Camera = content.Camera, Start = newStartTime, End = newEndTime });
            if (m_Source == null)
            {
                return;
            }
            if (newPosition.HasValue)
            {
                Seek(newPosition.Value);
            }
            if (state == EPlaybackState.Play)
            {
                Rate = rate;
                Play();
            }
        }

        #endregion

        #region Playback

        /// <summary>Plays the media.</summary>
        public void Play()
        {
            Loaded().Play();
        }

        /// <summary>Pauses the media (a live stream cannot be paused).</summary>
        public void Pause()
        {
            Loaded().Pause();
        }

        /// <summary>Stops the media.</summary>
        public void Stop()
        {
            Loaded().Stop();
        }

        /// <summary>Moves the recording to <paramref name="time"/> (site local time).</summary>
        public void Seek(DateTime time)
        {
            Loaded().Position = time.ToUniversalTime();
        }

        /// <summary>Playback speed (1 is normal speed).</summary>
        public double Rate
        {
            get { return m_MediaControl.Rate; }
            set { m_MediaControl.Rate = value; }
        }

        /// <summary>The time being played (site local time).</summary>
        public DateTime AbsolutePosition
        {
            get { return m_Source == null ? DateTime.MinValue : m_MediaControl.Position.ToLocalTime(); }
        }

        /// <summary>Start of the media (site local time).</summary>
        public DateTime Start
        {
            get { return m_Source == null ? DateTime.MinValue : m_Source.StartTime.ToLocalTime(); }
        }

        /// <summary>End of the media (site local time).</summary>
        public DateTime End
        {
            get { return m_Source == null ? DateTime.MinValue : m_Source.EndTime.ToLocalTime(); }
        }

        /// <summary>The latest time the loaded media reaches.</summary>
        public DateTime MaxAvailableTime
        {
            get { return End; }
        }

        /// <summary>The playback state.</summary>
        public EPlaybackState PlaybackState
        {
            get { return ToPlaybackState(m_MediaControl.State) ?? EPlaybackState.Stop; }
        }

        /// <summary>
        /// True when a recording plays on past its range: while it plays, once the position has
        /// passed NextivaVideoControlPreferences.ContinuousPlaybackRangeChangePercentage of the
        /// range and the recording has gone on past the range's end by more than is left to play,
        /// the range's end moves on to now.
        /// </summary>
        public bool ContinuousPlayback { get; set; }

        /// <summary>Sets the loop markers: playback goes back to <paramref name="start"/> at <paramref name="end"/>.</summary>
        public void SetLoop(DateTime start, DateTime end)
        {
            if (end <= start)
            {
                throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The loop ends before it starts.", null);
            }
            m_PlaybarOverlay.SetMarkers(start, end);
        }

        /// <summary>Clears the loop markers.</summary>
        public void ResetLoop()
        {
            m_PlaybarOverlay.ResetMarkers();
        }

        /// <inheritdoc/>
        public PlayerMode PlayerMode
        {
            get { return m_PlayerMode; }
        }

        /// <inheritdoc/>
        public int VideoControlId
        {
            get { return m_VideoControlId; }
        }

        /// <inheritdoc/>
        public ITourController TourController
        {
            get { return m_TourController; }
        }

        /// <summary>The loaded source, for the tour controller.</summary>
        internal IMediaSource Source
        {
            get { return m_Source; }
        }

        /// <summary>The content playing, for the title bar (null when none).</summary>
        internal MediaContent Content
        {
            get { return m_Content; }
        }

        private BaseMediaControl Loaded()
        {
            if (m_Source == null)
            {
                throw new ClientSDKException(NextivaVideoControlErrors.VideoWasNotLoadedYetError, "The video was not loaded yet.", null);
            }
            return m_MediaControl;
        }

        #endregion

        #region Synchronisation

        /// <summary>
        /// Plays under <paramref name="_control"/> (a sync group's), or under the control's own
        /// player control when null. A control that plays joins a group that does not play yet
        /// by starting it, so the group plays on.
        /// </summary>
        internal void JoinControl(BaseMediaControl _control)
        {
            BaseMediaControl target = _control ?? m_OwnControl;
            if (target == m_MediaControl)
            {
                return;
            }
            if (_control != null && m_Source != null && m_Source.IsLive)
            {
                throw new ClientSDKException(NextivaVideoControlErrors.CannotSynchronizeError, "Live video cannot be synchronized.", null);
            }
            bool playing = m_Source != null && PlaybackState == EPlaybackState.Play;
            Detach(m_MediaControl);
            if (m_Source != null)
            {
                m_Source.Control = target;
            }
            Attach(target);
            if (_control != null && playing && target.State != VMPControlState.Started)
            {
                target.Play();
            }
        }

        private void Attach(BaseMediaControl _control)
        {
            m_MediaControl = _control;
            _control.StateChanged += MediaControl_StateChanged;
            _control.RateChanged += MediaControl_RateChanged;
            _control.Completed += MediaControl_Completed;
            _control.PositionChanged += MediaControl_PositionChanged;
        }

        private void Detach(BaseMediaControl _control)
        {
            _control.StateChanged -= MediaControl_StateChanged;
            _control.RateChanged -= MediaControl_RateChanged;
            _control.Completed -= MediaControl_Completed;
            _control.PositionChanged -= MediaControl_PositionChanged;
        }

        private void MediaControl_StateChanged(IMediaControl sender)
        {
            EPlaybackState? state = ToPlaybackState(sender.State);
            if (state.HasValue)
            {
                PlaybackStateChanged?.Invoke(this, new PlaybackStateChangedEventArgs(state.Value, sender.Rate));
            }
        }

        private void MediaControl_RateChanged(IMediaControl sender, double rate)
        {
            PlaybackStateChanged?.Invoke(this, new PlaybackStateChangedEventArgs(PlaybackState, rate));
        }

        private void MediaControl_PositionChanged(IMediaControl sender, DateTime position)
        {
            if (m_Source != null && position <= m_Source.StartTime)
            {
                AtVideoStart?.Invoke(this, EventArgs.Empty);
            }
        }

        private void MediaControl_Completed(IMediaControl sender, IMediaSource source)
        {
            if (source != m_Source)
            {
                return;
            }
            if (m_PlaybarOverlay.Loop && m_PlaybarOverlay.StartMarkerTime != DateTime.MinValue)
            {
                Seek(m_PlaybarOverlay.StartMarkerTime);
                return;
            }
            AtVideoEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// While the media plays, each time its position moved on, the frame at the new position
        /// counts as displayed, and a continuous playback's range reaches on when it is due
        /// (<see cref="ContinuousPlayback"/>).
        /// </summary>
        private void FrameTimer_Tick(object sender, EventArgs e)
        {
            if (m_Source == null || PlaybackState != EPlaybackState.Play)
            {
                return;
            }
            DateTime position = AbsolutePosition;
            if (position != m_LastFrameTime)
            {
                m_LastFrameTime = position;
                Invalidate();
                FrameDisplayed?.Invoke(this, new FrameDisplayedEventArgs(position));
                DateTime start = Start;
                DateTime end = End;
                if (ContinuousPlayback && m_PlayerMode == PlayerMode.PlaybackMode && DateTime.Now - end > end - position
                    && position >= start.AddTicks((long)((end - start).Ticks * NextivaVideoControlPreferences.ContinuousPlaybackRangeChangePercentage / 100)))
                {
                    ReachOnToNow();
                }
            }
        }

        private static EPlaybackState? ToPlaybackState(VMPControlState _state)
        {
            switch (_state)
            {
                case VMPControlState.Started:
                    return EPlaybackState.Play;
                case VMPControlState.Paused:
                    return EPlaybackState.Pause;
                case VMPControlState.Stopped:
                case VMPControlState.Completed:
                    return EPlaybackState.Stop;
                default:
                    return null;
            }
        }

        #endregion

        #region Messages

        private void RaiseMessage(NextivaVideoControlMessageType _type, int _code, string _text, Exception _exception = null)
        {
            MessageEventArgs args = new MessageEventArgs(_type, _code, _text);
            if (_exception != null)
            {
                args.InnerException = _exception;
            }
            Message?.Invoke(this, args);
        }

        #endregion

        #region Settings of the stream and renderer

        /// <inheritdoc/>
        public AspectRatioModes AspectRatioMode { get; set; }

        /// <inheritdoc/>
        public DeinterlaceModes DeinterlaceMode { get; set; }

        /// <inheritdoc/>
        public DeblockingModes DeblockingMode { get; set; }

        /// <inheritdoc/>
        public IQualityProfile CustomQualityProfile { get; set; }

        /// <inheritdoc/>
        public QualityProfileSelections QualityProfileSelection { get; set; }

        /// <inheritdoc/>
        public bool Disable360LensDewarping { get; set; }

        /// <inheritdoc/>
        public VideoTransportProtocols AllowedTransportProtocols { get; set; }

        /// <inheritdoc/>
        public IDigitalPtzPosition DigitalPtzPosition { get; set; }

        /// <inheritdoc/>
        public string DigitalPresetName { get; set; }

        /// <inheritdoc/>
        [Obsolete("Client applications doesn't need to call this anymore")]
        public INextivaSite CurrentSite { get; set; }

        #endregion

        #region Display

        /// <inheritdoc/>
        public INextivaVideoControlOverlay Overlay
        {
            get { return m_Overlay; }
        }

        /// <inheritdoc/>
        public INextivaVideoControlPtzOverlay PtzOverlay
        {
            get { return m_PtzOverlay; }
        }

        /// <inheritdoc/>
        public INextivaVideoControlPlaybarOverlay PlaybarOverlay
        {
            get { return m_PlaybarOverlay; }
        }

        /// <inheritdoc/>
        public int VideoWidth
        {
            get { return m_Source == null ? 0 : NominalVideoWidth; }
        }

        /// <inheritdoc/>
        public int VideoHeight
        {
            get { return m_Source == null ? 0 : NominalVideoHeight; }
        }

        /// <inheritdoc/>
        public int AspectX
        {
            get { return VideoWidth; }
        }

        /// <inheritdoc/>
        public int AspectY
        {
            get { return VideoHeight; }
        }

        /// <summary>
        /// The part of the video shown, as fractions of the frame (0,0,1,1 when not zoomed); the
        /// renderer shows it.
        /// </summary>
        public RectangleF ZoomRectangle
        {
            get { return m_ZoomRectangle; }
            set
            {
                m_ZoomRectangle = RectangleF.Intersect(value, new RectangleF(0, 0, 1, 1));
                if (m_Source != null)
                {
                    foreach (IVideoStream stream in m_Source.Streams.OfType<IVideoStream>())
                    {
                        stream.ZoomRect = m_ZoomRectangle;
                    }
                }
                Invalidate();
            }
        }

        /// <summary>How many times the shown part of the video is magnified.</summary>
        public double DigitalZoomRatio
        {
            get { return m_ZoomRectangle.Width <= 0 ? 1 : 1 / m_ZoomRectangle.Width; }
        }

        /// <summary>Zooms on <paramref name="rect"/> (client coordinates).</summary>
        public void Zoom(Rectangle rect)
        {
            PointF topLeft = MapClientToVideo(rect.Location);
            PointF bottomRight = MapClientToVideo(new Point(rect.Right, rect.Bottom));
            ZoomRectangle = RectangleF.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }

        /// <summary>Zooms on <paramref name="rectF"/> (fractions of the frame).</summary>
        public void ZoomF(RectangleF rectF)
        {
            ZoomRectangle = rectF;
        }

        /// <summary>The point of the frame (fractions) shown at the client point <paramref name="p"/>.</summary>
        public PointF MapClientToVideo(Point p)
        {
            float width = Math.Max(1, ClientSize.Width);
            float height = Math.Max(1, ClientSize.Height);
            return new PointF(m_ZoomRectangle.X + p.X / width * m_ZoomRectangle.Width, m_ZoomRectangle.Y + p.Y / height * m_ZoomRectangle.Height);
        }

        /// <summary>The client point showing the point <paramref name="p"/> of the frame (fractions).</summary>
        public Point MapVideoToClient(PointF p)
        {
            return new Point((int)Math.Round((p.X - m_ZoomRectangle.X) / m_ZoomRectangle.Width * ClientSize.Width),
                (int)Math.Round((p.Y - m_ZoomRectangle.Y) / m_ZoomRectangle.Height * ClientSize.Height));
        }

        /// <summary>The control's picture, as a bitmap file's bytes.</summary>
        public byte[] GetBitmap()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        /// <summary>Saves the control's picture in <paramref name="fileName"/> (JPEG, or BMP for a .bmp name).</summary>
        public void SaveImage(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                Save(stream, Path.GetExtension(fileName).Equals(".bmp", StringComparison.OrdinalIgnoreCase) ? ImageFormat.Bmp : ImageFormat.Jpeg);
            }
        }

        private void Save(Stream _stream, ImageFormat _format)
        {
            Loaded();
            using (Bitmap picture = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                DrawToBitmap(picture, new Rectangle(0, 0, picture.Width, picture.Height));
                picture.Save(_stream, _format);
            }
        }

        /// <summary>Shows <paramref name="_text"/> as the control's tooltip.</summary>
        internal void SetToolTip(string _text)
        {
            if (m_ToolTip == null)
            {
                m_ToolTip = new ToolTip();
            }
            m_ToolTip.SetToolTip(this, _text);
        }

        /// <summary>Disposes the control's tooltip.</summary>
        internal void DisposeToolTip()
        {
            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
                m_ToolTip = null;
            }
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_PlaybarOverlay.Paint(e.Graphics, ClientRectangle);
            string text = m_Overlay.Text;
            if (!string.IsNullOrEmpty(text))
            {
                TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, Color.White,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        /// <summary>
        /// With digital PTZ driven by the mouse, a wheel notch forward magnifies the picture 1.25
        /// times about the mouse (back: the other way). Else, with
        /// NextivaVideoControlPreferences.MouseWheelControlsPosition, the wheel moves a recording
        /// by SpinningMouseWheelScale seconds a notch.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            DigitalPtzManager digital = m_PtzOverlay.EnableMousePtzControl ? m_PtzOverlay.Digital : null;
            if (digital != null)
            {
                digital.ZoomAt(MapClientToVideo(e.Location), Math.Pow(1.25, e.Delta / 120.0));
            }
            else if (NextivaVideoControlPreferences.MouseWheelControlsPosition && m_Source != null && m_Source.Seekable)
            {
                double seconds = e.Delta / 120.0 * NextivaVideoControlPreferences.SpinningMouseWheelScale;
                Seek(AbsolutePosition.AddSeconds(seconds));
            }
        }

        /// <summary>
        /// With digital PTZ driven by the mouse, a click takes the focus (the wheel goes to the
        /// focused control) and the left button grabs the picture for a drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_PtzOverlay.EnableMousePtzControl && m_PtzOverlay.Digital != null)
            {
                Focus();
            }
            m_DragFrom = e.Button == MouseButtons.Left ? MapClientToVideo(e.Location) : (PointF?)null;
        }

        /// <summary>
        /// With digital PTZ driven by the mouse, a drag with the left button moves the picture
        /// with the mouse: the point grabbed stays under it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            DigitalPtzManager digital = m_PtzOverlay.EnableMousePtzControl ? m_PtzOverlay.Digital : null;
            if (digital != null && m_DragFrom.HasValue && e.Button == MouseButtons.Left)
            {
                PointF to = MapClientToVideo(e.Location);
                digital.Shift(m_DragFrom.Value.X - to.X, m_DragFrom.Value.Y - to.Y);
            }
        }

        #endregion

        #region Overlays

        /// <inheritdoc/>
        public IntPtr VideoWindowHandle { get; set; }

        /// <summary>
        /// Lays the control whose window is <paramref name="overlayWindowHandle"/> over the video.
        /// </summary>
        public void AddOverlayControl(IntPtr overlayWindowHandle)
        {
            Control overlay = FromHandle(overlayWindowHandle);
            if (overlay == null || Controls.Contains(overlay))
            {
                return;
            }
            overlay.Dock = DockStyle.Fill;
            Controls.Add(overlay);
            overlay.BringToFront();
        }

        /// <summary>
        /// Handles the mouse message <paramref name="m"/> that the overlay let through, at the
        /// point under it.
        /// </summary>
        internal void TakeOverlayMouse(Control overlay, System.Windows.Forms.Message m)
        {
            int position = unchecked((int)m.LParam.ToInt64());
            Point point = PointToClient(overlay.PointToScreen(new Point((short)position, (short)(position >> 16))));
            System.Windows.Forms.Message own = System.Windows.Forms.Message.Create(Handle, m.Msg, m.WParam, (IntPtr)((point.Y << 16) | (point.X & 0xFFFF)));
            WndProc(ref own);
        }

        /// <summary>
        /// Takes the overlay whose window is <paramref name="overlayWindowHandle"/> off the video.
        /// </summary>
        public void RemoveOverlayControl(IntPtr overlayWindowHandle)
        {
            Control overlay = FromHandle(overlayWindowHandle);
            if (overlay != null && Controls.Contains(overlay))
            {
                Controls.Remove(overlay);
            }
        }

        #endregion

        #region Audio and debug figures

        /// <inheritdoc/>
        public bool Muted { get; set; }

        /// <inheritdoc/>
        public int VolumeMin
        {
            get { return 0; }
        }

        /// <inheritdoc/>
        public int VolumeMax
        {
            get { return 100; }
        }

        /// <inheritdoc/>
        public int Volume
        {
            get { return m_Volume; }
            set
            {
                if (value < VolumeMin || value > VolumeMax)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                m_Volume = value;
            }
        }

        /// <inheritdoc/>
        public bool HasAudio
        {
            get { return m_Stream != null && !string.IsNullOrEmpty(m_Stream.Audio); }
        }

        /// <inheritdoc/>
        public bool CanPlayAudio
        {
            get { return HasAudio && m_MediaControl.Rate == 1; }
        }

        /// <summary>The renderer stand-in draws no frames: no frame rate.</summary>
        public double FrameRate
        {
            get { return 0; }
        }

        /// <summary>The renderer stand-in draws no frames.</summary>
        public int FramesDrawn
        {
            get { return 0; }
        }

        /// <summary>The renderer stand-in buffers no audio.</summary>
        public int AudioBufferFullness
        {
            get { return 0; }
        }

        /// <inheritdoc/>
        public bool DisplayDebugInfoOnOverlay { get; set; }

        #endregion

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                m_PtzOverlay.EnableDigitalPtz = false;
                JoinControl(null);
                Detach(m_OwnControl);
                m_OwnControl.Dispose();
                DisposeToolTip();
                m_FrameTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
