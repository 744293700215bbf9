namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    /// <summary>
    /// Status of a work task
    /// </summary>
    public enum WorkTaskStatus
    {
        /// <summary>
        /// Completed
        /// </summary>
        Completed = 0,
        /// <summary>
        /// Queued
        /// </summary>
        Queued = 1,
        /// <summary>
        /// Executing
        /// </summary>
        Executing = 2,
        /// <summary>
        /// Aborted
        /// </summary>
        Aborted = 3,
    }
}
