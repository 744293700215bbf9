/*
 * Holds a workspace's name and monitor list, and derives its ID from the monitors: every read of
 * ID recomputes it by joining each monitor's ID in list order and taking the hash code of that
 * string.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Syravex.Video.Modules.WorkSpace.Common
{
	/// <summary>
	/// Represents a workspace 
	/// </summary>
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class WorkSpaceData
    {
        private string m_WorkSpaceName;
        private string m_ID;
		private List<WorkspaceMonitor> m_WorkspaceMonitors;
		
		public string WorkSpaceName
		{
			get { return m_WorkSpaceName; }
			set {  m_WorkSpaceName = value; }
		}

        public void UpdateID()
        {
            string strId = String.Empty;
            // The list starts out null, so reading ID before WorkspaceMonitors is set throws.
            foreach (var monitor in m_WorkspaceMonitors)
            {
                strId += monitor.ID;
            }
            m_ID = strId.GetHashCode().ToString();
        }
        public string ID
        {
            get { UpdateID(); return m_ID; }
        }

		public List<WorkspaceMonitor> WorkspaceMonitors
		{
			get { return m_WorkspaceMonitors; }
			set { m_WorkspaceMonitors = value; }
		}
    }
}
