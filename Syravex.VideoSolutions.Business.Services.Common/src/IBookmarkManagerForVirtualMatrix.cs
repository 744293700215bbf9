using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
	/// <summary>
	/// Adds bookmarks for cameras addressed by their IntelliStream number.
	/// </summary>
	public interface IBookmarkManagerForVirtualMatrix
	{
		/// <summary>
		/// Add Bookmark
		/// </summary>
		/// <param name="utcBookmarkTime">time to add in UTC</param>
		/// <param name="bookmarkName">name of bookmark</param>
		/// <returns>True if succeeded.</returns>
		bool AddBookmark(int cameraIntelliStreamNumber, DateTime utcBookmarkTime, string bookmarkName);
	}
}
