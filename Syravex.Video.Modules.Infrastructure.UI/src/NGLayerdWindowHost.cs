/*
 * Hosts a child form on top of a borderless layered window whose shape and per-pixel transparency
 * come from a 32bpp ARGB bitmap, so the child appears framed by that image. On Load the host draws
 * the bitmap with UpdateLayeredWindow, places the child at the host's location plus the given
 * offsets, and posts ShowAsyncWindow so the child is shown after loading finishes. When the host
 * is movable, a mouse drag moves host and child together inside one
 * BeginDeferWindowPos/EndDeferWindowPos batch. When the child closes, the host takes its
 * DialogResult in modal mode and disposes itself otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Syravex.Video.Modules.Infrastructure
{
    public class NGLayerdWindowHost : Form
    {
        private const int SW_SHOWNOACTIVATE = 4;
        private const int HWND_TOPMOST = -1;
        private const uint SWP_NOACTIVATE = 0x0010;
        /// <summary>
        /// Form drawn over the layered window; its location is always kept at the host's location
        /// plus m_XOffset and m_YOffset.
        /// </summary>
        private Form m_ChildForm;
        private int m_XOffset;
        private int m_YOffset;

        private Bitmap m_Bitmap;
        private bool m_DisplayingInModalMode;

        private bool m_Movable;

        /// <summary>
        /// Client coordinates of the mouse press that started a drag; Point.Empty means no drag is
        /// in progress, so a press at exactly (0,0) does not start one.
        /// </summary>
        private Point m_MouseDownPoint;

        /// <summary>
        /// Int-handle overload used only by ShowInactiveTopmost; MoveWindow calls the private
        /// IntPtr overload below, which queues into the deferred batch instead.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(
            int hWnd,           // window handle
            int hWndInsertAfter,    // placement-order handle
            int X,          // horizontal position
            int Y,          // vertical position
            int cx,         // width
            int cy,         // height
            uint uFlags);       // window positioning flags

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        /// <summary>
        /// Handle of the current deferred-position batch, set by Start and consumed by End; while
        /// it is zero, the private SetWindowPos does nothing and returns false.
        /// </summary>
        private IntPtr m_hdwp = IntPtr.Zero;
        public NGLayerdWindowHost(Bitmap bitmap, Form childForm,
                int xOffset, int yOffset, bool displayingInModalMode, bool movable)
        {
            InitializeComponent();

            m_Movable = movable;

            m_DisplayingInModalMode = displayingInModalMode;

            m_ChildForm = childForm;
            m_XOffset = xOffset;
            m_YOffset = yOffset;

            ShowInTaskbar = false;
            m_Bitmap = bitmap;
            // The layered window's size must match the bitmap passed to UpdateLayeredWindow in
            // SelectBitmap.
            this.Size = bitmap.Size;

            Load += new EventHandler(NGLayerdWindowHost_Load);

            this.MouseDown += new MouseEventHandler(NGLayerdWindowHost_MouseDown);

            this.MouseUp += new MouseEventHandler(NGLayerdWindowHost_MouseUp);

            this.MouseMove += new MouseEventHandler(NGLayerdWindowHost_MouseMove);

            this.StartPosition = FormStartPosition.CenterScreen;
        }

        void NGLayerdWindowHost_MouseMove(object sender, MouseEventArgs e)
        {
            // Both windows shift by the cursor's offset from the press point. Example: pressed at
            // (10,10), cursor now at client (15,12), so both move by (+5,+2).
            if (m_MouseDownPoint != Point.Empty)
            {
                Point currentMousePosition = this.PointToClient(System.Windows.Forms.Control.MousePosition);

                int diffX = currentMousePosition.X - m_MouseDownPoint.X;
                int diffY = currentMousePosition.Y - m_MouseDownPoint.Y;

                // Both positions are computed from the host's pre-move Location and applied
                // together in End, so the child keeps its offset without lagging a frame.
                Start();
                MoveWindow(this.Handle, Location.X + diffX, Location.Y + diffY, this.Width, this.Height, true);
                MoveWindow(m_ChildForm.Handle, this.Location.X + diffX + m_XOffset, this.Location.Y + diffY + m_YOffset, m_ChildForm.Width, m_ChildForm.Height, true);
                End();
            }
        }

        /// <summary>
        /// The host never takes focus when shown; focus is sent to the child instead.
        /// </summary>
        protected override bool  ShowWithoutActivation
        {
	         get { return true; }
        }

        void NGLayerdWindowHost_MouseUp(object sender, MouseEventArgs e)
        {
            m_MouseDownPoint = Point.Empty;
        }

        void NGLayerdWindowHost_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_Movable)
            {
                // Clicks on the frame hand focus to the child so it stays the active window while
                // dragging.
                m_ChildForm.Focus();

                m_MouseDownPoint = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// Runs once the host window exists, so Location is already centered and the child can be
        /// positioned relative to it.
        /// </summary>
        private void NGLayerdWindowHost_Load(object sender, EventArgs e)
        {
            if (m_ChildForm != null)
            {
                m_ChildForm.StartPosition = FormStartPosition.Manual;
                m_ChildForm.FormClosing += new FormClosingEventHandler(m_ChildForm_FormClosing);
                // Manual start position is needed so that this Location is honoured instead of the
                // child's own start position.
                m_ChildForm.Location = new Point(Location.X + m_XOffset, Location.Y + m_YOffset);

                m_ChildForm.Load += new EventHandler(m_ChildForm_Load);
            }

            SelectBitmap(m_Bitmap);

            this.LocationChanged += new EventHandler(NGLayerdWindowHost_LocationChanged);

            // BeginInvoke posts ShowAsyncWindow to the message queue, so the child is shown only
            // after this Load handler and the host's own showing have finished.
            EventHandler eventHandler = new EventHandler(this.ShowAsyncWindow);
            this.BeginInvoke(eventHandler);
        }

        private void m_ChildForm_Load(object sender, EventArgs e)
        {
            m_ChildForm.Activate();
        }
        /// <summary>
        /// Shows the host without activating it and places it in the topmost band at its current
        /// bounds.
        /// </summary>
        public void ShowInactiveTopmost()
        {
            ShowWindow(this.Handle, SW_SHOWNOACTIVATE);
            SetWindowPos(this.Handle.ToInt32(), HWND_TOPMOST,
            this.Left, this.Top, this.Width, this.Height, SWP_NOACTIVATE);
        }

        private void ShowAsyncWindow(object sender, EventArgs e)
        {
            if (m_ChildForm == null)
            {
                return;
            }
            // A NonActivableForm is shown inactive and topmost; any other child is shown as an
            // owned window of the host.
            if (m_DisplayingInModalMode)
            {
                if (m_ChildForm is Syravex.Video.Modules.Infrastructure.UI.Controls.NonActivableForm)
                {
                    ((Syravex.Video.Modules.Infrastructure.UI.Controls.NonActivableForm)m_ChildForm).ShowInactiveTopmost();
                }
                else
                {
                    m_ChildForm.Show(this);
                } 
            }
            else
            {
                if (m_ChildForm is Syravex.Video.Modules.Infrastructure.UI.Controls.NonActivableForm)
                {
                    ((Syravex.Video.Modules.Infrastructure.UI.Controls.NonActivableForm)m_ChildForm).ShowInactiveTopmost();
                }
                else
                {
                    m_ChildForm.Show(this);
                } 
            }

            // When the two TopMost flags differ, both are forced to true so the frame cannot end
            // up behind the child or in front of it.
            if (this.TopMost != m_ChildForm.TopMost)
            {
                this.TopMost = true;
                m_ChildForm.TopMost = true;
            }

            m_ChildForm.Focus();
        }

        /// <summary>
        /// Mirrors the child's DialogResult onto the host. In modal mode an uncancelled close with
        /// no result becomes Cancel, so the caller's dialog ends with a definite result.
        /// </summary>
        private void m_ChildForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.DialogResult = m_ChildForm.DialogResult;

            if (m_DisplayingInModalMode && !e.Cancel && this.DialogResult == DialogResult.None)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            if (!m_DisplayingInModalMode)
            {
                this.Dispose();
            }
        }

        private void NGLayerdWindowHost_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles WM_NCHITTEST. When the host is not movable, the message is not passed on. When
        /// movable, it answers HTCLIENT so clicks reach the client-area mouse handlers that perform
        /// the drag.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            if (!m_Movable && message.Msg == Win32.WM_NCHITTEST)
            {
                return;
            }

            if (message.Msg == Win32.WM_NCHITTEST)
            {
                message.Result = new IntPtr(1); // HTCLIENT

                return;
            }

            base.WndProc(ref message);
        }

        /// <summary>
        /// Copies the bitmap into a memory DC and pushes it to the layered window at the current
        /// Left/Top. Throws for any pixel format other than Format32bppArgb because per-pixel alpha
        /// blending needs the alpha channel.
        /// </summary>
        public void SelectBitmap(Bitmap bitmap)
        {
            if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
            {
                throw new ApplicationException("The bitmap must be 32bpp with alpha-channel.");
            }

            IntPtr screenDc = APIHelp.GetDC(IntPtr.Zero);

            IntPtr memDc = APIHelp.CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;

            try
            {
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));

                hOldBitmap = APIHelp.SelectObject(memDc, hBitmap);

                APIHelp.Size size = new APIHelp.Size(bitmap.Width, bitmap.Height);

                APIHelp.Point point1 = new APIHelp.Point(0, 0);
                APIHelp.Point point2 = new APIHelp.Point(this.Left, this.Top);

                APIHelp.BLENDFUNCTION blend = new APIHelp.BLENDFUNCTION();
                blend.BlendOp = 0;
                blend.BlendFlags = 0;
                // 255 applies no extra constant transparency; only the bitmap's own alpha is used.
                blend.SourceConstantAlpha = 255;
                // AC_SRC_ALPHA: blend using the per-pixel alpha in the source bitmap.
                blend.AlphaFormat = 1;

                APIHelp.UpdateLayeredWindow(Handle, screenDc, ref point2, ref size,
                                             memDc, ref point1, 0, ref blend, APIHelp.ULW_ALPHA);
            }
            finally
            {
                // The screen DC is released, the memory DC's original bitmap restored before the
                // GDI bitmap is deleted, and the memory DC deleted, even if UpdateLayeredWindow
                // fails.
                APIHelp.ReleaseDC(IntPtr.Zero, screenDc);

                if (hBitmap != IntPtr.Zero)
                {
                    APIHelp.SelectObject(memDc, hOldBitmap);
                    APIHelp.DeleteObject(hBitmap);
                }

                APIHelp.DeleteDC(memDc);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;


                // WS_EX_LAYERED is required for UpdateLayeredWindow to work on this window.
                cp.ExStyle |= Win32.WS_EX_LAYERED;
                // Replaces every style bit with WS_POPUP alone, so the window has no caption or
                // border and the bitmap defines all of its appearance.
                cp.Style = unchecked((int)0x80000000); // WS_POPUP

                return cp;
            }
        }

        private void Start()
        {
            // Sized for exactly two windows: the host and the child.
            m_hdwp = APIHelp.BeginDeferWindowPos(2);
        }

        private void End()
        {
            APIHelp.EndDeferWindowPos(m_hdwp);
        }

        /// <summary>
        /// Always queues into the current deferred batch; SWP_NOZORDER and SWP_NOOWNERZORDER keep
        /// the stacking order unchanged while dragging.
        /// </summary>
        private bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint)
        {
            UInt32 dwFlag = APIHelp.SWP_NOACTIVATE | APIHelp.SWP_NOZORDER | 0x0200; // SWP_NOOWNERZORDER
            if (!bRepaint)
            {
                dwFlag |= APIHelp.SWP_NOREDRAW;
            }

            return SetWindowPos(hWnd, IntPtr.Zero, x, y, nWidth, nHeight, dwFlag);
        }

        private bool SetWindowPos(IntPtr hWnd, IntPtr hWndAfter, int x, int y, int nWidth, int nHeight, UInt32 uFlags)
        {
            if(m_hdwp != IntPtr.Zero)
            {
                m_hdwp = APIHelp.DeferWindowPos(m_hdwp, hWnd, hWndAfter, x, y, nWidth, nHeight, uFlags);
            }

            return m_hdwp != IntPtr.Zero;
        }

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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "NGLayerdWindowHost";
        }

        #endregion


    }
}
