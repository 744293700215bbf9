/*
 * Wraps one salvo tree node as a security component: Id is the node's NodeID, or an empty string
 * when the node is a group, Name is its NodeName, and Component returns the wrapped node.
 */
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	internal class SalvoComponent : ISecurityComponent
	{
		private DataNode m_salvo;

		public SalvoComponent(DataNode salvo)
		{
			m_salvo = salvo;
		}

		/// <summary>
		/// Component GUID.
		/// </summary>
		public string Id
		{
			get
			{
				return (m_salvo.IsGroup ? string.Empty : m_salvo.NodeID);
			}
		}

		/// <summary>
		/// Component Name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_salvo.NodeName;
			}
		}

		/// <summary>
		/// Component itself.
		/// </summary>
		public object Component
		{
			get
			{
				return m_salvo;
			}
		}
	}
}
