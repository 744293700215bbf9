using System;

namespace Syravex.VideoSolutions.SchemaObjects
{
	/// <summary>
	/// Describes a property of a schema object.
	/// </summary>
	[Serializable]
	public class PropertyInfo
	{
	}
}
