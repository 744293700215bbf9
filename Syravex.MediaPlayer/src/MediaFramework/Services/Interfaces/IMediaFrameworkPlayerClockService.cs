using System.Collections;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    /// <summary>
    /// Supplies the clock shared by the pipeline, so sources that share it stay in sync.
    /// </summary>
    public interface IMediaFrameworkPlayerClockService
    {
        /// <summary>
        /// Represent the current clock .
        /// </summary>
        object Clock { get; set; }

        /// <summary>
        /// Returns system clock based on QueryPerformanceCounter in EVR.
        /// Used by steaming VI pipeline 
        /// </summary>
        object SystemClock { get; }

        /// <summary>
        /// Picks or builds a clock from the given properties.
        /// </summary>
        object GetClock(Hashtable properties);

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>true if successful otherwise false</returns>
        int GetTime(out long time);
    }
}
