using System;
using System.Drawing;
using System.Windows.Forms;
using Syravex.MediaPlayer;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The video control's own overlay: digital zoom, the texts it shows over the video.
    /// </summary>
    internal sealed class VideoControlOverlay : INextivaVideoControlOverlay
    {
        private readonly NextivaVideoControl m_Control;
        private Graphics m_HdcGraphics;

        public VideoControlOverlay(NextivaVideoControl _control)
        {
            m_Control = _control;
            ShowErrorMessages = true;
        }

        /// <summary>The text shown over the video (null when none).</summary>
        internal string Text { get; private set; }

        public bool DigitalZoom { get; set; }

        public bool DisplayRate { get; set; }

        public bool DisplayBufferingProgress { get; set; }

        public string LoadingText { get; set; }

        public bool ShowErrorMessages { get; set; }

        public string BufferingText { get; set; }

        public ZoomExitOptions ZoomExitOption { get; set; }

        public NotAvailableVideoModes NotAvailableVideoMode { get; set; }

        public Graphics GetGraphics()
        {
            return m_Control.CreateGraphics();
        }

        public IntPtr GetHdc()
        {
            if (m_HdcGraphics != null)
            {
                throw new InvalidOperationException("The overlay's device context was not released.");
            }
            m_HdcGraphics = m_Control.CreateGraphics();
            return m_HdcGraphics.GetHdc();
        }

        public void ReleaseHdc()
        {
            if (m_HdcGraphics != null)
            {
                m_HdcGraphics.ReleaseHdc();
                m_HdcGraphics.Dispose();
                m_HdcGraphics = null;
            }
        }

        public void ClearOverlay()
        {
            Text = null;
            m_Control.Invalidate();
        }

        public void ShowText(string s)
        {
            Text = s;
            m_Control.Invalidate();
        }
    }

    /// <summary>
    /// The video control's PTZ overlay: the PTZ manager of the camera shown and how the mouse
    /// drives it. With digital PTZ on, the manager is the digital one, which moves the part of the
    /// picture shown; off again, the whole picture shows.
    /// </summary>
    internal sealed class VideoControlPtzOverlay : INextivaVideoControlPtzOverlay
    {
        private readonly NextivaVideoControl m_Control;
        private string m_ViewType;
        private IPtzManager m_PtzManager;
        private DigitalPtzManager m_Digital;

        public VideoControlPtzOverlay(NextivaVideoControl _control)
        {
            m_Control = _control;
        }

        /// <summary>The camera's PTZ manager, or the digital one while digital PTZ is on.</summary>
        public IPtzManager PtzManager
        {
            get { return m_Digital ?? m_PtzManager; }
            set { m_PtzManager = value; }
        }

        /// <summary>The digital PTZ manager while digital PTZ is on, else null.</summary>
        internal DigitalPtzManager Digital
        {
            get { return m_Digital; }
        }

        public bool ShowHud { get; set; }

        public bool EnableMousePtzControl { get; set; }

        public bool EnableDigitalPtz
        {
            get { return m_Digital != null; }
            set
            {
                if (value == (m_Digital != null))
                {
                    return;
                }
                if (value)
                {
                    m_Digital = new DigitalPtzManager(m_Control);
                    return;
                }
                m_Digital.Close();
                m_Digital = null;
                m_Control.ZoomRectangle = new RectangleF(0, 0, 1, 1);
            }
        }

        [Obsolete("Client applications should use the ThreeSixtyLensViewType property instead")]
        public ImmervisionLensViewModes ImmervisionLensViewMode { get; set; }

        /// <summary>
        /// The 360° view shown; only a type of <see cref="SupportedThreeSixtyLensViewTypes"/> (or
        /// null) is taken.
        /// </summary>
        public string ThreeSixtyLensViewType
        {
            get { return m_ViewType; }
            set
            {
                if (value != null && Array.IndexOf(SupportedThreeSixtyLensViewTypes, value) < 0)
                {
                    throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The video has no 360° view " + value + ".", null);
                }
                m_ViewType = value;
            }
        }

        /// <summary>The 360° views of the video: none, the cameras here have no 360° lens.</summary>
        public string[] SupportedThreeSixtyLensViewTypes
        {
            get { return new string[0]; }
        }
    }

    /// <summary>
    /// The video control's play bar: markers, loop, time display and skin. It paints, in its
    /// plainest form, the title bar (what plays) at the top and the position's date and time at
    /// the bottom.
    /// </summary>
    internal sealed class VideoControlPlaybarOverlay : INextivaVideoControlPlaybarOverlay
    {
        private readonly NextivaVideoControl m_Control;
        private string m_Title;

        public VideoControlPlaybarOverlay(NextivaVideoControl _control)
        {
            m_Control = _control;
            DateTimeFormat = "G";
            DisplayTitleBar = true;
            Skin = new NextivaVideoControlDarkSkin();
            StartMarkerTime = DateTime.MinValue;
            EndMarkerTime = DateTime.MinValue;
        }

        public event EventHandler TransportBarClick;

        public event EventHandler StepForward;

        public event EventHandler StepBackward;

        public PlaybarModes PlaybarMode { get; set; }

        public PlaybarTimeZoneModes TimeZoneMode { get; set; }

        public string DateTimeFormat { get; set; }

        public INextivaVideoControlSkin Skin { get; set; }

        public DateTime StartMarkerTime { get; private set; }

        public DateTime EndMarkerTime { get; private set; }

        public bool Active { get; set; }

        public bool Loop { get; set; }

        public bool DisplaySiteName { get; set; }

        public bool DisplayTitleBar { get; set; }

        /// <summary>The title; shown as the control's tooltip.</summary>
        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                m_Control.SetToolTip(value);
            }
        }

        public bool AlwaysDisplayDateTime { get; set; }

        public bool DisplayFileName { get; set; }

        /// <summary>Whether the camera shown live records; null when no live video is shown.</summary>
        public bool? IsRecording
        {
            get
            {
                return m_Control.PlayerMode == PlayerMode.LiveMode && m_Control.Source != null
                    ? m_Control.Source.StillRecording : (bool?)null;
            }
        }

        public PlaybarAutohide PlaybarAutohideMode { get; set; }

        internal void SetMarkers(DateTime _start, DateTime _end)
        {
            StartMarkerTime = _start;
            EndMarkerTime = _end;
            Loop = true;
        }

        internal void ResetMarkers()
        {
            StartMarkerTime = DateTime.MinValue;
            EndMarkerTime = DateTime.MinValue;
            Loop = false;
        }

        /// <summary>
        /// Paints the title bar with <see cref="Title"/>, or else the camera's name (and its site's
        /// when <see cref="DisplaySiteName"/>) or with <see cref="DisplayFileName"/> the clip file's
        /// name; and, while the play bar shows (or <see cref="AlwaysDisplayDateTime"/>), the
        /// position in <see cref="DateTimeFormat"/>. The SDK's times are the site's local time,
        /// which it takes as this workstation's, so both time zone modes show that clock.
        /// </summary>
        internal void Paint(Graphics _graphics, Rectangle _bounds)
        {
            Managers.MediaContent content = m_Control.Content;
            if (content == null)
            {
                return;
            }
            string title = m_Title;
            if (string.IsNullOrEmpty(title) && content.Camera != null)
            {
                NextivaSite site = content.Camera.NextivaSite as NextivaSite;
                title = content.Camera.Name + (DisplaySiteName && site != null ? " - " + site.Name : "");
            }
            else if (string.IsNullOrEmpty(title) && DisplayFileName && content.Clips != null)
            {
                title = System.IO.Path.GetFileName(content.Clips[0].FileName);
            }
            if (DisplayTitleBar && !string.IsNullOrEmpty(title))
            {
                Bar(_graphics, new Rectangle(_bounds.X, _bounds.Y, _bounds.Width, Skin.CameraNameFont.Height + 4),
                    Active ? NextivaVideoControlSkinBrushTypes.ActiveTitleBar : NextivaVideoControlSkinBrushTypes.InactiveTitleBar, title, Skin.CameraNameFont);
            }
            if (AlwaysDisplayDateTime || PlaybarMode == PlaybarModes.Always && PlaybarAutohideMode == PlaybarAutohide.Off)
            {
                int height = Skin.DateTimeFont.Height + 4;
                Bar(_graphics, new Rectangle(_bounds.X, _bounds.Bottom - height, _bounds.Width, height), NextivaVideoControlSkinBrushTypes.TransportBar,
                    m_Control.AbsolutePosition.ToString(DateTimeFormat), Skin.DateTimeFont);
            }
        }

        private void Bar(Graphics _graphics, Rectangle _bar, NextivaVideoControlSkinBrushTypes _type, string _text, Font _font)
        {
            using (Brush back = Skin.GetBrush(_type, _bar))
            using (Brush text = Skin.GetBrush(NextivaVideoControlSkinBrushTypes.CameraName, _bar))
            {
                _graphics.FillRectangle(back, _bar);
                _graphics.DrawString(_text, _font, text, _bar.X + 2, _bar.Y + 2);
            }
        }
    }

    /// <summary>
    /// Drives the tour the video control plays.
    /// </summary>
    internal sealed class VideoControlTourController : ITourController
    {
        private readonly NextivaVideoControl m_Control;

        public VideoControlTourController(NextivaVideoControl _control)
        {
            m_Control = _control;
        }

        [Obsolete("Client applications should use the INextivaVideoControl.Open method with Nextiva 6.0 and newer versions.", false)]
        public void Open(ITour tour)
        {
            m_Control.Open(new Managers.MediaContent { Site = tour.NextivaSite, Tour = tour });
        }

        public void Close()
        {
            m_Control.Close();
        }

        public void Pause()
        {
            Tour().Pause();
        }

        public void Resume()
        {
            Tour().Resume();
        }

        public void Previous()
        {
            Tour().Previous();
        }

        public void Next()
        {
            Tour().Next();
        }

        private ITourMediaSource Tour()
        {
            ITourMediaSource tour = m_Control.Source as ITourMediaSource;
            if (tour == null)
            {
                throw new ClientSDKException(NextivaVideoControlErrors.TourIsEmptyError, "No tour is playing.", null);
            }
            return tour;
        }
    }

    /// <summary>
    /// A widget (button...) laid on the video control's play bar.
    /// </summary>
    public interface INextivaVideoControlPlayBarOverlayWidget
    {
        /// <summary>True when the widget hides with the play bar.</summary>
        bool AutoHide { get; }

        /// <summary>The widget's tooltip.</summary>
        string Tooltip { get; set; }
    }

    /// <summary>
    /// A control laid over a video control. Mouse input the overlay does not claim through
    /// <see cref="HitTest"/> goes through to the video.
    /// </summary>
    public class NextivaVideoControlOverlay : UserControl
    {
        private const int WM_NCHITTEST = 0x0084;
        private const int HTTRANSPARENT = -1;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_MBUTTONDBLCLK = 0x0209;

        /// <summary>For the designer.</summary>
        public NextivaVideoControlOverlay()
        {
        }

        /// <summary>An overlay of <paramref name="videoControl"/>.</summary>
        public NextivaVideoControlOverlay(NextivaVideoControl videoControl)
        {
            VideoControl = videoControl;
            BackColor = Color.Transparent;
        }

        /// <summary>The video control the overlay lies over.</summary>
        public NextivaVideoControl VideoControl { get; private set; }

        /// <summary>
        /// True when the overlay handles the mouse message <paramref name="m"/> itself; false lets
        /// it through to the video.
        /// </summary>
        protected virtual bool HitTest(ref Message m)
        {
            return true;
        }

        /// <inheritdoc/>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCHITTEST && !HitTest(ref m))
            {
                m.Result = (IntPtr)HTTRANSPARENT;
                return;
            }
            // Under Mono the window system gives the mouse to the overlay's own window without
            // asking WM_NCHITTEST: a button or move the overlay does not claim goes on to the video.
            if (m.Msg >= WM_MOUSEMOVE && m.Msg <= WM_MBUTTONDBLCLK && VideoControl != null && !HitTest(ref m))
            {
                VideoControl.TakeOverlayMouse(this, m);
                return;
            }
            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// Video controls played together: every control of the group plays under one player
    /// control, so play, pause, seek and rate act on all of them.
    /// </summary>
    public class NextivaVideoControlSyncGroup : System.Collections.Generic.ICollection<INextivaVideoControl>, IDisposable
    {
        private readonly System.Collections.Generic.List<NextivaVideoControl> m_Controls = new System.Collections.Generic.List<NextivaVideoControl>();
        private readonly SyncMediaControl m_Control = new SyncMediaControl(true, 0);

        /// <summary>Joins <paramref name="item"/> to the group; live video cannot join.</summary>
        public void Add(INextivaVideoControl item)
        {
            NextivaVideoControl control = item as NextivaVideoControl;
            if (control == null)
            {
                throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The object is no video control of this SDK.", null);
            }
            if (m_Controls.Contains(control))
            {
                return;
            }
            control.JoinControl(m_Control);
            m_Controls.Add(control);
        }

        /// <summary>Takes <paramref name="item"/> out of the group; it plays on its own again.</summary>
        public bool Remove(INextivaVideoControl item)
        {
            NextivaVideoControl control = item as NextivaVideoControl;
            if (control == null || !m_Controls.Remove(control))
            {
                return false;
            }
            control.JoinControl(null);
            return true;
        }

        /// <summary>Takes every control out of the group.</summary>
        public void Clear()
        {
            foreach (NextivaVideoControl control in m_Controls.ToArray())
            {
                Remove(control);
            }
        }

        /// <inheritdoc/>
        public bool Contains(INextivaVideoControl item)
        {
            return m_Controls.Contains(item as NextivaVideoControl);
        }

        /// <inheritdoc/>
        public void CopyTo(INextivaVideoControl[] array, int arrayIndex)
        {
            for (int i = 0; i < m_Controls.Count; i++)
            {
                array[arrayIndex + i] = m_Controls[i];
            }
        }

        /// <inheritdoc/>
        public int Count
        {
            get { return m_Controls.Count; }
        }

        /// <inheritdoc/>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerator<INextivaVideoControl> GetEnumerator()
        {
            foreach (NextivaVideoControl control in m_Controls.ToArray())
            {
                yield return control;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Takes every control out and releases the group's player control.</summary>
        public void Dispose()
        {
            Clear();
            m_Control.Dispose();
        }
    }
}
