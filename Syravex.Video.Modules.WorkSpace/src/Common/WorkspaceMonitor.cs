/*
 * Describes one monitor of a saved workspace for XML serialization: a monitor ID, a layout name,
 * the content of its tiles, a separate ID and a physical ID, each a plain settable value. The
 * parameterless constructor serves the serializer; the other sets only MonitorID, leaving
 * TilesContent null.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.WorkSpace.Common
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class WorkspaceMonitor
    {
        #region members
        private string m_MonitorID;
        private string m_LayoutName;
        private List<SerializedContent> m_TilesContent;
        private string m_ID;
        private int m_PhysicalID;
        #endregion

        #region public
        
        public WorkspaceMonitor()
    	    {
                
    	    }
        public WorkspaceMonitor(string monitorID)
        {
            m_MonitorID = monitorID;
        }

        public string MonitorID
        {
            get { return m_MonitorID; }
            set { m_MonitorID = value; }
        }

        public List<SerializedContent> TilesContent
        {
            get { return m_TilesContent; }
            set { m_TilesContent = value; }
        }

        public string LayoutName
        {
            // Reading a null layout name stores "2x2" in the field, so the default sticks from the
            // first read on; an empty string is returned unchanged.
            get
            {
                //defualt if such name doesnt exit is 2x2
                m_LayoutName = m_LayoutName == null ? "2x2" : m_LayoutName;
                return m_LayoutName;
            }
            set { m_LayoutName = value; }
        }

        /// <summary>
        /// Gets or sets the unique ID.
        /// </summary>
        /// <value>The unique ID.</value>
        public string ID
        {
            // Kept apart from MonitorID; nothing here links the two.
            get { return m_ID; }
            set { m_ID = value; }
        }

        public int PhysicalID
        {
            get { return m_PhysicalID; }
            set { m_PhysicalID = value; }
        }
        #endregion

    }
}
