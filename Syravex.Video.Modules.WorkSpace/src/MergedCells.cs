/*
 * Describes one merged block of a layout grid: the row and column where it starts and how many
 * rows and columns it spans. It is a plain data holder for XML serialization, and XmlSerializer
 * uses the public property names as element names, so renaming a property changes the stored
 * format. WorkSpaceConfig keeps a list of these and exposes them as IMergedCells through
 * CellsMerged. No range checks are made.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Xml.Serialization;

namespace Syravex.Video.Modules.WorkSpace
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class MergedCells : IMergedCells
    {
        int m_StartPostionRows;
        int m_StartPostionColumn;
        int m_RowsCount;
        int m_ColunmsCount;
        public int StartPostionRows
        {
            get
            {
                return m_StartPostionRows;
            }
            set
            {
                m_StartPostionRows = value;
            }
        }

        public int StartPostionColumn
        {
            get
            {
                return m_StartPostionColumn;
            }
            set
            {
                m_StartPostionColumn = value;
            }
        }

        public int RowsCount
        {
            get
            {
                return m_RowsCount;
            }
            set
            {
                m_RowsCount = value;
            }
        }

        public int ColunmsCount
        {
            get
            {
                return m_ColunmsCount;
            }
            set
            {
                m_ColunmsCount = value;
            }
        }
    }
}
