/*
 * Holds a map's id and name as a security component with no underlying object, so Component always
 * returns null.
 */
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Core
{  
	internal class MapComponent : ISecurityComponent
	{
		private string m_id;
		private string m_name;

		public MapComponent(int id, string name)
		{
			// An id of -1 gives an empty Id, as used for the folder nodes built by the map
			// generator; for example, 42 gives "42".
			m_id = (id != -1 ? id.ToString() : string.Empty);
			m_name = name;
		}
		/// <summary>
		/// Component GUID.
		/// </summary>
		public string Id
		{
			get
			{
				return m_id;
			}
		}

		/// <summary>
		/// Component Name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
		}

		/// <summary>
		/// Component itself.
		/// </summary>
		public object Component
		{
			get
			{
				return null;
			}
		}
	}
}
