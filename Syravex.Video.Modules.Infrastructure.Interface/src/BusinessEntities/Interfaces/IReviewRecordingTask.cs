using System;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing recording attachment
    /// </summary>
    public interface IReviewRecordingTask: IReviewObject, IExtensibleObject
    {
        /// <summary>
        /// Camera
        /// </summary>
        IReviewCamera Camera { get; }
        /// <summary>
        /// Description
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Start time
        /// </summary>
        DateTime StartTime { get; }
        /// <summary>
        /// Timeout
        /// </summary>
        int Timeout { get; }
    }
}
