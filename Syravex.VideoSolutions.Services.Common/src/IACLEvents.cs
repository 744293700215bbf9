using System.Collections.Generic;

using Syravex.VideoSolutions.Security.ACL;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Summary description for IACLEvents
	/// </summary>
	[EventInterfaceAttribute]
	public interface IACLEvents
	{
		/// <summary>
		/// Occurs when [on forced refresh].
		/// </summary>
		/// <param name="currentVersion">The current version.</param>
		[TopicAttribute(
			Path = "/Syravex/VideoSolutions/ACL/OnForcedRefresh",
			Description = "ACL Manager manually refreshed",
			DisplayName = "ACL Manager manually refreshed",
			WorkflowEnabled = false)]
		void OnForcedRefresh(ACLVersion currentVersion);

		/// <summary>
		/// Raises the on members changed event.
		/// </summary>
		/// <param name="memberIds">The member ids.</param>
		[TopicAttribute(
			Path = "/Syravex/VideoSolutions/ACL/OnMembersChanged",
			Description = "Security members that have been changed",
			DisplayName = "Security members that have been changed",
			WorkflowEnabled = false)]
		void OnMembersChanged(List<int> memberIds);
	}
}
