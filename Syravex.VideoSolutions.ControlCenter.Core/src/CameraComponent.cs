/*
 * Wraps one camera tree node as a security component: Id is the node's NodeID, or an empty string
 * when the node is a group, Name is its NodeName, and Component returns the wrapped node itself.
 */
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{  
	public class CameraComponent : ISecurityComponent
	{
		private DataNode m_camera;

		public CameraComponent(DataNode camera)
		{
			m_camera = camera;
		}

		/// <summary>
		/// Component GUID.
		/// </summary>
		public string Id
		{
			get
			{
				return (m_camera.IsGroup ? string.Empty : m_camera.NodeID);
			}
		}

		/// <summary>
		/// Component Name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_camera.NodeName;
			}
		}

		/// <summary>
		/// Component itself.
		/// </summary>
		public object Component
		{
			get
			{
				return m_camera;
			}
		}
	}
}
