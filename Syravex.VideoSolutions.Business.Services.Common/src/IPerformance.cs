using System.Collections.Generic;
using Syravex.VideoSolutions.Collections;


namespace Syravex.VideoSolutions.Business.Services.Common
{
	/// <summary>
	/// Contract for reading performance profiles, which form a tree where a profile can have child
	/// profiles.
	/// </summary>
	public interface IPerformance
	{
		/// <summary>
		/// Retreive performance profile configuration from database.  Note
		/// that performance profiles can be children of others.
		/// </summary>
		/// <param name="child">True to get children, false for top-level.</param>
        /// <param name="recursive">True to build other tree depths, false 
        /// for top-level children only.</param>
		/// <returns>LinkedList of Profile type</returns>
		LinkedList GetProfiles(bool child, bool recursive);

		/// <summary>
		/// Get a root profile id.  This will return the top-level profile 
		/// that the passed profile ID belongs to.
		/// </summary>
		/// <param name="profileId">Id of profile being queried.</param>
		/// <returns>Profile requested.</returns>
		Profile GetRootProfile(string profileId);
	}
}
