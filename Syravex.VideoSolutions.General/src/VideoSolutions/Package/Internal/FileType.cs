using System;

namespace Syravex.VideoSolutions.Package.Internal
{
	/// <summary>
	/// Type of a file in zip file
	/// </summary>
	public enum FileType
	{
		/// <summary>Binary file</summary>
		BIN,
		/// <summary>Platform independent file</summary>
		PIN,
		/// <summary>XML configuration profile</summary>
		XMLPROFILE
	}
}
