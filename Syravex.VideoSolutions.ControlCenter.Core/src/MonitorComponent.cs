/*
 * Wraps one monitor tree node as a security component: Id is the node's NodeID, or an empty string
 * for a group, Name is its NodeName, and Component returns the wrapped node itself.
 */
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{  
	internal class MonitorComponent : ISecurityComponent
	{
		private DataNode m_monitor;

		public MonitorComponent(DataNode monitor)
		{
			m_monitor = monitor;
		}

		/// <summary>
		/// Component GUID.
		/// </summary>
		public string Id
		{
			get
			{
				return (m_monitor.IsGroup ? string.Empty : m_monitor.NodeID);
			}
		}

		/// <summary>
		/// Component Name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_monitor.NodeName;
			}
		}

		/// <summary>
		/// Component itself.
		/// </summary>
		public object Component
		{
			get
			{
				return m_monitor;
			}
		}
	}
}
