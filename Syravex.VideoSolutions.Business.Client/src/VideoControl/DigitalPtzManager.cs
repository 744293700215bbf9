using System;
using System.Drawing;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The digital PTZ of a video control: pans, tilts and zooms the part of the picture shown (the
    /// control's zoom rectangle, which the renderer shows). Speeds run from -100 to 100: at 100 the
    /// part shown moves by its own width, or halves, each second, until stopped. A picture has no
    /// menus, presets, patterns, auxiliaries or lock.
    /// </summary>
    internal sealed class DigitalPtzManager : IPtzManager, IPtzCommandManager
    {
        private const float MinSize = 0.1f;
        private readonly NextivaVideoControl m_Control;
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 100 };
        private int m_Pan, m_Tilt, m_Zoom;
        private DateTime m_Since;

        public DigitalPtzManager(NextivaVideoControl _control)
        {
            m_Control = _control;
            m_Timer.Tick += (s, e) => Move();
        }

        public event PtzStatusChangedEventHandler PtzStatusChanged;

        public IPtzCommandManager Commands
        {
            get { return this; }
        }

        public IPtzExtendedCommandManager ExtendedCommands
        {
            get { return null; }
        }

        public IPtzMenuManager Menus
        {
            get { return null; }
        }

        public IPtzPatternManager Patterns
        {
            get { return null; }
        }

        public IPtzPresetManager Presets
        {
            get { return null; }
        }

        public IPtzAuxiliaryManager Auxiliaries
        {
            get { return null; }
        }

        /// <summary>No one holds a picture: no status.</summary>
        public IPtzStatus GetStatus()
        {
            return null;
        }

        public void LockPtz()
        {
            throw new NotSupportedException("Digital PTZ has no lock.");
        }

        public void UnlockPtz()
        {
            throw new NotSupportedException("Digital PTZ has no lock.");
        }

        /// <summary>Stops moving.</summary>
        public void Close()
        {
            StopAll();
            m_Timer.Dispose();
        }

        /// <summary>Starts moving at the speeds given; all three 0 stops.</summary>
        public void PanTiltZoom(int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            Move();
            m_Pan = panSpeed;
            m_Tilt = tiltSpeed;
            m_Zoom = zoomSpeed;
            m_Timer.Enabled = panSpeed != 0 || tiltSpeed != 0 || zoomSpeed != 0;
        }

        public void Pan(int speed) { PanTiltZoom(speed, m_Tilt, m_Zoom); }
        public void Tilt(int speed) { PanTiltZoom(m_Pan, speed, m_Zoom); }
        public void Zoom(int speed) { PanTiltZoom(m_Pan, m_Tilt, speed); }
        public void StopPan() { Pan(0); }
        public void StopTilt() { Tilt(0); }
        public void StopZoom() { Zoom(0); }
        public void StopAll() { PanTiltZoom(0, 0, 0); }

        public void AutoPan(bool active) { throw new NotSupportedException(); }
        public void Focus(int speed) { throw new NotSupportedException(); }
        public void Iris(int speed) { throw new NotSupportedException(); }
        public void StopFocus() { throw new NotSupportedException(); }
        public void StopIris() { throw new NotSupportedException(); }
        public void SetFocusMode(PtzModes mode) { throw new NotSupportedException(); }
        public void SetIrisMode(PtzModes mode) { throw new NotSupportedException(); }

        /// <summary>A position: the centre of the part shown (fractions of the picture) and the magnification.</summary>
        public IPtzPosition NewPosition(double pan, double tilt, double zoom)
        {
            return new PtzPosition(new PtzPositionDC { Pan = pan, Tilt = tilt, Zoom = zoom });
        }

        public IPtzPosition GetPosition()
        {
            RectangleF shown = m_Control.ZoomRectangle;
            return NewPosition(shown.X + shown.Width / 2, shown.Y + shown.Height / 2, m_Control.DigitalZoomRatio);
        }

        public void SetPosition(IPtzPosition position)
        {
            float size = Math.Min(1, Math.Max(MinSize, (float)(1 / position.Zoom)));
            Show(new RectangleF((float)position.Pan - size / 2, (float)position.Tilt - size / 2, size, size));
        }

        /// <summary>No focus or iris.</summary>
        public PtzCommandsCapabilities GetSupportedCapabilities()
        {
            return PtzCommandsCapabilities.NONE;
        }

        public bool IsCapabilitySupported(PtzCommandsCapabilities capability)
        {
            return capability == PtzCommandsCapabilities.NONE;
        }

        /// <summary>Magnifies <paramref name="_factor"/> times about <paramref name="_point"/> (fractions), which stays in place.</summary>
        internal void ZoomAt(PointF _point, double _factor)
        {
            Show(Zoomed(m_Control.ZoomRectangle, _point, _factor));
        }

        /// <summary>Moves the part shown by <paramref name="_dx"/>, <paramref name="_dy"/> (fractions).</summary>
        internal void Shift(float _dx, float _dy)
        {
            RectangleF shown = m_Control.ZoomRectangle;
            shown.Offset(_dx, _dy);
            Show(shown);
        }

        /// <summary>Moves by the speeds over the time since the last move.</summary>
        private void Move()
        {
            double seconds = (DateTime.UtcNow - m_Since).TotalSeconds;
            m_Since = DateTime.UtcNow;
            if (m_Pan == 0 && m_Tilt == 0 && m_Zoom == 0)
            {
                return;
            }
            RectangleF shown = m_Control.ZoomRectangle;
            RectangleF moved = Zoomed(shown, new PointF(shown.X + shown.Width / 2, shown.Y + shown.Height / 2), Math.Pow(2, m_Zoom / 100.0 * seconds));
            moved.Offset((float)(m_Pan / 100.0 * seconds) * shown.Width, (float)(-m_Tilt / 100.0 * seconds) * shown.Height);
            Show(moved);
        }

        private static RectangleF Zoomed(RectangleF _shown, PointF _point, double _factor)
        {
            float width = Math.Min(1, Math.Max(MinSize, (float)(_shown.Width / _factor)));
            float height = Math.Min(1, _shown.Height * width / _shown.Width);
            return new RectangleF(_point.X - (_point.X - _shown.X) * width / _shown.Width, _point.Y - (_point.Y - _shown.Y) * height / _shown.Height, width, height);
        }

        /// <summary>Shows <paramref name="_part"/>, kept in the picture.</summary>
        private void Show(RectangleF _part)
        {
            m_Control.ZoomRectangle = new RectangleF(Math.Max(0, Math.Min(1 - _part.Width, _part.X)), Math.Max(0, Math.Min(1 - _part.Height, _part.Y)), _part.Width, _part.Height);
        }
    }
}
