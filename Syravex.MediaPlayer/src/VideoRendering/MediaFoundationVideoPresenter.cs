/*
 * Shows video from a Media Foundation pipeline service's media player in a host window and draws a
 * bitmap overlay on top of it. Window, zoom and aspect changes are passed to the player or raised
 * as events for subscribers, and geometry queries such as VideoBounds, VideoSize, AspectSize and
 * PresentedTime are read back from the player. Overlay drawing follows a lock and release cycle.
 * LockOverlay sizes a 32-bit ARGB bitmap to TargetRect and clears it, callers draw through
 * OverlayGraphics, and disposing the returned info object calls ReleaseOverlay, which hands the
 * pixels on through events. Only the zoom rectangle is guarded by m_syncObject.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Syravex.Diagnostics;
using Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation;

namespace Syravex.MediaPlayer.VideoRendering
{
    public class MediaFoundationVideoPresenter : IVideoPresenter
    {
        /// <summary>
        /// Taken only by the ZoomRect getter and setter; the overlay bitmap and graphics are not
        /// protected by it.
        /// </summary>
        private readonly object m_syncObject = new object();
        /// <summary>
        /// Normalized to the frame, so (0,0,1,1) means the whole picture is shown.
        /// </summary>
        private RectangleF m_zoomRectangle = new RectangleF(0, 0, 1, 1);
        /// <summary>
        /// The requested mode, kept even when no player exists so SetWindow can apply it later.
        /// </summary>
        private AspectRatioMode m_aspectRatioMode = AspectRatioMode.LetterBox;
        /// <summary>
        /// ReleaseOverlay locks the bitmap in this same format, so the buffer it passes on has the
        /// bitmap's own 4-byte-per-pixel layout.
        /// </summary>
        private const PixelFormat OverlayPixelFormat = PixelFormat.Format32bppArgb;
        /// <summary>
        /// Passed as the first argument of every EtwLogger call in this class.
        /// </summary>
        private const ushort EtwLevel = 5;

        public event WindowIsSetEventHandler WindowIsSetEvent;
        public event RepaintVideoEventHandler RepaintVideoEvent;
        public event ShowOverlayEventHandler ShowOverlayEvent;
        public event ShowOverlayBitmapEventHandler ShowOverlayBitmapEvent;

        /// <summary>
        /// Set once in the constructor and attached to most log entries to tell presenter instances
        /// apart.
        /// </summary>
        public uint ContextId { get; }
        /// <summary>
        /// Frees the GDI bitmap handle that ReleaseOverlay creates with GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject([SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")] IntPtr hObject);
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

        private readonly MediaFrameworkMediaFoundationPipelineService m_pipelineService;
        /// <summary>
        /// Read once at construction and used to tag log entries.
        /// </summary>
        private readonly int m_videoControlId;
        /// <summary>
        /// Created lazily by CheckClientAreaChange at TargetRect's size and disposed by Clear
        /// whenever that size changes.
        /// </summary>
        private Bitmap m_overlayBitmap;
        /// <summary>
        /// Recorded by both SetWindow variants; in this class it is only written to the verbose log
        /// in CheckClientAreaChange.
        /// </summary>
        private IntPtr m_window;

        public MediaFoundationVideoPresenter(MediaFrameworkMediaFoundationPipelineService pipelineService)
        {
            m_pipelineService = pipelineService;
            m_videoControlId = m_pipelineService.VideoControlId;

            ContextId = ContextIdGenerator.New;
            m_window = IntPtr.Zero;
            // The setter returns early when the service has no player, so the field then keeps its
            // full-frame initial value.
            ZoomRect = RectangleF.FromLTRB(0, 0, 1, 1);
        }

        /// <summary>
        /// Releases the overlay graphics and bitmap through Clear; the pipeline service is not
        /// disposed here.
        /// </summary>
        public void Dispose()
        {
            EtwLogger.EtwLog(EtwLevel, 38u, m_videoControlId, 0u, 0L, 0L);
            Clear(true);
        }

        public RectangleF ZoomRect
        {
            get
            {
                lock (m_syncObject)
                {
                    return m_zoomRectangle;
                }
            }
            set
            {
                lock (m_syncObject)
                {
                    //the render pipeline might not exist when this'll be called
                    if (m_pipelineService.MediaPlayer == null)
                        return;

                    // Each edge is clamped to [0,1] on its own. For example, a rectangle with Left
                    // -0.2, Top 0.1, Right 1.5 and Bottom 0.9 is stored as (0, 0.1, 1, 0.9).
                    m_zoomRectangle = RectangleF.FromLTRB(
                        Math.Max(0, Math.Min(1, value.Left)),
                        Math.Max(0, Math.Min(1, value.Top)),
                        Math.Max(0, Math.Min(1, value.Right)),
                        Math.Max(0, Math.Min(1, value.Bottom))
                        );
                    // Logs both the requested and the clamped rectangle.
                    EtwLogger.EtwDebug(EtwLevel, 361u, m_videoControlId, ContextId,
                        $"MediaFoundationVideoPresenter::ZoomRect -> zoom rect={value} => rect={m_zoomRectangle}");

                    // A failure is only logged, and the clamped rectangle stays stored.
                    if (m_pipelineService.MediaPlayer.SetVideoPosition(m_zoomRectangle) == false)
                        EtwLogger.EtwWarning(EtwLevel, 362u, m_videoControlId,
                            ContextId, "SetVideoPosition failed!");
                }
            }
        }

        public AspectRatioMode AspectMode
        {
            // The player encodes 0 as stretched and any other value as letterbox. Without a player
            // the comparison is false, so the getter reports LetterBox.
            get => m_pipelineService?.MediaPlayer?.AspectRatioMode == 0u
                       ? AspectRatioMode.Stretched
                       : AspectRatioMode.LetterBox;
            set
            {
                EtwLogger.EtwDebug(EtwLevel, 422u, m_videoControlId, ContextId,
                   $"MediaFoundationVideoPresenter::AspectRatioMode --> value={value}");

                // Any mode other than Stretched collapses to LetterBox. It is stored before the
                // player check so that SetWindow can reapply it once a player exists.
                m_aspectRatioMode = value == AspectRatioMode.Stretched ? AspectRatioMode.Stretched : AspectRatioMode.LetterBox;
                if (m_pipelineService?.MediaPlayer == null)
                    return;

                // Uses the same encoding the getter decodes: 0 for stretched and 1 for letterbox.
                m_pipelineService.MediaPlayer.AspectRatioMode =
                    value == AspectRatioMode.Stretched ? 0u : 1u;

                EtwLogger.EtwDebug(EtwLevel, 424u, m_videoControlId, ContextId,
                    $"MediaFoundationVideoPresenter::AspectRatioMode m_pipelineService.MediaPlayer.AspectRatioMode = {m_pipelineService.MediaPlayer.AspectRatioMode}");
            }
        }

        /// <summary>
        /// Unlike SetWindow, this keeps the current TargetRect, does not reapply the aspect mode
        /// and does not log exceptions.
        /// </summary>
        public void SetWindowFast(IntPtr window)
        {
            EtwLogger.EtwLog(EtwLevel, 39u, m_videoControlId, (uint)GetHashCode(), window.ToInt64(), 0L);

            m_window = window;
            WindowIsSetEvent?.Invoke(window, TargetRect);
        }

        public void SetWindow(IntPtr window, Rectangle targetRec)
        {
            try
            {
                EtwLogger.EtwDebug(EtwLevel, 40u, m_videoControlId, ContextId,
                $"MediaFoundationVideoPresenter.SetWindow --> [{GetHashCode():X}] window: {window.ToInt64()}, targetRec: {targetRec}, WindowIsSetEvent: {WindowIsSetEvent}, " +
                $"m_aspectRatioMode: {m_aspectRatioMode}");

                // TargetRect is set before the event is raised, so handlers and the next
                // LockOverlay already see the new size. The remembered aspect mode is applied last
                // so that a player that exists at this point receives it.
                TargetRect = targetRec;
                m_window = window;
                WindowIsSetEvent?.Invoke(window, targetRec);
                AspectMode = m_aspectRatioMode;
            }
            catch (Exception ex)
            {
                EtwLogger.EtwError(EtwLevel, 115u, m_videoControlId, ContextId, ex.ToString());
                // Rethrows after logging, so callers still see the original exception.
                throw;
            }
        }
        public void RepaintVideo(IntPtr window, IntPtr hdc)
        {
            EtwLogger.EtwLog(EtwLevel, 41u, m_videoControlId, ContextId, 0L, 0L);
            // Only the window handle reaches the subscribers.
            RepaintVideoEvent?.Invoke(window);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "pt", Justification = "pt is declared by interface")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "client", Justification = "client is declared by interface")]
        public void NativeVideoToClient(IList<PointF> ptNV, ref IList<Point> client)
        {
            EtwLogger.EtwLog(EtwLevel, 42u, m_videoControlId, 0u, 0L, 0L);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "client", Justification = "client is declared by interface")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "ptNV", Justification = "ptNV is declared by interface")]
        public void ClientToNativeVideo(IList<Point> client, ref IList<PointF> ptNV)
        {
            EtwLogger.EtwLog(EtwLevel, 43u, m_videoControlId, 0u, 0L, 0L);
        }

        /// <summary>
        /// Computes the part of the player's destination rectangle that the picture actually covers
        /// once the aspect mode is applied.
        /// </summary>
        public Rectangle VideoBounds
        {
            get
            {
                EtwLogger.EtwLog(EtwLevel, 107u, m_videoControlId, ContextId, 0L, 0L);

                var left = 0;
                var right = 0;
                var top = 0;
                var bottom = 0;

                // Without a player, every edge stays 0 and an empty rectangle is returned after
                // logging.
                if (m_pipelineService.MediaPlayer != null)
                {
                    var aspectRatio = 0.0;
                    var aspectRatioResult = m_pipelineService.MediaPlayer.GetAspectRatio(ref aspectRatio);
                    if (!aspectRatioResult)
                    {
                        EtwLogger.EtwDebug(EtwLevel, 203u, m_videoControlId, ContextId, "Cannot receive aspect ratio.");
                        // Returns early, before the two closing log entries.
                        return Rectangle.FromLTRB(0, 0, 0, 0);
                    }

                    RectangleF source = RectangleF.Empty, destination = RectangleF.Empty;
                    m_pipelineService.MediaPlayer.GetVideoPosition(ref source, ref destination);
                    // The destination size is truncated to whole pixels before the comparisons
                    // below.
                    var playerOriginalHeight = (int)(destination.Bottom - destination.Top);
                    var playerOriginalWidth = (int)(destination.Right - destination.Left);

                    // AspectMode is read back from the player here, not from m_aspectRatioMode, so
                    // the result follows the player's current setting.
                    if (AspectMode == AspectRatioMode.LetterBox)
                    {
                        // The picture is narrower than the area, so bars go on the left and right.
                        // For example, a ratio of 4/3 in a 1920x1080 destination gives a width of
                        // 1440, side bars of 240, and a left edge of 240 and right edge of 1680.
                        if (aspectRatio * playerOriginalHeight < playerOriginalWidth)
                        {
                            var actualWidth = aspectRatio * playerOriginalHeight;
                            top = (int)destination.Top;
                            bottom = (int)destination.Bottom;
                            var sideWidth = (int)Math.Round((playerOriginalWidth - actualWidth) / 2);
                            left = (int)(destination.Left + sideWidth);
                            right = (int)(destination.Right - sideWidth);
                        }
                        else
                        {
                            // The picture is wider than or as wide as the area, so bars go on the
                            // top and bottom. For example, a ratio of 2.35 in a 1920x1080
                            // destination gives a height of about 817.02, bars of 131, and a top
                            // edge of 131 and bottom edge of 949.
                            var actualHeight = playerOriginalWidth / aspectRatio;
                            left = (int)destination.Left;
                            right = (int)destination.Right;
                            var sideHeight = (int)Math.Round((playerOriginalHeight - actualHeight) / 2);
                            top = (int)(destination.Top + sideHeight);
                            bottom = (int)(destination.Bottom - sideHeight);
                        }
                    }
                    else if (AspectMode == AspectRatioMode.Stretched)
                    {
                        left = (int)destination.Left;
                        top = (int)destination.Top;
                        right = (int)destination.Right;
                        bottom = (int)destination.Bottom;
                    }
                }

                EtwLogger.EtwLog(EtwLevel, 108u, m_videoControlId, ContextId,
                    left, right);
                EtwLogger.EtwLog(EtwLevel, 109u, m_videoControlId, ContextId,
                    top, bottom);

                return Rectangle.FromLTRB(left, top, right, bottom);
            }

        }

        /// <summary>
        /// Set only by SetWindow; it determines the overlay bitmap's size.
        /// </summary>
        public Rectangle TargetRect { get; private set; }

        public Bitmap GetCurrentFrameAsBitmap()
        {
            EtwLogger.EtwLog(EtwLevel, 44u, m_videoControlId, 0u, 0L, 0L);

            // Returns null without a player; otherwise it returns whatever the player's snapshot
            // call produces.
            if (m_pipelineService?.MediaPlayer == null)
            {
                EtwLogger.EtwLog(EtwLevel, 379u, m_videoControlId, 0u, 0L, 0L);
                return null;
            }
            return m_pipelineService.MediaPlayer.GetSnapshotBitmap();
        }

        public ILockedOverlayInfo LockOverlay(Rectangle lockedArea)
        {
            try
            {
                // An empty area returns LockedOverlayInfo.Zero and leaves the overlay bitmap
                // untouched.
                if (lockedArea.IsNullOrEmpty())
                    return LockedOverlayInfo.Zero;

                // Resizes the overlay first, then clears it so each lock starts with a fully
                // transparent overlay. OverlayGraphics stays null when TargetRect is empty or
                // creation failed, which is why the null-conditional is used.
                CheckClientAreaChange();
                OverlayGraphics?.Clear(Color.Transparent);

                // Disposing this object calls ReleaseOverlay, so callers must dispose it after
                // drawing to get the overlay shown.
                return new MediaFoundationLockedOverlayInfo(this);
            }
            catch (Exception ex)
            {
                EtwLogger.EtwError(
                    EtwLevel,
                    131u,
                    m_videoControlId,
                    ContextId,
                    ex.ToString());

                throw;
            }
        }

        /// <summary>
        /// Brings the overlay bitmap in line with TargetRect. For example, a 640x480 bitmap with an
        /// 800x600 target is dropped and recreated at 800x600. Errors are logged and swallowed,
        /// which can leave the overlay null.
        /// </summary>
        private void CheckClientAreaChange()
        {
            try
            {
                EtwLogger.EtwLogVerbose(EtwLevel, 111u, m_videoControlId, ContextId, m_window.ToInt64(), 0L);

                var targetRect = TargetRect;
                if (m_overlayBitmap != null)
                {
                    if (targetRect.Height != m_overlayBitmap.Height || targetRect.Width != m_overlayBitmap.Width)
                    {
                        // Clear also disposes OverlayGraphics, which draws onto the old bitmap and
                        // cannot be reused.
                        Clear(false);
                    }
                }
                if ((m_overlayBitmap == null) && !targetRect.IsEmpty)
                {
                    EtwLogger.EtwLogVerbose(EtwLevel, 110u, m_videoControlId,
                        0u, (uint)targetRect.Width, targetRect.Height);

                    m_overlayBitmap = new Bitmap(targetRect.Width, targetRect.Height, OverlayPixelFormat);
                    OverlayGraphics = Graphics.FromImage(m_overlayBitmap);
                }
            }
            catch (Exception ex)
            {
                EtwLogger.EtwError(EtwLevel,
                    113u,
                    m_videoControlId,
                    ContextId,
                    ex.ToString());
            }
        }

        public void ReleaseOverlay(ILockedOverlayInfo info)
        {
            try
            {
                // With the custom mixer, subscribers get a GDI bitmap handle that is deleted as
                // soon as the event returns, so they must copy it during the call. If no bitmap
                // exists, the resulting exception is caught below.
                if (m_pipelineService?.MediaPlayer?.IsCustomMixerEnabled() == true)
                {
                    var bitmap = m_overlayBitmap.GetHbitmap();
                    ShowOverlayBitmapEvent?.Invoke(bitmap);
                    DeleteObject(bitmap);
                }
                else
                {
                    // Otherwise subscribers get the raw pixels: a pointer, the size and the
                    // stride. For example, a width of 800 at 4 bytes per pixel gives rows of 3200
                    // bytes. The pointer is only valid until UnlockBits runs in the finally block.
                    var bitmapData = m_overlayBitmap?.LockBits(Rectangle.FromLTRB(0, 0, m_overlayBitmap.Width, m_overlayBitmap.Height), ImageLockMode.ReadOnly, OverlayPixelFormat);
                    try
                    {

                        if (bitmapData == null || bitmapData.Scan0 == IntPtr.Zero)
                        {
                            var bmIsNull = bitmapData == null ? "bm=null" : "bm!=null";
                            EtwLogger.EtwError(EtwLevel, 290u, m_videoControlId, ContextId,
                                $"MediaFoundationVideoPresenter.ReleaseOverlay --> wrong overlay bitmap {bmIsNull}, {bitmapData?.Scan0}");
                            return;
                        }

                        EtwLogger.EtwLog(EtwLevel, 46u, m_videoControlId,
                            0u, bitmapData.Width, bitmapData.Height);

                        ShowOverlayEvent?.Invoke(bitmapData.Scan0, bitmapData.Width, bitmapData.Height, bitmapData.Stride);
                    }
                    finally
                    {
                        // Runs on the early return as well, so the bitmap is never left locked.
                        m_overlayBitmap?.UnlockBits(bitmapData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike LockOverlay, failures here are only logged as warnings and are not
                // rethrown.
                EtwLogger.EtwWarning(EtwLevel, 132u, m_videoControlId, ContextId,
                    ex.Message);
            }
        }

        /// <summary>
        /// Disposes the graphics before the bitmap it draws on, and nulls both so
        /// CheckClientAreaChange recreates them.
        /// </summary>
        private void Clear(bool disposeRender)
        {
            if (OverlayGraphics != null)
            {
                OverlayGraphics.Dispose();
                OverlayGraphics = null;
            }
            if (m_overlayBitmap != null)
            {
                m_overlayBitmap.Dispose();
                m_overlayBitmap = null;
            }
        }

        public Graphics OverlayGraphics { get; set; }

        public Size VideoSize
        {
            get
            {
                int width = 0;
                int height = 0;

                // Returns (0,0) when there is no player or the size query fails.
                if (m_pipelineService?.MediaPlayer?.GetVideoSize(ref width, ref height) == true)
                {
                    return new Size(width, height);
                }

                return default(Size);
            }
        }

        /// <summary>
        /// Returns the aspect ratio as a small whole-number pair such as 16x9, or (0,0) when there
        /// is no player or no ratio is available.
        /// </summary>
        public Size AspectSize
        {
            get
            {
                double aspectRatio = 0;
                if (m_pipelineService == null || (m_pipelineService != null && m_pipelineService.MediaPlayer == null))
                    return default(Size);
                if (m_pipelineService.MediaPlayer.GetAspectRatio(ref aspectRatio))
                {
                    int originalWidth = 0;
                    int originalHeight = 0;

                    // Check if we can get the native size video and use it to calculate the aspect ratio.
                    if (m_pipelineService.MediaPlayer.GetVideoSize(ref originalWidth, ref originalHeight))
                    {
                        // A height of 0 gives Infinity or NaN, the test below then fails, and the
                        // continued fraction is used instead.
                        double ratio = (double)originalWidth / (double)originalHeight;

                        // The native size is used only when it agrees with the reported ratio. For
                        // example, 1920x1080 gives 1.7778, which matches, and it reduces to 16x9.
                        if (Math.Abs(aspectRatio - ratio) < 0.01)
                        {
                            return ConvertAspectRation(originalWidth, originalHeight);
                        }
                    }

                    // If we couldn't calculate the aspect ration based on the native video size, then we calculate it based on the supplied aspect ratio.
                    return ConvertAspectRation(aspectRatio);
                }

                return default(Size);
            }
        }

        /// <summary>
        /// Divides both sides by their greatest common divisor.
        /// </summary>
        private Size ConvertAspectRation(int width, int height)
        {
            int gcd = GCD(width, height);
            return new Size(width / gcd, height / gcd);
        }
        private Size ConvertAspectRation(double aspectRatio)
        {
            int a, b;
            CalculateContinuedFraction(aspectRatio, out a, out b);
            return new Size(a, b);
        }
        /// <summary>
        /// Euclid's algorithm. For example, (1920,1080) recurses through (1080,1920), (840,1080),
        /// (240,840), (120,240) and (0,120), and returns 120.
        /// </summary>
        private int GCD(int a, int b)
        {
            if (a == 0)
                return b;
            return GCD(b % a, a);
        }

        /// <summary>
        /// Walks the continued-fraction convergents of the ratio until one falls within 0.005 of
        /// it; a ends up as the numerator and b as the denominator. For example, 1.7778 yields 1/1,
        /// 2/1, 7/4 and then 16/9, which stops the loop.
        /// </summary>
        private void CalculateContinuedFraction(double aspectRatio, out int a, out int b)
        {
            var cf = aspectRatio;
            var h2 = 1;
            var h1 = 0;
            var k2 = 0;
            var k1 = 1;

            while (true)
            {
                // The whole part of the current term; subtracting it and taking the reciprocal
                // gives the next term.
                var fl = (int)Math.Floor(cf);
                a = k2 + fl * k1;
                b = h2 + fl * h1;

                h2 = h1;
                h1 = b;
                k2 = k1;
                k1 = a;

                cf -= fl;

                if (Math.Abs(aspectRatio - (double)a / (double)b) < 0.005)
                {
                    break;
                }

                cf = 1 / cf;
            }

        }

        public bool SupportsOverlay => true;

        public bool Active { get; set; }

        public RectangleF ZoomRectOnReconnect { get; set; }

        /// <summary>
        /// Subtracts the player's start time from its current position and treats the difference as
        /// 100-nanosecond ticks, so both values must use that unit.
        /// </summary>
        public TimeSpan PresentedTime
        {
            get
            {
                var mediaPlayer = m_pipelineService.MediaPlayer;
                var startMediaTime = mediaPlayer.GetStartMediaTime();
                var currentPosition = mediaPlayer.CurrentPosition;

                EtwLogger.EtwLog(EtwLevel, 136u, m_videoControlId, ContextId,
                    startMediaTime, currentPosition);

                return TimeSpan.FromTicks(currentPosition - startMediaTime);
            }
        }

        /// <summary>
        /// Returned by LockOverlay. It draws through the presenter's current OverlayGraphics, and
        /// its Dispose hands the overlay to ReleaseOverlay.
        /// </summary>
        private class MediaFoundationLockedOverlayInfo : ILockedOverlayInfo
        {
            private readonly MediaFoundationVideoPresenter m_presenter;
            public MediaFoundationLockedOverlayInfo(MediaFoundationVideoPresenter presenter)
            {
                m_presenter = presenter;
            }

            public byte Alpha { get; set; }

            public Graphics Graphics => m_presenter?.OverlayGraphics;

            public void Dispose() => m_presenter?.ReleaseOverlay(this);
        }

    }
}
