using System;
using System.Xml.Serialization;

using Syravex.VideoSolutions.Business.Common;


namespace Syravex.MediaPlayer
{
	/// <summary>
	/// Both bounds are fixed UTC values, so an endless range never depends on the local clock.
	/// </summary>
	public static class PlayerConstants
	{
		/// <summary>
		/// Used for "endless" ("moving") playback as the start time to be used in LivePlayer.
		/// Start time is 1970-01-01 00:00:00 UTC.
		/// ENDLESS_PLAYBACK_STARTTIME_VALUE = 116444736000000000;
		/// </summary>
        public static readonly DateTime	ENDLESS_PLAYBACK_STARTTIME_VALUE = DateTime.FromFileTimeUtc(116444736000000000);

		/// <summary>
		/// Used for "endless" ("moving") playback as the end time to be used in LivePlayer.
		///	End time is 2038-01-18 00:00:00 UTC.
		///	ENDLESS_PLAYBACK_ENDTIME_VALUE = 137918592000000000;
		/// </summary>
        public static readonly DateTime	ENDLESS_PLAYBACK_ENDTIME_VALUE = DateTime.FromFileTimeUtc(137918592000000000);
    }
}
