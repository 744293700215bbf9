/*
 * Supplies the backslash that separates the domain part from the user part of a credential name
 * when user logins are split and rebuilt.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.ActiveDirectory {
	using System;

	static internal class ActiveDirectoryConstants {
		#region Internal Members (1) 

		#region Internal Properties (1) 

		internal static String ADSeparator { get { return m_ADSeparator; } }

		#endregion Internal Properties 

		#endregion Internal Members 

		#region Private Members (1) 
		#region Private Fields (1) 

		private const string m_ADSeparator = @"\";

		#endregion Private Fields 
		#endregion Private Members
	}
}
