using System;

namespace Syravex.VideoSolutions.Media.Services
{
	/// <summary>Raised when the media clock was corrected by more than a small step.</summary>
	public delegate void MediaClockChangedDelegate();

	/// <summary>
	/// A clock kept in step with the media manager's (the server's) time, read by everything that
	/// must agree on "now" with the server.
	/// </summary>
	public interface IMediaClock
	{
		/// <summary>The server's time now (UTC).</summary>
		DateTime UtcNow { get; }

		/// <summary>Raised when the clock was corrected by more than a small step.</summary>
		event MediaClockChangedDelegate MediaClockChanged;
	}

	/// <summary>The media manager service, as the media clock reads it.</summary>
	public interface IMediaManager
	{
		/// <summary>The server's time now (UTC, 100 ns units since 1601 as a FILETIME).</summary>
		long GetServerTime();
	}

	/// <summary>Service ids of the media services (see ServiceFactory.GetService).</summary>
	public static class MediaServiceNames
	{
		/// <summary>Id of the media manager service.</summary>
		public const string MediaManager = "MediaManager";
	}
}
