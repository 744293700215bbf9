/*
 * Carries mouse event data with floating-point coordinates rather than whole pixels.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Services.Interface.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class ExtendedMouseEventArgs : EventArgs
    {
        MouseButtons m_Button;
        Int32 m_Clicks;
        float m_X;
        float m_Y;
        Int32 m_Delta;
        PointF m_Location;
        /// <summary>
        /// The values are fixed at construction and exposed read-only; Location is built once from
        /// x and y.
        /// </summary>
        public ExtendedMouseEventArgs(MouseButtons button, Int32 clicks, float x, float y, Int32 delta)
        {
            m_Button = button;
            m_Clicks = clicks;
            m_X = x;
            m_Y = y;
            m_Delta = delta;
            m_Location = new PointF(m_X,m_Y);
        }
        public MouseButtons Button { get { return m_Button; } }
        public Int32 Clicks { get { return m_Clicks; } }
        public Int32 Delta { get { return m_Delta; } }
        public PointF Location { get { return m_Location; } }
        public float X { get { return m_X; } }
        public float Y { get { return m_Y; } }
    }
}
