/*
 * Hosts video streams in an existing native window and paints overlay windows on top of them.
 * NativeVideoWindow subclasses the given window handle and keeps a list of connected streams,
 * which is also the lock object for that list. On WM_PAINT it asks each stream's presenter to
 * repaint, then draws the overlay windows either into the presenter's overlay surface or onto the
 * window's device context. OverlayControl reparents a foreign window into the video window. When
 * that window is asked to paint, it redirects the dirty area to the video window so that the
 * overlay is drawn through the parent's paint path. DoubleBufferingUtils pools bitmaps for
 * painting when no video is connected, and VideoStreamPointMapper converts point lists between
 * client and native video coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Imaging;
using Syravex.Logging;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Syravex.Diagnostics;


namespace Syravex.MediaPlayer
{
    #region Double Buffering Managment
    //---------------------------------------------------------------------

    public class DoubleBufferingUtils
    {
        /// <summary>
        /// Pool of back-buffer bitmaps shared by every window in the process. Bitmaps enter the
        /// pool only through ReleaseDoubleBufferImage, so it stays empty until the first buffer is
        /// handed back.
        /// </summary>
        private static Queue<Bitmap> m_doubleBufferImages = new Queue<Bitmap>();

        /// <summary>
        /// Returns a pooled bitmap that is at least width by height, or creates one with the
        /// resolution of g. A pooled bitmap that is big enough is reused even when it is larger.
        /// For example, if the pool holds an 800x600 bitmap, a 640x480 request returns it
        /// unchanged. A 1024x768 request disposes it and allocates a new one. The caller owns the
        /// result until it passes it to ReleaseDoubleBufferImage.
        /// </summary>
        public static Bitmap GetDoubleBufferImage(int width, int height, Graphics g)
        {

            Bitmap result = null;
            if (m_doubleBufferImages.Count > 0)
            {
                result = m_doubleBufferImages.Dequeue();
            }

            // A bitmap that is too small in either dimension is disposed here rather than put
            // back, so the pool does not keep buffers that cannot serve the current size.
            if (result == null || width > result.Width || height > result.Height)
            {
                if (result != null)
                    result.Dispose();

                result = new Bitmap(width, height, g);
            }

            return result;

        }

        /// <summary>
        /// Returns a bitmap to the pool for the next GetDoubleBufferImage call. A null argument is
        /// ignored, and the caller must not use the bitmap afterwards.
        /// </summary>
        public static void ReleaseDoubleBufferImage(Bitmap bmp)
        {

            if (bmp != null)
                m_doubleBufferImages.Enqueue(bmp);
        }


    }
    #endregion Double Buffering Managment


#region StreamPointMapper
    //-------------------------------------------------------------------------
    


internal class VideoStreamPointMapper : IVideoStreamPointMapper
{
   
    /// <summary>
    /// Stream whose presenter does both coordinate conversions. It is also the lock object for
    /// every conversion.
    /// </summary>
    IVideoStream m_VideoStream;
   
    /// <summary>
    /// Points in native video coordinates. The client coordinates are computed from these on
    /// demand.
    /// </summary>
    List<PointF> m_posF = new List<PointF>();
    /// <summary>
    /// Takes points that are already in native video coordinates. The list must be a
    /// List&lt;PointF&gt;, because any other IList implementation turns into null through the as
    /// cast.
    /// </summary>
    public VideoStreamPointMapper(IVideoStream vstream, IList<PointF> posF)
    {
        m_VideoStream = vstream;
        m_posF = posF as List<PointF>;

    }
    /// <summary>
    /// Takes client points and converts them at once through the ClientPos setter. That setter
    /// clears and refills the empty list created by the field initializer.
    /// </summary>
    public VideoStreamPointMapper(IVideoStream vstream, IList<Point> ptsClient)
    {
        m_VideoStream = vstream;
        ClientPos = ptsClient as List<Point>;

    }
    /// <summary>
    /// The finalizer and Dispose share InternalDispose, which only drops the stream reference. It
    /// frees no native resource.
    /// </summary>
    ~VideoStreamPointMapper()
    {
        InternalDispose();
    }

    /// <summary>
    /// Suppresses finalization after the reference has been dropped, so the finalizer does not run
    /// the same cleanup again.
    /// </summary>
    public void Dispose()
    {
        InternalDispose();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// After this runs, ClientPos throws, because lock(null) raises ArgumentNullException.
    /// </summary>
    protected virtual void InternalDispose()
    {
        m_VideoStream = null;

    }

    /// <summary>
    /// The setter keeps the list only when it is a List&lt;PointF&gt;. Any other IList
    /// implementation leaves the field null.
    /// </summary>
    public IList<PointF> NativeVideoPos
    {
        get { return m_posF; }
        set { m_posF = value as List<PointF>; }
    }


    public IVideoStream Stream
    {
        get { return m_VideoStream; }
    }

    public IList<Point> ClientPos
    {
        get
        {
            // Locking on the stream serializes this conversion with the setter below and with any
            // other code that locks the same stream object.
            lock (m_VideoStream)
            {
                // A new list is built on each read, so changing the returned list does not change
                // the stored native points.
                IList<Point> result = new List<Point>();
                // Convert from the actual video resolution to the control coordinates.
                m_VideoStream.VideoPresenter.NativeVideoToClient(m_posF, ref result);
                return result;
            }

        }
        set
        {
            // Convert from the control coordinates to the actual video resolution.
            lock (m_VideoStream)
            {
                // The stored native list is emptied and then passed by reference, so the presenter
                // writes the converted points into the same list instance.
                m_posF.Clear();
                IList<PointF> posF = m_posF;
                m_VideoStream.VideoPresenter.ClientToNativeVideo(value, ref posF);
            }

        }
    }

}
#endregion 

#region NativeVideoWindow
    //-------------------------------------------------------------------------------------------------------------------
    public class NativeVideoWindow : NativeWindow, IVideoWindow, IVideoStreamComposition
    {
        #region Members

        /// <summary>
        /// Re-entrancy guard for WM_PAINT. It is static, so while any instance is inside its paint
        /// handler, a nested WM_PAINT for any instance returns at once.
        /// </summary>
        private  static bool m_bEntered = false;
        public event EventHandler SizeChanging;
        public event EventHandler SizeChanged;

        public event EventHandler OnEntered;
        public event EventHandler OnLeave;

        /// <summary>
        /// Identifier created once per window in the constructor from ContextIdGenerator. It is
        /// passed to every EtwLogger call, together with m_videoControlId.
        /// </summary>
        public uint ContextId { get; }

        
        #endregion


        ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_VideoWindow", String.Empty);

        /// <summary>
        /// Connected streams in the order they were added. The list object is also returned by
        /// StreamsSyncRoot, so every access to it locks the list itself.
        /// </summary>
        List<IVideoStream> m_ConnectedVideoStreams = new List<IVideoStream>();
        
        /// <summary>
        /// Area the video occupies inside the client area. OnSize resets it to the full client
        /// size, and the Panamorph branch of the overlay drawing can enlarge it.
        /// </summary>
        public Rectangle TargetRect
        {
            get
            {
                return m_targetRect;
            }
            set
            {
                m_targetRect = value;
            }
        }


        public void SetOwnerName(string loggerprefix)
        {
            m_logger.Prefix = loggerprefix;
        }

        /// <summary>
        /// Presenter of the first connected stream, or null when no stream is connected. Overlay
        /// locking, overlay registration and point mapping all go through this presenter only.
        /// </summary>
        IVideoPresenter VideoPresenter
        {
            get
            {
                lock (StreamsSyncRoot)
                {
                    return m_ConnectedVideoStreams.Count > 0 ? m_ConnectedVideoStreams[0].VideoPresenter : null;
                }
            }
        }
        public Size Size
        {
            get { return ClientRect.Size; }
        }


        IntPtr m_handle = IntPtr.Zero;
        List<OverlayControl> m_overlayControls = new List<OverlayControl>();

        /// <summary>
        /// Brushes.Black is a shared system brush, so it must not be disposed.
        /// </summary>
        Brush m_backColorBrush = Brushes.Black;
        Rectangle m_targetRect;
        int m_videoControlId;
        VideoWindowOverlayClient m_overlayClient;
        /// <summary>
        /// Subclasses the existing window, so that window's messages now pass through WndProc
        /// below. The target rectangle starts as the current client area.
        /// </summary>
        public NativeVideoWindow(IntPtr handle, int videoControlId)
        {
            m_handle = handle;
            this.AssignHandle(m_handle);
            this.m_targetRect = ClientRect;
            m_videoControlId = videoControlId;

            ContextId = ContextIdGenerator.New;
        }

        /// <summary>
        /// Gets the <see cref="System.Drawing.Brush"/> used for back color
        /// when no video is connected.
        /// </summary>
        /// <value>The <see cref="System.Drawing.Brush"/> used for back color /
        /// when no video is connected.</value>
        [Browsable(false)]
        public Brush BackColorBrush
        {
            get
            {
                return m_backColorBrush;
            }
        }

        /// <summary>
        /// The one window in the process that is currently treated as active. It changes in WndProc
        /// on focus and mouse-button messages.
        /// </summary>
        static NativeVideoWindow m_currentFocusedWindow = null;
        /// <summary>
        /// Switching the window deactivates the presenters of the old window and activates those of
        /// the new one. Assigning the current window again does nothing. In both handler calls the
        /// sender is the newly focused window.
        /// </summary>
        static NativeVideoWindow CurrentFocusedWindow
        {
            get
            {
                return m_currentFocusedWindow;
            }
            set
            {
                if (m_currentFocusedWindow == value)
                    return;

                if (m_currentFocusedWindow != null)
                {
                    m_currentFocusedWindow.NativeVideoWindow_Leave(value, EventArgs.Empty);
                    m_currentFocusedWindow = null;
                }

                m_currentFocusedWindow = value;
                m_currentFocusedWindow.NativeVideoWindow_Enter(value, EventArgs.Empty);

            }
        }

        /// <summary>
        /// Sets Active on every connected presenter while holding the stream lock. It then raises
        /// OnEntered and swallows any exception from the handlers.
        /// </summary>
        private void NativeVideoWindow_Enter(object sender, EventArgs e)
        {
            lock (StreamsSyncRoot)
            {
                foreach (IVideoStream stream in m_ConnectedVideoStreams)
                {
                    if (stream.VideoPresenter != null)
                        stream.VideoPresenter.Active = true;
                }
            }

            if (OnEntered != null)
            {
                try
                {
                    OnEntered(this, EventArgs.Empty);
                }
                catch
                { }
            }

        }

        /// <summary>
        /// Mirror of the Enter handler: presenters are set inactive and then OnLeave is raised,
        /// with handler exceptions swallowed.
        /// </summary>
        private void NativeVideoWindow_Leave(object sender, EventArgs e)
        {
            lock (StreamsSyncRoot)
            {
                foreach (IVideoStream stream in m_ConnectedVideoStreams)
                {
                    if (stream.VideoPresenter != null)
                        stream.VideoPresenter.Active = false;
                }
            }
            if (OnLeave != null)
            {
                try
                {
                    OnLeave(this, EventArgs.Empty);
                } catch  { }
            }
        }


        /// <summary>
        /// Reparents the given window into this one through the OverlayControl constructor and
        /// places it over the video. Client overlays are sized to the full client area at the
        /// origin. Video overlays are sized to the target rectangle. The client rectangle read from
        /// Win32 below is only written to the log.
        /// </summary>
        public OverlayControl AddOverlayControl(IntPtr overlay)
        {
            // Get the dimensions of the hosting window (client area).
            NativeWin32.RECT rc = new NativeWin32.RECT();
            NativeWin32.GetClientRect(m_handle, ref rc);

            // Initialize an OverlayControl object.

            OverlayControl oc = new OverlayControl(overlay, this, m_videoControlId);

            // Added before the window is moved and invalidated, so the repaint started by
            // Invalidate already includes the new overlay.
            m_overlayControls.Add(oc);


            EtwLogger.EtwDebug(5, 91, m_videoControlId, ContextId,
                            String.Format("Added overlay: rc.top={0} rc.bottom={1} rc.left={2} rc.right={3} ov.OverlayType={4}",
                            rc.top, rc.bottom, rc.left, rc.right, oc.OverlayType));


            if (oc.OverlayType == OverlayType.Client)
            {
                EtwLogger.EtwDebug(5, 92, m_videoControlId, ContextId,
                            String.Format("Added overlay: ClientRect.Top={0}  ClientRect.Bottom={1} ClientRect.Left={2} ClientRect.Right={3}",
                            ClientRect.Top, ClientRect.Bottom, ClientRect.Left, ClientRect.Right));

                NativeWin32.MoveWindow(overlay,
                    0,
                    0,
                    ClientRect.Width,
                    ClientRect.Height,
                    true);
            }
            else if (oc.OverlayType == OverlayType.Video)
            {
                EtwLogger.EtwDebug(5, 93, m_videoControlId, ContextId,
                             String.Format("Added overlay: m_targetRect.Top={0} m_targetRect.Bottom={1} m_targetRect.Left={2} m_targetRect.Right={3}",
                             m_targetRect.Top, m_targetRect.Bottom, m_targetRect.Left, m_targetRect.Right));
                NativeWin32.MoveWindow(overlay,
                    m_targetRect.Left,
                    m_targetRect.Top,
                    m_targetRect.Width,
                    m_targetRect.Height,
                    true);
            }
 

            // Sends WM_NCPAINT to this window and to every overlay so that the new layout gets
            // drawn.
            Invalidate();

            return oc;
        }

        /// <summary>
        /// Read from Win32 on each access, so it always shows the live window size. The left and
        /// top values from GetClientRect are zero, so the size is the useful part.
        /// </summary>
        public Rectangle ClientRect
        {
            get
            {
                NativeWin32.RECT c = new NativeWin32.RECT();
                NativeWin32.GetClientRect(m_handle, ref c);
                return Rectangle.FromLTRB(c.left, c.top, c.right, c.bottom);
            }
        }

        /// <summary>
        /// Removes only the first overlay whose handle matches and ignores unknown handles. Detach
        /// gives the window back to its previous parent. ClearOverlay then sets the whole presenter
        /// overlay to alpha 255, so the overlay's last frame does not stay on the video.
        /// </summary>
        public void RemoveOverlayControl(IntPtr overlay)
        {
            for (int i = 0; i < m_overlayControls.Count; i++)
            {
                if (m_overlayControls[i].Handle == overlay)
                {
                    m_overlayControls[i].Detach();
                    m_overlayControls.RemoveAt(i);
                    this.ClearOverlay();
                    this.Invalidate();
                    return;
                }
            }
        }

        /// <summary>
        /// SendNotifyMessageW does not wait for a window owned by another thread, so this call does
        /// not block on overlays created on other threads.
        /// </summary>
        void Invalidate()
        {
            NativeWin32.SendNotifyMessageW(m_handle,
                                       NativeWin32.WM.NCPAINT,
                                       IntPtr.Zero,
                                       IntPtr.Zero);

            foreach (OverlayControl item in m_overlayControls)
            {
                NativeWin32.SendNotifyMessageW(item.Handle,
                                           NativeWin32.WM.NCPAINT,
                                           IntPtr.Zero,
                                           IntPtr.Zero);
            }
        }

        #region IVideoWindow Members

        public IntPtr VideoWindowHandle
        {
            get { return m_handle; }
        }


        public void InvalidateOverlay()
        {
          
        }

        /// <summary>
        /// Only works when the first stream's presenter is a VVMRVideoRenderer; otherwise it
        /// throws. Any earlier client is unregistered first. Passing null therefore only
        /// unregisters the earlier client.
        /// </summary>
        public void RegisterOverlay(DrawOverlayDelegate overlayClient)
        {
            if (VideoPresenter is VVMRVideoRenderer)
            {
                if (m_overlayClient != null) // Was registered earlier, unregister it before registering the new client.
                {
                    (VideoPresenter as VVMRVideoRenderer).UnregisterWindowOverlayClient();
                }

                if (overlayClient != null)
                {
                    m_overlayClient = new VideoWindowOverlayClient(overlayClient);
                    (VideoPresenter as VVMRVideoRenderer).RegisterWindowOverlayClient(m_overlayClient);
                }
            }
            else throw new Exception("Video Window overlay is not supported");

        }

        /// <summary>
        /// Unregisters only when a client was registered through RegisterOverlay. m_overlayClient
        /// is not reset here.
        /// </summary>
        public void UnregisterOverlay()
        {
            if (VideoPresenter is VVMRVideoRenderer)
            {
                if (m_overlayClient != null)
                {
                    (VideoPresenter as VVMRVideoRenderer).UnregisterWindowOverlayClient();
                   
                }


            }
            else throw new Exception("Video Window overlay is not supported");

        }

        /// <summary>
        /// Passes the call to the first stream's presenter. With no stream connected,
        /// VideoPresenter is null and the call throws NullReferenceException. Every lock must be
        /// matched by a ReleaseOverlay call.
        /// </summary>
        public virtual ILockedOverlayInfo LockOverlay(Rectangle rcArea)
        {
            EtwLogger.EtwDebug(5, 94, m_videoControlId, ContextId,
                                   String.Format("LockOverlay:  rcArea.Top={0} rcArea.Bottom={1} rcArea.Left={2} rcArea.Right={3}",
                                    rcArea.Top, rcArea.Bottom, rcArea.Left, rcArea.Right));
                    
            return VideoPresenter.LockOverlay(rcArea);
        }
        public virtual void ReleaseOverlay(ILockedOverlayInfo info)
        {

            EtwLogger.EtwLog(5, 95, m_videoControlId, ContextId, 0L, 0L);
            VideoPresenter.ReleaseOverlay(info);
        }

        #endregion

        #region IVideoWindow Members


        public bool Connected
        {
            get
            {
                lock (StreamsSyncRoot)
                {
                    return m_ConnectedVideoStreams.Count > 0;
                }
            }
        }

        /// <summary>
        /// Locks the whole client area and sets its alpha to 255. Disposing the lock info at the
        /// end of the using block ends the lock. Any failure, including having no stream, is
        /// swallowed, so removing an overlay cannot throw from here.
        /// </summary>
        public void ClearOverlay()
        {
            try
            {
                if (VideoPresenter == null)
                    return;

                using (ILockedOverlayInfo info =
                    LockOverlay(ClientRect))
                {
                    info.Alpha = 255;
                }
            }
            catch
            {
            }
        }
        #endregion
        /// <summary>
        /// Paints every overlay into the presenter's overlay surface for the dirty rectangle.
        /// LockedOverlayInfo.Zero means the lock gave no surface, and then nothing is drawn or
        /// released. Drawing errors are logged with their stack trace. The lock is released in the
        /// finally block whether or not drawing succeeded.
        /// </summary>
        private void DrawOverlayWindowsOnVMROverlay(IVideoStream videoStream, Rectangle rect)
        {

            if (m_overlayControls.Count == 0)
            {
                return;
            }

            ILockedOverlayInfo info = LockOverlay(rect);
            if (info != LockedOverlayInfo.Zero)
            {
                try
                {

                    using (PaintEventArgs args = new PaintEventArgs(info.Graphics, rect))
                    {
                        try
                        {

                            // If the video presenter is PanamorphRenderer
                            // check if the target rectangle y exceeded the 
                            // bottom boundery.
                            // To update the target rect Y, Video will be scroll up...
                            if ((videoStream != null && videoStream.VideoPresenter is PanamorphRenderer) && m_targetRect.Y > 0)
                            {
                                // Moves the target to Y = 0 and adds twice the old offset to its
                                // height, so the rectangle covers the same area plus the same
                                // margin below. For example, (0,60,800,480) becomes (0,0,800,600).
                                // The change is stored in the field and stays in effect for later
                                // paints.
                                m_targetRect = new Rectangle(m_targetRect.X, 0, m_targetRect.Width, m_targetRect.Height + 2 * m_targetRect.Y);

                            }


                            foreach (OverlayControl oc in m_overlayControls)
                            {

                                if (oc.Control != null)
                                {
                                    // The transform is saved and restored for each overlay, so a
                                    // translation added for one overlay does not shift the next
                                    // one.
                                    Matrix saveMatrix = args.Graphics.Transform;

                                    if (oc.OverlayType == OverlayType.Client)
                                    {
                                        // Client overlays are moved horizontally to the left edge
                                        // of the target. Vertically they are moved to their own
                                        // top edge measured from the target's top. Video overlays
                                        // are drawn without any translation.
                                        args.Graphics.TranslateTransform(m_targetRect.Left, oc.Control.Top-m_targetRect.Top);
                                    }

                                    oc.Paint(args, true);

                                    args.Graphics.Transform = saveMatrix;
                                }
                            }
                        }

                        catch (Exception ex)
                        {

                            Syravex.Diagnostics.EtwLogger.EtwError(5, 130, m_videoControlId, ContextId, ex.ToString());

                        }
                    }
                }
                finally
                {
                    ReleaseOverlay(info);
                }
            }
        }

        /// <summary>
        /// When drawAllOnDC is false, every overlay is painted. When it is true, only Client
        /// overlays are painted. Each overlay is drawn with the transform reset and then moved to
        /// its control's Left and Top. An overlay with no managed control is drawn at the origin.
        /// </summary>
        private void DrawOverlayWindowsOnWindowDC(PaintEventArgs args, bool drawAllOnDC)
        {
            if (m_overlayControls.Count == 0)
                return;

            List<OverlayControl> lst = new List<OverlayControl>();

            if (drawAllOnDC == false)
                lst.AddRange(m_overlayControls);
            else
            {
                foreach (OverlayControl ov in m_overlayControls)
                {
                    if (ov.OverlayType == OverlayType.Client)
                        lst.Add(ov);
                }
            }

            if (lst.Count == 0)
                return;


            foreach (OverlayControl overlayControl in lst)
            {

                args.Graphics.ResetTransform();
                if (overlayControl.Control != null)
                {
                    args.Graphics.TranslateTransform(overlayControl.Control.Left, overlayControl.Control.Top);
                }

                overlayControl.Paint(args, false);
            }
        }

        /// <summary>
        /// The message is logged before the lock is taken, so that every message shows up in the
        /// debug output.
        /// </summary>
        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            // On WM_DESTROY the subclass is released. The message still continues through the rest
            // of this method and into base.WndProc.
            if (m.Msg == (int)NativeWin32.WM.DESTROY)
            {
                ReleaseHandle();
                base.OnHandleChange();
            }

            Debug.WriteLine("NativeVideoWindow.WndProc:" + ((NativeWin32.WM)m.Msg).ToString() + "=> 0x" + m.Msg.ToString("X") + " "
                + " Handle=" + m.HWnd.ToInt32().ToString("X"));


            // Serializes message handling for this instance with any other code that locks the
            // same NativeVideoWindow object.
            lock (this)
            {
                if (m.Msg == (int)NativeWin32.WM.SETFOCUS ||
                    m.Msg == (int)NativeWin32.WM.LBUTTONDOWN ||
                    m.Msg == (int)NativeWin32.WM.RBUTTONDOWN ||
                    m.Msg == (int)NativeWin32.WM.MBUTTONDOWN)
                {
                    // Focus and any mouse-button press make this the active window, which turns on
                    // its presenters and turns off those of the previously active window.
                    CurrentFocusedWindow = this;
                }
              
                if (m.Msg == (int)NativeWin32.WM.SIZE)
                {
                    // The low word of lParam is the client width and the high word is the height.
                    // The local names are reversed, but the swapped call order gives OnSize the
                    // right values. For example, lParam 0x01E00280 calls OnSize(640, 480). The
                    // message is handled here and is not passed to the base procedure.
                    int lParam = (int)m.LParam;
                    int width = lParam >> 16;
                    int height = lParam & 0xffff;
                    this.OnSize(height, width);
                    return;
                }
                else if (m.Msg == (int)NativeWin32.WM.ERASEBKGND)
                {
                    // Returning 1 reports the background as erased, so Windows does not clear the
                    // area before the video and overlays are painted, which avoids flicker.
                    m.Result = new IntPtr(1);
                    return;
                }

                if (m.Msg == (int)NativeWin32.WM.PAINT)
                {
                    if (m_bEntered)
                        return;
                    m_bEntered = true;

                    try
                    {
                        NativeWin32.PAINTSTRUCT ps;

                        Debug.WriteLine("NativeVideoWindow.WndProc.BeginPaint " + DateTime.Now.ToString(@"hh\:mm\:ss\:fff") + ". Window Id: " + m_videoControlId + " (" + m_handle.ToInt32().ToString("X") + ")");

                        // BeginPaint provides the HDC and the dirty rectangle (rcPaint) used
                        // below. It must be paired with the EndPaint call in the finally block, or
                        // the update region stays invalid.
                        NativeWin32.BeginPaint(m.HWnd, out ps);


                        try
                        {
                            bool bDrawingOnVMR = false;

                            try
                            {
                                lock (StreamsSyncRoot)
                                {
                                    for (int i = 0; i < m_ConnectedVideoStreams.Count; i++)
                                    {
                                        IVideoStream stream = m_ConnectedVideoStreams[i];
                                        if (stream.VideoPresenter != null)
                                        {
                                            // The overlay-support check uses the first stream's
                                            // presenter for every stream in the loop. When it is
                                            // true, the overlays are drawn once per connected
                                            // stream into the presenter surface, and the
                                            // device-context overlay pass below is skipped.
                                            if (VideoPresenter.SupportsOverlay)
                                            {
                                                DrawOverlayWindowsOnVMROverlay(stream, (Rectangle)ps.rcPaint);
                                                bDrawingOnVMR = true;
                                            }

                                            stream.VideoPresenter.RepaintVideo(m.HWnd, ps.hdc);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while drawing video is only logged. The device-context
                                // pass still runs, so the overlays and background still get
                                // painted.
                                EtwLogger.EtwWarning(5, 1097, m_videoControlId, ContextId, "paint loop exception: " + ex.Message);
                            }

                            lock (StreamsSyncRoot)
                            {

                                Graphics g = Graphics.FromHdc(ps.hdc);
                                g.PageUnit = GraphicsUnit.Pixel;

                                PaintEventArgs args = null;
                                Bitmap dobleDufferImage = null;
                                // A back buffer is used only when no stream is connected and no
                                // presenter-overlay drawing took place. In that case the whole
                                // frame is built in the pooled bitmap and copied out in the
                                // finally block. When video is present, the code draws directly on
                                // the window's DC so it does not cover the presenter's output.
                                if (!bDrawingOnVMR && m_ConnectedVideoStreams.Count == 0)
                                {
                                    dobleDufferImage =
                                        DoubleBufferingUtils.GetDoubleBufferImage(ClientRect.Width,
                                                                                 ClientRect.Height,
                                                                                 g);
                                    args = new PaintEventArgs(Graphics.FromImage(dobleDufferImage), ClientRect);

                                }
                                else
                                {
                                    args = new PaintEventArgs(g, ClientRect);
                                }
                                try
                                {

                                    int streamsCount = m_ConnectedVideoStreams.Count;
                                    //  Draw background color on the region not covered/connected by streams
                                    if (bDrawingOnVMR == false && streamsCount == 0)
                                    {
                                        // With no streams connected, the target rectangle is
                                        // filled with the back color, so an empty window shows a
                                        // solid background instead of old pixels.
                                        args.Graphics.FillRectangle(this.BackColorBrush, m_targetRect);
                                    }

                                    if (bDrawingOnVMR == false)
                                    {

                                        if (streamsCount > 0)
                                        {
                                            EtwLogger.EtwLog(5, 179, m_videoControlId, ContextId, streamsCount, 0);
                                        }

                                        // This pass paints every overlay. The following call
                                        // paints the Client overlays again, so on the
                                        // device-context path those overlays are drawn twice and
                                        // end up on top.
                                        DrawOverlayWindowsOnWindowDC(args, false);
                                    }

                                    DrawOverlayWindowsOnWindowDC(args, true);
                                    // Every path that does not throw returns from here or from the
                                    // catch block below, so WM_PAINT does not reach base.WndProc.
                                    return;

                                }
                                catch (Exception ex)
                                {
                                    m_logger.Warn("Error calling DrawOverlayWindowsOnWindowDC {0}",ex.Message);
                                    return;
                                }
                                finally
                                {

                                    if (dobleDufferImage != null)
                                    {
                                       
                                        // Only the dirty rectangle is copied from the back buffer
                                        // to the window, at the same position. The Graphics object
                                        // on the bitmap is disposed before the bitmap goes back to
                                        // the pool, so the pool never holds a bitmap that still
                                        // has a Graphics attached.
                                        g.DrawImage(dobleDufferImage, (Rectangle)ps.rcPaint, (Rectangle)ps.rcPaint, GraphicsUnit.Pixel);
                                        args.Graphics.Dispose();
                                        DoubleBufferingUtils.ReleaseDoubleBufferImage(dobleDufferImage);
                                    }


                                    args.Dispose();
                                    g.Dispose();
                                }

                            }
                        }
                        finally
                        {

                           Debug.WriteLine("NativeVideoWindow.WndProc.EndPaint " + DateTime.Now.ToString(@"hh\:mm\:ss\:fff") + ". Window Id: " + m_videoControlId + " (" + m_handle.ToInt32().ToString("X") + ")");


                            NativeWin32.EndPaint(m.HWnd, ref ps);
                            // Set here and again in the outer finally block, so the paint is
                            // reported as handled even when drawing threw.
                            m.Result = new IntPtr(1);
                        }
                    }
                    finally
                    {
                        m.Result = new IntPtr(1);
                        // Clearing the guard in finally means an exception during painting does
                        // not block all later paints.
                        m_bEntered = false;
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Resets the target to the full client area with the given size. It then raises
        /// SizeChanging, gives every presenter the new window rectangle, and resizes the overlays.
        /// SizeChanged is raised last, so its handlers see everything already updated. Exceptions
        /// from either event are swallowed.
        /// </summary>
        public void OnSize(int width, int height)
        {
            Debug.WriteLine("NativeVideoWindow.OnSize " + DateTime.Now.ToString(@"hh\:mm\:ss\:fff") + ". w=" + width + "; h=" + height + " " + m_logger.Prefix);
            EtwLogger.EtwLog(5, 308, m_videoControlId, ContextId, width, height);
            m_targetRect = new Rectangle(0, 0, width, height);

            if (SizeChanging != null)
            {
                try
                {
                    SizeChanging(this, EventArgs.Empty);
                }
                catch { }
            }

            lock (StreamsSyncRoot)
            {

                foreach (IVideoStream stream in m_ConnectedVideoStreams)
                {
                    if (stream.VideoPresenter != null)
                        stream.VideoPresenter.SetWindow(this.Handle, m_targetRect);
                }

            }
            foreach (OverlayControl oc in m_overlayControls)
            {
                if (oc.OverlayType == OverlayType.Client)
                {
                    // Client overlays cover the whole client area, and Video overlays follow the
                    // target rectangle. Right after this method both are the same size, because
                    // the target was just reset to the client size.
                    NativeWin32.MoveWindow(oc.Handle, 0, 0, width, height, true);
                }

                if (oc.OverlayType == OverlayType.Video)
                {
                    NativeWin32.MoveWindow(oc.Handle, m_targetRect.Left, m_targetRect.Top,
                            m_targetRect.Width, m_targetRect.Height, true);
                }
            }

            if (SizeChanged != null)
            {
                try
                {
                    SizeChanged(this, EventArgs.Empty);
                }
                catch { }
            }
        }

        #region IVideoStreamComposition Members


        /// <summary>
        /// Returns the live list itself. Callers that enumerate it should lock StreamsSyncRoot,
        /// because AddStream and RemoveStream change it under that lock.
        /// </summary>
        public IEnumerable<IVideoStream> VideoStreams
        {
            get
            {
                return m_ConnectedVideoStreams;
            }
        }

        #endregion

        #region IVideoStreamComposition Members


        /// <summary>
        /// Expresses the point as a fraction of the presenter's ZoomRect and scales that fraction
        /// into its VideoBounds. For example, (960,540) with ZoomRect (0,0,1920,1080) gives
        /// (0.5,0.5). With VideoBounds (10,20,640,360) that maps to client (330,200). The result is
        /// truncated toward zero to whole pixels.
        /// </summary>
        public Point MapVideoToClient(PointF p)
        {
            if (VideoPresenter == null)
                throw new Exception("No video was loaded");

            PointF mapped = MapPoint(p, VideoPresenter.ZoomRect);

            return new Point((int)(mapped.X * VideoPresenter.VideoBounds.Width + VideoPresenter.VideoBounds.Left),
                (int)(mapped.Y * VideoPresenter.VideoBounds.Height + VideoPresenter.VideoBounds.Top));
        }

        /// <summary>
        /// Expresses p as a fraction of rect, where 0 is the left or top edge and 1 is the right or
        /// bottom edge. A rectangle with zero width or height gives infinity or NaN, because float
        /// division does not throw.
        /// </summary>
        PointF MapPoint(PointF p, RectangleF rect)
        {
            return new PointF((p.X - rect.Left) / rect.Width,
                (p.Y - rect.Top) / rect.Height);
        }
        /// <summary>
        /// Reverse of MapVideoToClient: the point becomes a fraction of VideoBounds and is then
        /// scaled into the first stream's ZoomRect. The result is not rounded.
        /// </summary>
        public PointF MapClientToVideo(Point p)
        {
            if (VideoPresenter == null)
                throw new Exception("No video was loaded");

            PointF pRelative = MapPoint(p, VideoPresenter.VideoBounds);

            return new PointF(pRelative.X * m_ConnectedVideoStreams[0].ZoomRect.Width + m_ConnectedVideoStreams[0].ZoomRect.Left,
                pRelative.Y * m_ConnectedVideoStreams[0].ZoomRect.Height + m_ConnectedVideoStreams[0].ZoomRect.Top);


        }

        /// <summary>
        /// Returns one mapper for each connected stream whose video bounds overlap the bounding box
        /// of the given points. Each mapper gets the full point list converted to that stream's
        /// native coordinates. An empty point list returns an empty result without locking.
        /// </summary>
        public void HitTest(IList<Point> ptsClient, out IList<IVideoStreamPointMapper> videoStreams)
        {
            videoStreams = new List<IVideoStreamPointMapper>();

            if (ptsClient.Count == 0)
                return;

            GraphicsPath gp = new GraphicsPath(FillMode.Alternate);
            Point[] points = new Point[ptsClient.Count];
            ptsClient.CopyTo(points, 0);
            gp.AddLines(points);
            // Get the smallest rectangle that can bound a given path.
            Rectangle rect = Rectangle.Ceiling(gp.GetBounds());
            // Make sure the clicked region doesn't touch another video window region.
            rect.Inflate(-1, -1);
            lock (StreamsSyncRoot)
            {
                foreach (IVideoStream stream in m_ConnectedVideoStreams)
                {
                    if (stream.VideoPresenter != null && stream.VideoPresenter.VideoBounds.IntersectsWith(rect))
                        videoStreams.Add(new VideoStreamPointMapper(stream, ptsClient));
                }
            }
        }


        /// <summary>
        /// Returns the stream list itself as the lock object. Any code that locks it excludes
        /// AddStream, RemoveStream, painting and resizing.
        /// </summary>
        public object StreamsSyncRoot
        {
            get
            {
                return m_ConnectedVideoStreams;
            }
        }

        #endregion

        #region IVideoStreamComposition Members


        /// <summary>
        /// The list is only changed under the lock. The invalidation that follows, with erase
        /// enabled, leads to a repaint that includes the new stream.
        /// </summary>
        public void AddStream(IVideoStream pStream)
        {
            EtwLogger.EtwLogVerbose(5, 137, m_videoControlId, ContextId, 0L, 0L);
            lock (StreamsSyncRoot)
            {
                EtwLogger.EtwLogVerbose(5, 138, m_videoControlId, ContextId, 0L, 0L);
                m_ConnectedVideoStreams.Add(pStream);
            }

       
            NativeWin32.RECT r = (NativeWin32.RECT)ClientRect;
            NativeWin32.InvalidateRect(m_handle, ref r, true);

            EtwLogger.EtwInfo(5, 665, m_videoControlId, ContextId, "NativeVideoWindow.AddStream --> " + m_logger.Prefix + " InvalidateRect");
        }

        /// <summary>
        /// General event-argument type that carries one value of type T in Data, which can be read
        /// and written.
        /// </summary>
        public class EventArgs<T> : EventArgs
        {
            public EventArgs(T data)
            {
                Data = data;
            }

            public T Data
            {
                get;
                set;
            }
        }

        #endregion

        #region IVideoStreamComposition Members


        /// <summary>
        /// Removing a stream that is not in the list changes nothing but still invalidates the
        /// window. The repaint then falls back to the back-color fill once no stream is left.
        /// </summary>
        public void RemoveStream(IVideoStream pStream)
        {
            lock (StreamsSyncRoot)
            {
                m_ConnectedVideoStreams.Remove(pStream);
            }
            
            NativeWin32.RECT r = (NativeWin32.RECT)ClientRect;
            NativeWin32.InvalidateRect(m_handle, ref r, true);

            EtwLogger.EtwInfo(5, 664, m_videoControlId, ContextId, "NativeVideoWindow.RemoveStream --> " + m_logger.Prefix + " InvalidateRect");


        }
        #endregion
    }
#endregion
#region OverlayControl

    public class OverlayControl : NativeWindow
    {
        /// <summary>
        /// Video window that owns this overlay. Paint redirection in WndProc sends the invalidation
        /// there.
        /// </summary>
        IVideoWindow m_videoWindow = null;


        public OverlayType OverlayType { get; set; }

        /// <summary>
        /// Tick count of the last paint that was passed on to the video window. -1 means none has
        /// been passed on yet.
        /// </summary>
        private int dtLasHit = -1;
        /// <summary>
        /// Milliseconds since that last paint. The initial value of 200 lets the first paint
        /// through the 20 ms limit in WndProc.
        /// </summary>
        private int diff = 200;



        /// <summary>
        /// Reflected OnPaint of the managed control. It is looked up only when the control does not
        /// implement IOverlayControl.
        /// </summary>
        MethodInfo m_onPaintMethod = null;
        IOverlayControl m_overlayControl = null;
        Control m_control;
        /// <summary>
        /// Parent the window had before Attach, restored by Detach.
        /// </summary>
        IntPtr m_oldParent;
        int m_videoControlId;

        public Control Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// Every overlay starts as a Video overlay, and AddOverlayControl reads the type
        /// immediately after this constructor returns.
        /// </summary>
        public OverlayControl(IntPtr handle, IVideoWindow videoWindow, int videoControlId)
        {
            OverlayType = OverlayType.Video;
            m_videoControlId = videoControlId;
            Attach(handle, videoWindow);

        }

        /// <summary>
        /// Reparents the window into the video window, remembers the old parent and subclasses the
        /// window. It then looks for the managed Control behind the handle to pick a paint method.
        /// If the handle has no managed control, the lookup fails, the exception is swallowed, and
        /// Paint falls back to the message path.
        /// </summary>
        public void Attach(IntPtr handle, IVideoWindow videoWindow)
        {
            m_oldParent = NativeWin32.SetParent(handle, videoWindow.VideoWindowHandle);
            AssignHandle(handle);

            this.VideoWindow = videoWindow;
            try
            {
                m_control = Control.FromHandle(handle);
                m_overlayControl = m_control as IOverlayControl;
                if (m_overlayControl == null)
                    m_onPaintMethod = m_control.GetType().GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                // Also sets the managed parent, so WinForms layout agrees with the Win32 parent
                // set above.
                m_control.Parent = Control.FromHandle(videoWindow.VideoWindowHandle);
            }
            catch
            {
            }

        }

        /// <summary>
        /// The handle is read before ReleaseHandle, because Handle is zero afterwards. It is then
        /// used to give the window back to its previous parent.
        /// </summary>
        public void Detach()
        {
            IntPtr handle = this.Handle;
            ReleaseHandle();
            NativeWin32.SetParent(handle, m_oldParent);
        }

        void c_Paint(object sender, PaintEventArgs e)
        {
            m_control.Invalidate();
        }


        public IVideoWindow VideoWindow
        {
            get { return m_videoWindow; }
            set
            {
                m_videoWindow = value;
            }
        }

        /// <summary>
        /// Paints the overlay into args.Graphics. IOverlayControl.OnPaintEx is preferred because it
        /// also receives the surface flag. The reflected OnPaint is used next. Otherwise a message
        /// carrying the Graphics HDC is passed to the window's own default procedure. Exceptions
        /// are rethrown to the caller, which logs them.
        /// </summary>
        internal void Paint(PaintEventArgs args, bool bDrawingOnVMR)
        {
            if (m_overlayControl != null || m_onPaintMethod != null)
            {
                try
                {
                    if (m_overlayControl != null)
                    {
                        m_overlayControl.OnPaintEx(args, bDrawingOnVMR);
                    }
                    else
                    {
                        // Call the OnPaint method.
                        m_onPaintMethod.Invoke(m_control, new object[] { args });
                    }


                }
                catch
                {
                    throw;
                }

            }
            else
            {

                try
                {
                    // The HDC must be released in the finally block before the Graphics object is
                    // used again. GDI+ calls on the Graphics object are not allowed while its HDC
                    // is taken.
                    IntPtr hdc = args.Graphics.GetHdc();
                    IntPtr lparam = new IntPtr(30);
                    Message message = new Message();
                    message.HWnd = Handle;
                    message.Msg = 791;
                    message.WParam = hdc;
                    message.LParam = lparam;
                    DefWndProc(ref message);
                }

                catch
                {
                    throw;
                }
                finally
                {
                    args.Graphics.ReleaseHdc();
                }
            }



        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)NativeWin32.WM.ERASEBKGND)
            {
                m.Result = new IntPtr(1);
            }

            if (m.Msg == (int)NativeWin32.WM.PAINT)
            {
                // Only a plain WM_PAINT, with no DC passed in wParam, is redirected. A WM_PAINT
                // that carries a DC in wParam returns without any drawing.
                if (m.WParam == IntPtr.Zero)
                {
                    NativeWin32.PAINTSTRUCT ps = new NativeWin32.PAINTSTRUCT();

                    if (m.WParam == IntPtr.Zero)
                    {
                        // BeginPaint followed at once by EndPaint marks the overlay's own area as
                        // valid and does no drawing. The actual drawing happens in the parent's
                        // paint handler.
                        NativeWin32.BeginPaint(m.HWnd, out ps);
                    }

                    // return that we painted.
                    m.Result = new IntPtr(1);

                    NativeWin32.EndPaint(m.HWnd, ref ps);

                    NativeWin32.RECT controlRect = new NativeWin32.RECT();
                    NativeWin32.GetWindowRect(m.HWnd, ref controlRect);
                    IntPtr hWndParent = NativeWin32.GetParent(m.HWnd);
                    NativeWin32.RECT parentRect = new NativeWin32.RECT();
                    NativeWin32.GetWindowRect(hWndParent, ref parentRect);
                   
                    // Both rectangles are in screen coordinates, so their difference is the
                    // overlay's offset inside the parent. For example, an overlay at (110,220) in
                    // a parent at (100,200) gives dx=10 and dy=20, and the dirty rectangle
                    // (0,0,50,30) becomes (10,20,60,50).
                    int dx = controlRect.left - parentRect.left;
                    int dy = controlRect.top - parentRect.top;

                    ps.rcPaint.left += dx;
                    ps.rcPaint.right += dx;
                    ps.rcPaint.top += dy;
                    ps.rcPaint.bottom += dy;

                    if (dtLasHit != -1)
                    {
                        diff = Environment.TickCount - dtLasHit;
                    }

                    // A paint that comes within 20 ms of the last forwarded one is dropped. This
                    // limits how often the whole video window is repainted while an overlay keeps
                    // invalidating itself.
                    if (diff < 20)
                    {
                        return;
                    }

                    if (m_videoWindow != null)
                    {
                        // Invalidates the matching area of the video window without erasing it.
                        // UpdateWindow then runs the video window's WM_PAINT right away, and that
                        // handler draws this overlay.
                        NativeWin32.InvalidateRect(m_videoWindow.VideoWindowHandle, ref ps.rcPaint, false);
                        NativeWin32.UpdateWindow(m_videoWindow.VideoWindowHandle);
                        
                    }
                    // The tick is stored only for paints that were passed on, so dropped paints do
                    // not move the 20 ms window forward.
                    dtLasHit = Environment.TickCount;
                }

                return;
            }

            base.WndProc(ref m);
        }
    }

#endregion

/// <summary>
    /// Represents a composite Windows control that displays video.
    /// </summary>
    public class VideoWindow :
        System.Windows.Forms.UserControl {
        protected NativeVideoWindow m_videoWindow = null;

        /// <summary>
        /// Reading Handle forces this control's window to be created, so the NativeVideoWindow can
        /// subclass it with control id -1. Derived classes can pass false and leave Impl null.
        /// </summary>
        protected VideoWindow(bool bCreateWindow)  {
            m_videoWindow = bCreateWindow ? new NativeVideoWindow(Handle, -1) : null;
        }

        public VideoWindow() : this(true)
        { 
        }

        /// <summary>
        /// The NativeVideoWindow that does the painting and stream management for this control. It
        /// is null when the control was built with bCreateWindow set to false.
        /// </summary>
        public NativeVideoWindow Impl
        {
            get
            {
                return m_videoWindow;
            }
        }
    }


}
