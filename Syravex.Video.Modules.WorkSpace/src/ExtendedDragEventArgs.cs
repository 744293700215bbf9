/*
 * Carries a drag event together with the grid Cell it concerns. The constructor copies the source
 * event's data, key state, coordinates and effects into the base class and also keeps the source
 * object in DragEvent, so the two are separate objects. Location defaults to Cell.Empty.
 */
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.WorkSpace
{
    public class ExtendedDragEventArgs : DragEventArgs
    {
        DragEventArgs m_DragEventArgs;
        Cell m_Location = Cell.Empty;

        public ExtendedDragEventArgs(DragEventArgs e, Cell location)
            : base(e.Data, e.KeyState, e.X, e.Y, e.AllowedEffect, e.Effect)
        {
            m_Location = location;
            m_DragEventArgs = e;
        }

        public DragEventArgs DragEvent
        {
            get
            { return m_DragEventArgs; }
            set
            { m_DragEventArgs = value; }
        }

        public Cell Location
        {
            get
            {
                return m_Location;
            }
            set
            {
                m_Location = value;
            }
        }
    }
}
