/*
 * Wraps one output relay tree node as a security component: Id is the node's NodeID, or an empty
 * string when the node is a group, Name is its NodeName, and Component returns the wrapped node.
 */
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	internal class OutputRelayComponent : ISecurityComponent
	{
		private DataNode m_outputRelay;

		public OutputRelayComponent(DataNode outputRelay)
		{
			m_outputRelay = outputRelay;
		}

		/// <summary>
		/// Component GUID.
		/// </summary>
		public string Id
		{
			get
			{
				return (m_outputRelay.IsGroup ? string.Empty : m_outputRelay.NodeID);
			}
		}

		/// <summary>
		/// Component Name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_outputRelay.NodeName;
			}
		}

		/// <summary>
		/// Component itself.
		/// </summary>
		public object Component
		{
			get
			{
				return m_outputRelay;
			}
		}
	}
}
