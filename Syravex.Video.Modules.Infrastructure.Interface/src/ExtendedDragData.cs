/*
 * Pairs a dragged object with the Cell it was dragged from. Both values are fixed by the
 * constructor and are read-only after that.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class ExtendedDragData
    {
        private object m_Data;
        /// <summary>
        /// The Cell.Empty initializer is always replaced, because the only constructor assigns
        /// sourceCell.
        /// </summary>
        private Cell m_SourceCell = Cell.Empty;

        public ExtendedDragData(object data, Cell sourceCell)
        {
            m_Data = data;
            m_SourceCell = sourceCell;
        }

        public object Data
        {
            get { return m_Data; }
        }

        public Cell SourceCell
        {
            get
            {
                return m_SourceCell;
            }
        }
    }
}
