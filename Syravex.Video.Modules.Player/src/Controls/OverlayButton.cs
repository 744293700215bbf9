#region Namespaces
// -- .Net core --
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Threading;
using Syravex.Video.Modules.Infrastructure.Interface;
#endregion

namespace Syravex.Video.Modules.Player.Controls
{
    /// <summary>
    /// A control whose image is hit-tested and painted inside m_ImageBounds; a host forwards mouse
    /// events through the internal Invoke methods and can paint it through Draw, and every state
    /// change repaints by invalidating the parent.
    /// </summary>
    public class OverlayButton : System.Windows.Forms.Control
    {

        #region Private members

        /// <summary>
        /// Used both for hit-testing in InvokeMouseMove and as the paint target; it is computed by
        /// InvokeSizeChanged or set directly through ImageBounds.
        /// </summary>
        private Rectangle m_ImageBounds = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// Stays true for the parameterless constructor; the image constructors set it, and it
        /// decides both whether the normal image gets transparency processing and how
        /// InvokeSizeChanged places the image.
        /// </summary>
        private bool m_AllignToRight = true;
        private SolidBrush m_Brush;
        /// <summary>
        /// True while the pointer is inside m_ImageBounds; m_Pressed is set only by a mouse-down
        /// while this is true.
        /// </summary>
        private bool m_MouseOn;
        private bool m_Pressed;
        private Bitmap m_PressedImage;
        private Bitmap m_HooverImage;
        private Bitmap m_NormalImage;
        /// <summary>
        /// When aligned right, X is a distance back from the right edge rather than a left
        /// coordinate.
        /// </summary>
        private Rectangle m_DrawArea = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// Shared by all three images and rebuilt by each SetImageTransparency call, so the last
        /// image processed decides the colour key used to draw every image.
        /// </summary>
        private System.Drawing.Imaging.ImageAttributes m_imageAttr;
        private SolidBrush m_BackBrush;
        private Shortcut m_Shortcut;
        /// <summary>
        /// Holds only the tooltip text, in its ToolTipTitle; the tooltip actually displayed is
        /// m_OverlayToolTip.
        /// </summary>
        private ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// One-shot flag: cleared when the tooltip is shown and set again by HideToolTip, so the
        /// tip appears once per hover.
        /// </summary>
        private bool m_ShowToolTip = true;
        private ToolTip m_OverlayToolTip;
        /// <summary>
        /// Fires on a thread-pool thread, which is why the tooltip code locks and marshals back to
        /// the UI thread.
        /// </summary>
        private System.Threading.Timer m_Timer;
        private System.ComponentModel.IContainer components;
        #endregion private members
 
        /// <summary>
        /// Raised from InvokeMouseUp with the sender and arguments that the host passed in.
        /// </summary>
        public event System.EventHandler Clicked;

        #region Constructors

        public OverlayButton()
        {
            InitializeComponent();
            m_OverlayToolTip = new ToolTip();
            m_OverlayToolTip.InitialDelay = 1000;
            m_OverlayToolTip.AutomaticDelay = 1000;
            m_OverlayToolTip.AutoPopDelay = int.MaxValue;
        }
        /// <summary>
        /// Single-image form: not aligned right, so the image gets no transparency processing and
        /// must already be a Bitmap to be drawn.
        /// </summary>
        public OverlayButton(System.Drawing.Image normal) : this(normal, null, null, false)
        {
          
        }


        public OverlayButton(System.Drawing.Image normal, System.Drawing.Image hoover, System.Drawing.Image pressed) : this(normal, hoover, pressed, true)
        {
           
        }


        /// <summary>
        /// SetImageTransparency casts to Bitmap and reads pixel (0,0), so each image it receives
        /// must be a non-null Bitmap; the hover and pressed images are optional.
        /// </summary>
        public OverlayButton(System.Drawing.Image normal, System.Drawing.Image hoover, System.Drawing.Image pressed, bool allignToRight)
            : this()
        {
            m_AllignToRight = allignToRight;
            InitializeComponent();
            
            m_BackBrush = new SolidBrush(Color.FromArgb(128, Color.White));
            m_NormalImage = normal as Bitmap;
            // The normal image is only made transparent when aligned right; otherwise it must
            // already be a Bitmap, or it becomes null and the normal state draws no image.
            if (m_AllignToRight)
            {
                m_NormalImage = SetImageTransparency(normal);
            }

            if (hoover != null)
                m_HooverImage = SetImageTransparency(hoover);
            if (pressed != null)
                m_PressedImage = SetImageTransparency(pressed);

            // Brushes with color and Alpha
            m_Brush = new SolidBrush(Color.FromArgb(128, Color.Red)); 
            // Visibility changes repaint the parent, and OnPaint draws nothing while the control
            // is hidden.
            VisibleChanged += new EventHandler(ButtonOverlay_VisibleChanged);
        }

        private void ShowToolTipUI()
        {
            // Called from the timer thread, so it re-posts itself to the UI thread with
            // BeginInvoke and returns.
            if (this.InvokeRequired)
            {
                GenericEventHandler handler = new GenericEventHandler(ShowToolTipUI);
                this.BeginInvoke(handler);
                return;
            }
            if(this.Parent != null && !this.Parent.IsDisposed && !this.Parent.Parent.IsDisposed)
            {
                // Places the tip 10 pixels right of and 20 pixels below the current mouse
                // position, converted from screen to this control's coordinates.
                Point screenClinetPos = this.PointToClient(new Point((Control.MousePosition.X + 10), (Control.MousePosition.Y + 20)));
                m_OverlayToolTip.Show(this.ToolTip, this, screenClinetPos);
            }
        }
        private void OnShowToolTip(object state)
        {
            lock (this) // make sure the hover is still True
            {
                // Rechecked under the lock because the pointer may have left during the 500 ms
                // delay; clearing the flag stops a second show in the same hover.
                if (m_MouseOn && m_ShowToolTip)
                {
                    m_ShowToolTip = false;
                    ShowToolTipUI();
                }
            }
        }
        private void ShowToolTip()
        {
            lock (this)
            {
                if (m_MouseOn && m_ShowToolTip)
                {
                    // Any pending timer is dropped so only the latest hover schedules a tip; the
                    // new one fires once after 500 ms, since Timeout.Infinite disables repeating.
                    if (m_Timer != null)
                        m_Timer.Dispose();
                    m_Timer = new System.Threading.Timer(new System.Threading.TimerCallback(OnShowToolTip), null, 500, Timeout.Infinite);
                }
            }
        }
        private void HideToolTip()
        {
            lock (this)
            {
                // The tip is hidden only if the pointer is off the image, but the flag is re-armed
                // either way.
                if (!m_MouseOn && this.Parent != null && !this.Parent.IsDisposed && !this.Parent.Parent.IsDisposed)
                {
                    m_OverlayToolTip.Hide(this);
                }
                m_ShowToolTip = true;
            }
        }


        #endregion

        internal void InvokeSizeChanged(System.Drawing.Size newSize)
        {
            if (m_AllignToRight)
            {
                // Right alignment measures from the new width: a width of 200 with a draw area X
                // of 30 puts the image's left edge at 170. Left alignment uses the draw area
                // unchanged.
                m_ImageBounds = new Rectangle(newSize.Width - m_DrawArea.X, m_DrawArea.Y, m_DrawArea.Width, m_DrawArea.Height);
            }
            else
            {
                m_ImageBounds = new Rectangle(m_DrawArea.X, m_DrawArea.Y, m_DrawArea.Width, m_DrawArea.Height);
            }
            Redraw();
        }
        internal void InvokeMouseUp(object sender, MouseEventArgs e)
        {
            
            // Clicked depends only on the pointer being over the image at release, not on an
            // earlier mouse-down, and is skipped while the control is hidden.
            if (m_MouseOn)
            {
                m_Pressed = false;
                Redraw();
                if (Visible)
                {
                    if (Clicked != null)
                    {
                        Clicked.Invoke(sender, e);
                    }
                }
            }
            else
            {
                m_Pressed = false;
                m_MouseOn = false;
                Redraw();
            }
        }

        internal void InvokeMouseDown(object sender, MouseEventArgs e)
        {
            // A press outside the image is ignored.
            if (m_MouseOn)
            {
                m_Pressed = true;
                Redraw();
            }
        }

        internal void InvokeMouseLeave()
        {
            m_MouseOn = false;
            Redraw();
            HideToolTip();
        }

        internal void InvokeMouseMove(object sender, MouseEventArgs e)
        {
            // The host's coordinates are compared with m_ImageBounds as given; state changes and
            // repaints happen only when the pointer crosses the boundary, not on every move.
            if (m_ImageBounds.Contains(e.X, e.Y))
            {
                if (m_MouseOn == false)
                {
                    m_MouseOn = true;
                    Redraw();
                    ShowToolTip();
                }
            }
            else
            {
                if (m_MouseOn)
                {
                    m_MouseOn = false;
                    Redraw();
                    HideToolTip();
                }
            }
        }

        /// <summary>
        /// Returns the same bitmap instance it was given, altered in place.
        /// </summary>
        private Bitmap SetImageTransparency(System.Drawing.Image image)
        {
            Bitmap bmp = image as System.Drawing.Bitmap;
            // check the pixel at corner 0,0
            m_imageAttr = new System.Drawing.Imaging.ImageAttributes();

            // Identity matrix except the alpha row, which scales alpha to 70%: an opaque pixel
            // with alpha 255 is drawn at about 178.
            float[][] ptsArray = { new float[] { 1, 0, 0, 0, 0 }, 
            new float[] { 0, 1, 0, 0, 0 },
            new float[] { 0, 0, 1, 0, 0 },
            new float[] { 0, 0, 0, 0.7f, 0 },
            new float[] { 0, 0, 0, 0, 1 } };

            ColorMatrix clrMatrix = new ColorMatrix(ptsArray);

            m_imageAttr.SetColorMatrix(clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            // Low and high key are the same colour, the pixel at (0,0), so only that exact colour
            // is drawn fully transparent.
            m_imageAttr.SetColorKey(bmp.GetPixel(0,0), bmp.GetPixel(0,0), ColorAdjustType.Bitmap);
            bmp.MakeTransparent(Color.Transparent);
            return bmp;
        }



        /// <summary>
        /// Must be set before InvokeSizeChanged, which derives m_ImageBounds from it.
        /// </summary>
        public Rectangle DrawArea
        {
            get
            {
                return m_DrawArea;
            }
            set
            {
                m_DrawArea = value;
            }
        }

        

        #region Event handling
        private void ButtonOverlay_VisibleChanged(object sender, EventArgs e)
        {
            
            Redraw();
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
           
            if (Visible)
            {
                // Pressed while over the image shows the pressed image, and pressed after the
                // pointer has left shows the hover image; with no matching image nothing is drawn
                // for that state.
                if (m_Pressed)
                {
                    if (m_MouseOn && m_PressedImage != null)
                        e.Graphics.DrawImage(m_PressedImage, m_ImageBounds, 0,0,m_PressedImage.Width,m_PressedImage.Height, System.Drawing.GraphicsUnit.Pixel, m_imageAttr);
                    if (!m_MouseOn && m_HooverImage != null)
                        e.Graphics.DrawImage(m_HooverImage, m_ImageBounds, 0, 0, m_HooverImage.Width, m_HooverImage.Height, System.Drawing.GraphicsUnit.Pixel, m_imageAttr);
                }
                else
                {
                    // When not pressed: the hover image while over it, otherwise the normal image,
                    // which may be null after Clear or after SetImage with a non-Bitmap.
                    if (m_MouseOn && m_HooverImage != null)
                        e.Graphics.DrawImage(m_HooverImage, m_ImageBounds, 0, 0, m_HooverImage.Width, m_HooverImage.Height, System.Drawing.GraphicsUnit.Pixel, m_imageAttr);
                    else if (m_NormalImage != null)
                        e.Graphics.DrawImage(m_NormalImage, m_ImageBounds, 0, 0, m_NormalImage.Width, m_NormalImage.Height, System.Drawing.GraphicsUnit.Pixel, m_imageAttr);
                }
            }
            base.OnPaint(e);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Replaces the normal image without transparency processing; it is still drawn with the
        /// shared m_imageAttr.
        /// </summary>
        internal void SetImage(Image image)
        {
            m_NormalImage = image as Bitmap;
        }

        internal void Clear()
        {
            m_NormalImage = null;
        }

        public Rectangle ImageBounds
        {
            get { return m_ImageBounds; }
            set { m_ImageBounds = value; }
        }
        public String ToolTip
        {
            get { return m_ToolTip.ToolTipTitle; }
            // Because value.ToString() is called, a null value throws NullReferenceException.
            set { m_ToolTip.ToolTipTitle = value.ToString(); }
        }
        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            // Only stored; nothing in this class reacts to it.
            set { m_Shortcut = value; }
        }

        #endregion

        #region Private methods

        private void Redraw()
        {
            // Invalidates the parent rather than this control; without a parent no repaint is
            // requested.
            if (this.Parent != null)
            {
                this.Parent.Invalidate();
            }
        }
        #endregion

        internal void Draw(PaintEventArgs e)
        {
            // Lets a host paint the button onto its own surface, drawing into m_ImageBounds in
            // that surface's coordinates.
            this.OnPaint(e);
        }
        protected override void Dispose(bool disposing)
        {
            // The timer is disposed whether or not disposing is true, so it does not fire again
            // after disposal.
            if (m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
