using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface for video conteiner that is embedded into <see cref="IReviewVideoAttachment"/> 
    /// </summary>
    public interface IReviewVideoAttachment : IReviewAttachment, IDisplayable
    {
        /// <summary>
        /// Associated camera
        /// </summary>
        IReviewCamera Camera { get; }
        /// <summary>
        /// Start time
        /// </summary>
        DateTime Start { get; }
        /// <summary>
        /// End time
        /// </summary>
        DateTime End { get; }
        /// <summary>
        /// Seek time
        /// </summary>
        DateTime Seek { get; }
        
    }
}
