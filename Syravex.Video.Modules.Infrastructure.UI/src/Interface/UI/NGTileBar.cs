/*
 * A panel that fades its background in and out by stepping the alpha of BackColor, with its colors
 * loaded from SkinManager. The first ShowBar call starts a 300 ms delay; when it ends, if the
 * pointer is still over the parent, ShowBar runs again on the UI thread and starts the fade-in.
 * Every ShowBar call also arms or pushes back a 3 s wait timer, whose callback calls HideBar if
 * the pointer is not over the bar. A 30 ms WinForms timer drives the fade, with m_BarState and the
 * sign of m_ShowHideStep choosing its direction. The skin is reloaded when the skin changes, or
 * when OverlayMode or ControlSkinName is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGTileBar : Panel
    {
        /// <summary>
        /// When true, the base class paints BackColor, whose alpha carries the fade; when false,
        /// m_Brush fills the background with the skin gradient.
        /// </summary>
        protected bool m_OverlayMode = true;
        protected string m_ControlSkinName;
        protected ColorBlend m_Blend;
        protected ColorBlend m_SelectedBlend;
        protected LinearGradientBrush m_Brush;
        protected LinearGradientBrush m_SelectedBrush;
        protected bool m_Selected;
        /// <summary>
        /// Set by the show-delay callback on a thread-pool thread and cleared by Reset; until it is
        /// true, ShowBar only arms timers and never starts the fade.
        /// </summary>
        bool m_MouseEntered = false;
        /// <summary>
        /// Runs on the UI thread, so its ticks can change BackColor directly.
        /// </summary>
        private System.Windows.Forms.Timer m_ShowHideTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// One-shot 300 ms timer, created only while the field is null; Reset nulls it so that a
        /// later ShowBar creates a new one.
        /// </summary>
        private System.Threading.Timer m_ShowDelayTimer;
        /// <summary>
        /// Target alpha of a fully shown bar; the alpha of the skin's OverlayBackgroundColor
        /// replaces the default.
        /// </summary>
        private int m_Alpha = 193;
        private BarState m_BarState = BarState.Hidden;
        /// <summary>
        /// One-shot 3000 ms timer; its callback nulls the field so that the next ShowBar creates a
        /// new one instead of calling Change on a finished timer.
        /// </summary>
        private System.Threading.Timer m_WaitDelayTimer;
        /// <summary>
        /// Its size is the alpha change per tick, and its sign is the direction: positive fades in
        /// and negative fades out.
        /// </summary>
        private int m_ShowHideStep = 10;
        object m_WaitLocker = new object();
        private Font m_TextFont;
        private IContainer components;

        public NGTileBar()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Needed because BackColor is given alpha values below 255 during the fade.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The size may still be zero here, which leaves the brushes null until the first
            // SizeChanged with a nonzero size.
            Init();
            InitSkin();
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            this.SizeChanged += new EventHandler(NGPanel_SizeChanged);
            m_ShowHideTimer.Interval = 30;
            m_ShowHideTimer.Tick += new EventHandler(m_ShowHideTimer_Tick);
        }

        /// <summary>
        /// A LinearGradientBrush is bound to the rectangle it was built with, so both brushes are
        /// rebuilt for the new client area. An empty rectangle is skipped because
        /// LinearGradientBrush rejects it.
        /// </summary>
        void NGPanel_SizeChanged(object sender, EventArgs e)
        {
            if (Width > 0 && Height > 0 )
            {
                m_Brush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                m_SelectedBrush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                UpdateGraphicControls();
            }
        }

        private void Init()
        {
            if (Width > 0 && Height > 0) 
            {
                m_SelectedBrush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                m_Brush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            }
        }

        public bool OverlayMode
        {
            get { return m_OverlayMode; }
            set
            {
                m_OverlayMode = value;
                InitSkin();
            }
        }

        public Font TextFont
        {
            get { return m_TextFont; }
            set
            {
                m_TextFont = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Does nothing until a skin name is set.
        /// </summary>
        protected virtual void InitSkin()
        {
            if (m_ControlSkinName != null)
            {
                Color backColor = SkinManager.Instance.GetColor(m_ControlSkinName, "OverlayBackgroundColor");
                // For example, a skin alpha of 200 makes 200 the fade target, while BackColor
                // keeps the skin's RGB at alpha 0, so the bar starts hidden.
                m_Alpha = backColor.A;
                BackColor = Color.FromArgb(0,backColor.R,backColor.G,backColor.B );
                m_Blend = SkinManager.Instance.GetColorBlend(m_ControlSkinName, "BackgroundColor");
                m_SelectedBlend = SkinManager.Instance.GetColorBlend(m_ControlSkinName, "SelectedBackgroundColor");
                UpdateGraphicControls();
                Invalidate();
            }
        }

        /// <summary>
        /// The selected gradient is applied only outside overlay mode.
        /// </summary>
        protected void UpdateGraphicControls()
        {
            m_Brush.InterpolationColors = m_Blend;
            if (!OverlayMode)
                m_SelectedBrush.InterpolationColors = m_SelectedBlend;
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // In overlay mode the base class paints the alpha-faded BackColor; otherwise the
            // gradient is used, with the base painting as a fallback until the brushes exist.
            if (OverlayMode)
                base.OnPaintBackground(e);
            else
            {
                if (m_Brush != null)
                    e.Graphics.FillRectangle(m_Brush, ClientRectangle);
                else
                {
                    base.OnPaintBackground(e);
                }
            }
        }

        public string ControlSkinName
        {
            get { return m_ControlSkinName; }
            set
            {
                m_ControlSkinName = value;
                InitSkin();
            }
        }

        public bool Selected
        {
            get { return m_Selected; }
            set
            {
                m_Selected = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Once m_MouseEntered is true, the ShowBar call that
        /// ShowBarUI makes passes the gate and starts the fade.
        /// </summary>
        void OnShowDelaycompleted(object o)
        {
            m_MouseEntered = true;
            if (MouseInRegion(Parent))
                ShowBarUI();
        }

        /// <summary>
        /// Runs on a thread-pool thread. It tests the pointer against the bar itself, not its
        /// parent.
        /// </summary>
        void OnWaitDelaycompleted(object o)
        {
            m_WaitDelayTimer = null;
            if (!MouseInRegion(this))
                HideBarUI();
        }

        /// <summary>
        /// Invoke blocks this thread until ShowBar has run on the UI thread.
        /// </summary>
        void ShowBarUI()
        {
            VoidHandler d = new VoidHandler(ShowBar);
            Invoke(d);
        }

        void HideBarUI()
        {
            VoidHandler d = new VoidHandler(HideBar);
            if (!IsDisposed)
                Invoke(d);
        }
        delegate bool MouseInRegionHandler(Control control);

        delegate void VoidHandler();

        /// <summary>
        /// Calls itself through Invoke when reached from a timer thread. A control that is
        /// disposing or disposed, or any exception, counts as the pointer being outside.
        /// </summary>
        bool MouseInRegion(Control control )
        {
            bool res = false;
            try
            {
                if (InvokeRequired)
                {
                    MouseInRegionHandler d = new MouseInRegionHandler(MouseInRegion);
                    res = (bool)Invoke(d, control);
                }
                else
                    if (control.Disposing || control.IsDisposed) 
                    {
                        res = false;
                    }
                    else
                    {
                        Point p = control.PointToClient(Control.MousePosition);
                        res = control.ClientRectangle.Contains(p);
                    }
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// With m_MouseEntered false, this call only arms the 3 s and 300 ms timers; the fade-in
        /// begins when the 300 ms callback calls it again.
        /// </summary>
        public void ShowBar()
        {
            lock (this)
            {
                if (m_WaitDelayTimer == null)
                {
                    m_WaitDelayTimer = new System.Threading.Timer(OnWaitDelaycompleted, null, 3000, Timeout.Infinite);
                }
                else
                {
                    m_WaitDelayTimer.Change(3000, Timeout.Infinite);
                }

                if (!m_MouseEntered)
                {
                    if (m_ShowDelayTimer == null)
                    {
                        m_ShowDelayTimer = new System.Threading.Timer(OnShowDelaycompleted, null, 300, Timeout.Infinite);
                    }
                    return;
                }
                // A fade-in starts only from Hidden or Hiding, so calls made while Displaying or
                // Visible only push back the hide deadline.
                if (m_BarState == BarState.Hidden || m_BarState == BarState.Hiding)
                {
                    m_ShowHideTimer.Stop();
                    m_ShowHideStep = Math.Abs(m_ShowHideStep);
                    m_BarState = BarState.Displaying;
                    m_ShowHideTimer.Start();
                }
            }
        }

        public void HideBar() 
        {
            lock (this)
            {
                // Reverses a fade-in already under way by flipping the step's sign, so the alpha
                // goes back down from its current value.
                if (m_BarState != BarState.Hidden)
                {
                    m_ShowHideTimer.Stop();
                    m_ShowHideStep = Math.Abs(m_ShowHideStep) * -1;
                    m_BarState = BarState.Hiding;
                    m_ShowHideTimer.Start();
                }
            }
        }


        void OnBarVisible()
        {
            lock (this)
            {
                m_BarState = BarState.Visible;
                m_ShowHideTimer.Stop();
            }
        }

        void OnBarHidden()
        {
            lock (this)
            {
                m_BarState = BarState.Hidden;
                m_ShowHideTimer.Stop();
            }
        }

        /// <summary>
        /// Example with target 193 and step 10: the alpha goes 0, 10 … 190 and is then clamped to
        /// 193, and the next tick sees 193 while Displaying and stops. Fading out goes 193, 183 …
        /// 3, is clamped to 0, and the next tick stops.
        /// </summary>
        void m_ShowHideTimer_Tick(object sender, EventArgs e)
        {
            int alpha;
            if (BackColor.A == 0 && m_BarState == BarState.Hiding)
            {
                OnBarHidden();
                return;
            }
            if (BackColor.A == m_Alpha && m_BarState == BarState.Displaying)
            {
                OnBarVisible();
                return;
            }
            alpha = BackColor.A + m_ShowHideStep;
            alpha = alpha > m_Alpha ? m_Alpha : alpha;
            alpha = alpha < 0 ? 0 : alpha;
            // This FromArgb overload keeps the current RGB and replaces only the alpha.
            BackColor = Color.FromArgb(alpha, BackColor);
        }

        /// <summary>
        /// Makes the next ShowBar wait the 300 ms delay again before fading in.
        /// </summary>
        public void Reset() 
        {
            m_MouseEntered = false;
            m_ShowDelayTimer = null;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // Removing the handler from the SkinManager singleton stops it from holding and
            // calling this disposed control.
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            this.SizeChanged -= new EventHandler(NGPanel_SizeChanged);
            m_ShowHideTimer.Tick -= new EventHandler(m_ShowHideTimer_Tick);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Displaying and Hiding mean a fade is in progress; Visible and Hidden mean the timer has
        /// stopped.
        /// </summary>
        private enum BarState { Visible, Hidden, Hiding, Displaying };
    }
}
