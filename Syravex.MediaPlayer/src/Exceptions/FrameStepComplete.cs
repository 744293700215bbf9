namespace Syravex.MediaPlayer.Exceptions
{
    /// <summary>
    /// This exception is thrown when a frame step command is completed.
    /// </summary>
    public class FrameStepComplete : Informational
    {
        #region Constructor
        /// <summary>
        /// A notice that a frame step finished. It is raised as an exception.
        /// </summary>
        public FrameStepComplete()
            : base("Frame Step Complete")
        {
        }
        #endregion // Constructor
    }
}
