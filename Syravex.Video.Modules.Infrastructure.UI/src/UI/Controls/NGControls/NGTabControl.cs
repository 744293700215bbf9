/*
 * Extends the third-party TabControlAdv with skin-driven colors and a flashing highlight for
 * chosen tabs. Init builds a 25-pixel gradient band along the tab-strip edge, and InitSkin loads
 * its blend and the text colors from SkinManager. Both are rerun on resize, and InitSkin alone
 * runs on skin changes. Flashing is keyed by tab text. AddFlashToTab marks a name and starts two
 * timers: a 20 ms timer moves a white stripe through the tab's color gradient, and a 2000 ms timer
 * clears every flash. OnDrawItem calls DrawFlash for each tab, and DrawFlash paints the gradient
 * before the tab's interior is drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

using Syncfusion.Windows.Forms.Tools;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls
{
    public class NGTabControl : TabControlAdv
    {
        #region Ctor

        public NGTabControl()
            : base()
        {
            // Init must run before InitSkin, because InitSkin writes the blend into the brush that
            // Init creates.
            InitializeComponent();
            Init();
            InitSkin();

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // SkinManager is a shared singleton, so this subscription is removed in Dispose.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            this.SizeChanged += new EventHandler(NGTabControl_SizeChanged);
            HotTrack = true;
            // Tabs are drawn by the docking-style renderer. OnDrawItem below adjusts colors and
            // adds the flash on top of it.
            TabStyle = typeof(TabRendererDockingWhidbey);
            TabPanelBackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.None;
            this.MouseDown += new MouseEventHandler(NGTabControl_MouseDown);


            // Both dictionaries are keyed by tab text, so pages with the same text share one flash
            // state.
            m_FlashedTabs = new Dictionary<string, bool>();
            m_FlashedTabsColor = new Dictionary<string, Color>();
            m_FlashingBlend = new ColorBlend();

            // The animation timer fires every m_Speed ms (20) and moves the stripe one step.
            m_flashingTimer = new Timer();
            m_flashingTimer.Interval = m_Speed;
            m_flashingTimer.Tick += new EventHandler(flashingTimer_Tick);

            // The stop timer ends all flashing m_Duration ms (2000) after it was last restarted.
            m_stopFlashingTimer = new Timer();
            m_stopFlashingTimer.Interval = m_Duration;
            m_stopFlashingTimer.Tick += new EventHandler(stopFlashingTimer_Tick);


        }

        #endregion

        #region Overrides

        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme")]
        static extern int SetWindowTheme(IntPtr hWnd, string appname, string idlist);

        protected override void OnHandleCreated(EventArgs e)
        {
            // Empty theme names turn off visual styles for this window so the custom drawing is
            // not overdrawn. Without the visual styles library (Mono) there are none to turn off.
            try
            {
                // Called before the base handler, so the theme is already off when the base sets
                // up the new handle.
                SetWindowTheme(this.Handle, "", "");
            }
            catch (DllNotFoundException)
            {
            }
            base.OnHandleCreated(e);
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new NGTabControlAccessibiltyObject(this);
        }

        #endregion

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        ColorBlend m_ColorBlend;
        LinearGradientBrush m_Brush;
        Color m_ForeColor;
        Color m_HotForeColor;

        void Init()
        {
            // A zero-sized control gets no brush here. Construction and each resize call this
            // again, and the band is built once both sizes are positive.
            if (this.Width > 0 && this.Height > 0)
            {
                Rectangle brush_rect = Rectangle.Empty;
                LinearGradientMode brush_mode = LinearGradientMode.Vertical;
                // The band is 25 pixels deep along the edge the tabs sit on. Example: at 300x200
                // with bottom alignment it is (0,175,300,25) with a vertical gradient. With right
                // alignment it is (275,0,25,200) with a horizontal one.
                if (this.Alignment == TabAlignment.Bottom)
                    brush_rect = new Rectangle(0, this.Height - 25, this.Width, 25);
                else if (this.Alignment == TabAlignment.Right)
                {
                    brush_rect = new Rectangle(this.Width - 25, 0, 25, this.Height);
                    brush_mode = LinearGradientMode.Horizontal;
                }
                else if (this.Alignment == TabAlignment.Left)
                {
                    brush_rect = new Rectangle(0, 0, 25, this.Height);
                    brush_mode = LinearGradientMode.Horizontal;
                }
                else
                    brush_rect = new Rectangle(0, 0, this.Width, 25);


                // The two end colors are placeholders. InitSkin replaces them with the skin's
                // multi-stop blend.
                m_Brush = new LinearGradientBrush(brush_rect, Color.Empty, Color.Empty, brush_mode);
            }
        }

        private void InitSkin()
        {
            // The band borrows the ExtendedStatusBar background blend, while text colors come from
            // this control's own skin section.
            m_ColorBlend = SkinManager.Instance.GetColorBlend("ExtendedStatusBar", "BackgroundColor");
            m_ForeColor = SkinManager.Instance.GetColor("NGTabControl", "FontColor");
            m_HotForeColor = SkinManager.Instance.GetColor("NGTabControl", "HotFontColor");
            m_Brush.InterpolationColors = m_ColorBlend;
            this.Invalidate();
        }

        void NGTabControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the first tab whose bounds contain the press counts.
            for (int i = 0; i < this.TabPages.Count; i++)
            {
                Rectangle rect = this.Renderer.GetTabBounds(i);

                if (rect.Contains(new Point(e.X, e.Y)))
                {
                    // This raises the selection event for any press inside a tab, including the
                    // tab that is already selected. Its argument is null.
                    OnSelectedIndexChanged(null);
                    break;
                }
            }
        }

        /// <summary>
        /// The band's rectangle depends on size, so the brush is rebuilt and the blend applied to
        /// it again.
        /// </summary>
        void NGTabControl_SizeChanged(object sender, EventArgs e)
        {
            Init();
            InitSkin();
        }

        protected override void DrawPanelBackground(Graphics g)
        {
            base.DrawPanelBackground(g);
            // Fills only the band rectangle that Init computed, over the base background.
            g.FillRectangle(m_Brush, m_Brush.Rectangle);
        }

        public override bool OnDrawItem(DrawTabEventArgs eventArgs)
        {
            // Order matters: borders first, then text color, then the flash fill, then the
            // interior, so the text stays on top of the flash.
            eventArgs.DrawBorders();
            
            if (eventArgs.State == DrawItemState.HotLight)
            {                
                eventArgs.ForeColor = m_HotForeColor;
            }
            else
            {                
                eventArgs.ForeColor = m_ForeColor;
            }
            DrawFlash(eventArgs);

            eventArgs.DrawInterior();
            return true;
        }

        private void DrawFlash(DrawTabEventArgs eventArgs)
        {
            try
            {
                bool foundFlash = false;
                Color flashColor = Color.Red;
                // Every page is scanned. If several flashing pages match the drawn bounds, the
                // last match's color wins.
                for (int i = 0; i < TabPages.Count; i++)
                {
                    Rectangle tabRect = GetTabRect(i);
                    if (ShouldFlashTab(TabPages[i].Text))
                    {
                        // The tab being drawn is matched to a page by its position along the tab strip.
                        if ((Alignment == TabAlignment.Left || Alignment == TabAlignment.Right) ? tabRect.Y == eventArgs.Bounds.Y : tabRect.X == eventArgs.Bounds.X)
                        {
                            foundFlash = true;
                            // Red is the fallback when no color was stored for the name.
                            flashColor = m_FlashedTabsColor.ContainsKey(TabPages[i].Text) ? m_FlashedTabsColor[TabPages[i].Text] : Color.Red;
                        }
                    }
                }

                if (foundFlash)
                {
                    // The white stop sits at m_Point along the gradient: 0.5 puts it mid-height,
                    // and 1.0 puts it at the bottom edge.
                    Color[] colors = new Color[] { flashColor, Color.White, flashColor };
                    float[] points = new float[] { 0.0f, m_Point, 1.0f };
                    m_FlashingBlend.Colors = colors;
                    m_FlashingBlend.Positions = points;
                    // The brush is kept in a field so Tick can move the white stop without a
                    // redraw first rebuilding it.
                    m_FlashBrush = new LinearGradientBrush(eventArgs.Bounds, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                    m_FlashBrush.InterpolationColors = m_FlashingBlend;
                    eventArgs.Graphics.FillRectangle(m_FlashBrush, eventArgs.Bounds);
                }
            }
            catch (Exception exception)
            {
                // Drawing errors are logged and swallowed so that one failing tab does not stop
                // the rest of the paint.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
            }
        }

        private bool ShouldFlashTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName))
            {
                return false;
            }
            // A tab flashes only while its entry is true and the control-wide flag is on. An empty
            // or null name never flashes.
            return m_FlashedTabs.ContainsKey(tabName) && m_FlashedTabs[tabName] && m_Flashing;
        }


        #region Flashing

        /// <summary>
        /// A control-wide switch. StartFlashing sets it, and StopFlashing clears it along with
        /// every entry.
        /// </summary>
        private bool m_Flashing = false;
        //First row = up- to +
        private bool m_Up = true;

        //Speed between 2 steps in ms
        private int m_Speed = 20;

        //Total durion for fleshing all steps
        private int m_Duration = 2000;

        //step for flasing effect
        private float m_Point = 0.5f;

        //Dictionary of Flashing tabs
        Dictionary<string, bool> m_FlashedTabs;

        //last flashed tab color
        Dictionary<string, Color> m_FlashedTabsColor;

        LinearGradientBrush m_FlashBrush;
        ColorBlend m_FlashingBlend;

        Timer m_flashingTimer;
        Timer m_stopFlashingTimer;

        /// <summary>
        /// Each new flash restarts the 2000 ms stop window, so flashing lasts until 2 s after the
        /// most recent add.
        /// </summary>
        public void AddFlashToTab(string name, Color flashColor)
        {
            SetFlashForTab(name, true, flashColor);
            if (!m_Flashing)
            {
                StartFlashing();
            }
            else
            {
                //flashing is already started. reset stopflashing timer
                m_stopFlashingTimer.Stop();
                // Stop then Start resets the countdown from now.
                m_stopFlashingTimer.Start();
            }
            InvalidatePanel();
        }

        /// <summary>
        /// Flashing stops globally only when no entry is still true. The removed name stays in the
        /// dictionary as false.
        /// </summary>
        public void RemoveFlashFromTab(string name)
        {
            SetFlashForTab(name, false, Color.Red);
            bool stopFlashing = true;
            // The first true entry is enough to keep the timers running.
            foreach (string k in m_FlashedTabs.Keys)
            {
                if (m_FlashedTabs[k])
                {
                    stopFlashing = false;
                    break;
                }
            }
            if (stopFlashing)
            {
                StopFlashing();
            }
        }

        /// <summary>
        /// Adds or updates the name's flag. Whichever branch runs, the name ends up with flashColor
        /// stored in the color dictionary.
        /// </summary>
        private void SetFlashForTab(string name, bool isFlashing, Color flashColor)
        {
            if (!m_FlashedTabs.ContainsKey(name))
            {
                m_FlashedTabs.Add(name, isFlashing);
            }
            else
            {
                m_FlashedTabs[name] = isFlashing;
            }

            if (!m_FlashedTabsColor.ContainsKey(name))
            {
                if (isFlashing)
                {
                    m_FlashedTabsColor.Add(name, flashColor);
                    return;
                }
            }
            // For an existing name this overwrites the color. For a new name with false, the
            // indexer adds it.
            m_FlashedTabsColor[name] = flashColor;
        }

        void stopFlashingTimer_Tick(object sender, EventArgs e)
        {
            StopFlashing();
        }

        void flashingTimer_Tick(object sender, EventArgs e)
        {
            Tick();
        }

        private void StartFlashing()
        {
            m_Flashing = true;
            m_flashingTimer.Start();
            m_stopFlashingTimer.Start();
        }

        /// <summary>
        /// Clears every flash, not only the expired ones. Callers may also invoke it directly to
        /// end all flashing at once.
        /// </summary>
        public void StopFlashing()
        {
            m_flashingTimer.Stop();
            m_Flashing = false;
            // Emptying both dictionaries means the next AddFlashToTab starts from a clean set.
            m_FlashedTabs.Clear();
            m_FlashedTabsColor.Clear();
            m_stopFlashingTimer.Stop();
            InvalidatePanel();
        }

        /// <summary>
        /// Moves the white stop 0.1 per tick and bounces it between 0 and 1. Example: from 0.5
        /// going up, about five ticks reach 1.0 and flip the direction. About ten ticks then bring
        /// it back to 0. One full sweep is roughly 20 ticks, about 400 ms.
        /// </summary>
        public void Tick()
        {
            // m_Point is not reset when flashing stops, so a new flash resumes from the last
            // position and direction.
            if (m_Up == true)
            {
                m_Point += 0.1f;
                if (m_Point > 1.0f) m_Point = 1.0f;
            }
            else
            {
                m_Point -= 0.1f;
                if (m_Point < 0) m_Point = 0;
            }
            //if flasing problems were found, return
            if (m_FlashingBlend == null || m_FlashBrush == null)
            {
                // Before any flashing tab has been drawn there is no brush yet, and only the
                // position advances.
                return;
            }

            float[] points = new float[] { 0.0f, m_Point, 1.0f };
            m_FlashingBlend.Positions = points;
            m_FlashBrush.InterpolationColors = m_FlashingBlend;

            // The direction flips after the clamp, so the stop pauses at each end for one tick.
            if (m_Point >= 1)
            {
                m_Up = false;
            }
            else if (m_Point <= 0)
            {
                m_Up = true;
            }
            InvalidatePanel();
        }
        #endregion Flashing

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing stops the shared SkinManager from calling into a disposed control.
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "NGTabControl";
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
