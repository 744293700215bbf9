using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface describing task status changes event args
    /// </summary>
    public interface IReviewTaskChangedEventArgs
    {
        /// <summary>
        /// Task of interest
        /// </summary>
        IReviewTask Task { get; set; }
        /// <summary>
        /// Task status
        /// </summary>
        ReviewTaskStatus TaskStatus { get; set; }

        /// <summary>
        /// Percent Done.
        /// </summary>
        int PercentDone { get; }
        
    }

    /// <summary>
    /// Task failed event abstraction
    /// </summary>
    public interface IReviewTaskFailedEventArgs : IReviewTaskChangedEventArgs
    {
        /// <summary>
        /// Error
        /// </summary>
        Exception Error { get; set; }
    }

    /// <summary>
    /// Task resutl interface abstraction
    /// </summary>
    public interface IReviewTaskResult
    {
        /// <summary>
        /// Time to process
        /// </summary>
        TimeSpan TimeToProcess { get; }
    }

    /// <summary>
    /// Task result event args abstraction
    /// </summary>
    public interface IReviewTaskResultEventArgs : IReviewTaskChangedEventArgs
    {
        /// <summary>
        /// Task result
        /// </summary>
        IReviewTaskResult Result { get; }
    }

}
