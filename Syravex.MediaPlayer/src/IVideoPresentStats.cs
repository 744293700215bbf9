namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Returns the statistics about the dropped frames for each presenter.
    /// </summary>
	public interface IVideoPresentStats
    {
        /// <summary>
        /// Returns the statistics about the dropped frames for each presenter.
        /// </summary>
        /// <param name="numOfDroppedFrames">Number of frames that the sample scheduler dropped because they arrived too late.</param>
        /// <param name="numOfShortenedFrames">Defines number of frames whose display time was shorter than the time for which they were displayed.</param>
        /// <param name="numOfLateFrames">Defines number of frames where the video renderer was not able to display the sample (usually because it was late).</param>
        void GetPresentStats(out long numOfDroppedFrames, out long numOfShortenedFrames, out long numOfLateFrames);
    }
}
