namespace Syravex.VideoSolutions.Security.ACL
{
	/// <summary>
	/// Define the available ACL security object types.
	/// </summary>
	public enum ACLSecurityObjectTypes
	{
		/// <summary>
		/// An ACL associated to a group of users.
		/// </summary>
		Group,

		/// <summary>
		/// An ACL associated to a single user.
		/// </summary>
		User,

		/// <summary>
		/// An ACL associated to the evaluation of the keyboard state at a specific time.
		/// </summary>
		Keyboard
	}
}
