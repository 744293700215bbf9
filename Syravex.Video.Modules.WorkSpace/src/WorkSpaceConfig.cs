/*
 * Describes one workspace layout: name and ID, grid rows and columns, cell counts, merged blocks,
 * a cells list, an icon name and a preview image. It is serialized with XmlSerializer through a
 * pre-built serializer assembly, and Image and CellsMerged are skipped. Image is instead rebuilt
 * from the skin each time ImageName is assigned, which includes assignment during deserialization.
 * LayoutConfigManager holds a list of these and finds one by LayoutName.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Xml.Serialization;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.WorkSpace
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class WorkSpaceConfig : IWorkSpaceConfig
    {
        string m_ImageName;
        Bitmap m_Image;
        int m_VirtualCellCount;
        int m_TotalCellCount;
        int m_LayoutRows;
        int m_LayoutColumns;
        string m_LastWorksSpaceLayout;
        List<MergedCells> m_MergedCells;

        string m_Icon;
        string m_LayoutName;
        bool m_IsCustomLayout;
        string m_ID;

        public string ImageName
        {
            get
            {
                return m_ImageName;
            }
            set
            {
                m_ImageName = value;
                // Looks the name up through SkinManager and keeps the result only if it is a
                // Bitmap; any other result leaves Image null.
                Image = SkinManager.Instance.GetImage(value) as Bitmap;
            }
        }

        [XmlIgnore]
        public Bitmap Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;
            }
        }

        public int VirtualCellCount
        {
            get
            {
                return m_VirtualCellCount;
            }
            set
            {
                m_VirtualCellCount = value;
            }
        }

        public int TotalCellCount
        {
            get
            {
                return m_TotalCellCount;
            }
            set
            {
                m_TotalCellCount = value;
            }
        }

        public int LayoutRows
        {
            get
            {
                return m_LayoutRows;
            }
            set
            {
                m_LayoutRows = value;
            }
        }

        public int LayoutColumns
        {
            get
            {
                return m_LayoutColumns;
            }
            set
            {
                m_LayoutColumns = value;
            }
        }

        public string LastWorksSpaceLayout
        {
            get
            {
                return m_LastWorksSpaceLayout;
            }
            set
            {
                m_LastWorksSpaceLayout = value;
            }
        }

        public List<MergedCells> MergedCells
        {
            get
            {
                return this.m_MergedCells;
            }
            set
            {
                m_MergedCells = value;
            }
        }

        /// <summary>
        /// Enumerates lazily, so each pass reads whatever MergedCells list is current at that time
        /// and yields its items typed as IMergedCells. A MergedCells list set to null throws when
        /// the pass starts.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IMergedCells> CellsMerged
        {
            get
            {
                foreach (MergedCells item in MergedCells)
                {
                    yield return item;
                }
            }
        }

        public string Icon
        {
            get
            {
                return m_Icon;
            }
            set
            {
                m_Icon = value;
            }
        }

        public string LayoutName
        {
            get
            {
                return m_LayoutName;
            }
            set
            {
                m_LayoutName = value;
            }
        }

        public bool IsCustomLayout
        {
            get
            {
                return m_IsCustomLayout;
            }
            set
            {
                m_IsCustomLayout = value;
            }
        }

        public string ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        /// <summary>
        /// Initialized at declaration, so a fresh config has an empty cells list rather than null.
        /// </summary>
        List<Cell> m_Cells = new List<Cell>();
        public List<Cell> Cells
        {
            get { return m_Cells; }
            set { m_Cells = value; }
        }

        /// <summary>
        /// Starts with an empty merged list, so CellsMerged can be enumerated on a new config.
        /// </summary>
        public WorkSpaceConfig(string name)
        {
            this.m_LayoutName = name;
            this.m_MergedCells = new List<MergedCells>();          
        }
        /// <summary>
        /// The parameterless constructor, which XmlSerializer requires, leaves LayoutName null
        /// until the serializer or the caller sets it.
        /// </summary>
        public WorkSpaceConfig() : this(null){}
    }
}
