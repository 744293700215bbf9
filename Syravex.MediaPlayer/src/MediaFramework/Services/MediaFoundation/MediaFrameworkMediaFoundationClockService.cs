/*
 * Provides the framework clock service with fixed results: GetClock returns null, and GetTime
 * reports a time of 0 with a result of 0.
 */
using System.Collections;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
	public class MediaFrameworkMediaFoundationClockService : IMediaFrameworkPlayerClockService
	{
		public object Clock { get; set; }

        /// <summary>
        /// Created once for each service instance and never replaced.
        /// </summary>
        public object SystemClock { get; } = new object();

        public object GetClock(Hashtable properties)
        {
            return null;
        }

        public int GetTime(out long time)
        {
            time = 0;
            return 0;
        }
    }
}
