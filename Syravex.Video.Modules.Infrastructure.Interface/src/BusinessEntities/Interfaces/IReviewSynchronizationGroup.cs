using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Represents time synchronization group
    /// Allows user to set time for the group of objects
    /// Events will be raised on group properties changes (e.g Start time, End time etc)
    /// </summary>
    public interface IReviewSynchronizationGroup
    {
        /// <summary>
        /// Group Name
        /// </summary>
        string SyncGroupName { get; }
        /// <summary>
        /// Group start time
        /// </summary>
        DateTime StartTime { get; set; }
        /// <summary>
        /// End Time
        /// </summary>
        DateTime EndTime { get; set; }
        /// <summary>
        /// Current Frame time
        /// </summary>
        DateTime CurrentFrameTime { get; set; }
        /// <summary>
        /// Continuous playback
        /// </summary>
        bool ContinuousPlayback { get; set; }
        /// <summary>
        /// Group's ID
        /// </summary>
        string GroupID { get; }
    }
}
