using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Syravex.Logging.Appender;
using Syravex.Logging.spi;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// A play bar skin: fonts and the colours each part of the play bar is painted with (a
    /// vertical gradient from the first colour to the second).
    /// </summary>
    public abstract class NextivaVideoControlSkinBase : INextivaVideoControlSkin
    {
        /// <summary>A skin with the given camera name colour.</summary>
        protected NextivaVideoControlSkinBase(Color _cameraNameColor)
        {
            CameraNameColor = _cameraNameColor;
            CameraNameFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold);
            DateTimeFont = new Font(FontFamily.GenericSansSerif, 8.25f);
        }

        /// <inheritdoc/>
        public Font CameraNameFont { get; set; }

        /// <inheritdoc/>
        public Color CameraNameColor { get; set; }

        /// <inheritdoc/>
        public Font DateTimeFont { get; set; }

        /// <inheritdoc/>
        public Bitmap SkinBitmap { get; set; }

        /// <summary>The two colours of <paramref name="type"/>'s gradient.</summary>
        protected abstract Color[] Colors(NextivaVideoControlSkinBrushTypes type);

        /// <inheritdoc/>
        public Brush GetBrush(NextivaVideoControlSkinBrushTypes type, Rectangle rect)
        {
            if (type == NextivaVideoControlSkinBrushTypes.CameraName)
            {
                return new SolidBrush(CameraNameColor);
            }
            Color[] colors = Colors(type);
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return new SolidBrush(colors[0]);
            }
            return new LinearGradientBrush(rect, colors[0], colors[1], LinearGradientMode.Vertical);
        }
    }

    /// <summary>The dark play bar skin.</summary>
    public class NextivaVideoControlDarkSkin : NextivaVideoControlSkinBase
    {
        /// <summary>The dark skin.</summary>
        public NextivaVideoControlDarkSkin() : base(Color.White)
        {
        }

        /// <inheritdoc/>
        protected override Color[] Colors(NextivaVideoControlSkinBrushTypes type)
        {
            switch (type)
            {
                case NextivaVideoControlSkinBrushTypes.ActiveTitleBar: return new[] { Color.FromArgb(70, 70, 70), Color.FromArgb(30, 30, 30) };
                case NextivaVideoControlSkinBrushTypes.SliderProgress: return new[] { Color.FromArgb(120, 160, 220), Color.FromArgb(60, 100, 170) };
                case NextivaVideoControlSkinBrushTypes.AutoHideTransportBar: return new[] { Color.FromArgb(160, 40, 40, 40), Color.FromArgb(160, 10, 10, 10) };
                default: return new[] { Color.FromArgb(50, 50, 50), Color.FromArgb(15, 15, 15) };
            }
        }
    }

    /// <summary>The light play bar skin.</summary>
    public class NextivaVideoControlLightSkin : NextivaVideoControlSkinBase
    {
        /// <summary>The light skin.</summary>
        public NextivaVideoControlLightSkin() : base(Color.Black)
        {
        }

        /// <inheritdoc/>
        protected override Color[] Colors(NextivaVideoControlSkinBrushTypes type)
        {
            switch (type)
            {
                case NextivaVideoControlSkinBrushTypes.ActiveTitleBar: return new[] { Color.FromArgb(250, 250, 250), Color.FromArgb(210, 210, 210) };
                case NextivaVideoControlSkinBrushTypes.SliderProgress: return new[] { Color.FromArgb(150, 190, 240), Color.FromArgb(90, 140, 210) };
                case NextivaVideoControlSkinBrushTypes.AutoHideTransportBar: return new[] { Color.FromArgb(160, 240, 240, 240), Color.FromArgb(160, 200, 200, 200) };
                default: return new[] { Color.FromArgb(235, 235, 235), Color.FromArgb(190, 190, 190) };
            }
        }
    }

    /// <summary>The product's own (blue) play bar skin.</summary>
    public class NextivaVideoControlSyravexSkin : NextivaVideoControlSkinBase
    {
        /// <summary>The product's skin.</summary>
        public NextivaVideoControlSyravexSkin() : base(Color.White)
        {
        }

        /// <inheritdoc/>
        protected override Color[] Colors(NextivaVideoControlSkinBrushTypes type)
        {
            switch (type)
            {
                case NextivaVideoControlSkinBrushTypes.ActiveTitleBar: return new[] { Color.FromArgb(40, 90, 160), Color.FromArgb(20, 50, 110) };
                case NextivaVideoControlSkinBrushTypes.SliderProgress: return new[] { Color.FromArgb(250, 180, 60), Color.FromArgb(220, 130, 20) };
                case NextivaVideoControlSkinBrushTypes.AutoHideTransportBar: return new[] { Color.FromArgb(160, 30, 70, 130), Color.FromArgb(160, 15, 40, 90) };
                default: return new[] { Color.FromArgb(30, 70, 130), Color.FromArgb(15, 40, 90) };
            }
        }
    }

    /// <summary>
    /// Preferences every video control of the application follows.
    /// </summary>
    public static class NextivaVideoControlPreferences
    {
        static NextivaVideoControlPreferences()
        {
            SpinningMouseWheelScale = 1;
        }

        /// <summary>True when the mouse wheel moves a recording's position.</summary>
        public static bool MouseWheelControlsPosition { get; set; }

        /// <summary>Seconds a mouse wheel notch moves a recording.</summary>
        public static int SpinningMouseWheelScale { get; set; }

        /// <summary>True when the renderer favours quality over speed.</summary>
        public static bool IsImprovedVideoQuality { get; set; }

        /// <summary>True when the video follows the play bar while its position is dragged.</summary>
        public static bool SeekWhileChangingPosition { get; set; }

        /// <summary>How far (percent of the range) a continuous playback plays before its range's end moves on to now.</summary>
        public static double ContinuousPlaybackRangeChangePercentage { get; set; }
    }

    /// <summary>
    /// Helpers over the video controls.
    /// </summary>
    public static class NextivaVideoControlUtils
    {
        /// <summary>How much the player logs.</summary>
        public enum LogLevels
        {
            /// <summary>The configured thresholds.</summary>
            Default,
            /// <summary>Everything from debug messages on.</summary>
            Debug,
            /// <summary>Everything from information messages on.</summary>
            Info,
            /// <summary>Information messages, with diagnostics.</summary>
            DiagInfo,
            /// <summary>Everything, with diagnostics.</summary>
            DiagDebug
        }

        /// <summary>
        /// Sets the threshold of every log appender (Default restores no threshold).
        /// </summary>
        public static void LogLevel(LogLevels level)
        {
            Level threshold;
            switch (level)
            {
                case LogLevels.Debug: threshold = Level.DEBUG; break;
                case LogLevels.Info:
                case LogLevels.DiagInfo: threshold = Level.INFO; break;
                case LogLevels.DiagDebug: threshold = Level.ALL; break;
                default: threshold = null; break;
            }
            foreach (AppenderSkeleton appender in GlobalLogManager.GetAppenders().OfType<AppenderSkeleton>())
            {
                appender.Threshold = threshold;
            }
        }

        /// <summary>Disposes the tooltips of <paramref name="control"/>.</summary>
        public static void DisposeToolTips(NextivaVideoControl control)
        {
            if (control != null)
            {
                control.DisposeToolTip();
            }
        }

        /// <summary>True when <paramref name="control"/> shows video from a 360° (panamorph) lens.</summary>
        public static bool HasPanamorphicLens(NextivaVideoControl control)
        {
            return control != null && control.PtzOverlay.SupportedThreeSixtyLensViewTypes.Length > 0;
        }
    }
}
