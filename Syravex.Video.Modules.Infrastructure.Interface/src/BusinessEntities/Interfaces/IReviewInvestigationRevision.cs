using System;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing cached revision data
    /// Cached data could be displayed in UI even if this
    /// revision is not exist anymore
    /// </summary>
    public interface IReviewInvestigationRevision
    {
        /// <summary>
        /// Creation time
        /// </summary>
        DateTime CreationTime { get; }
        /// <summary>
        /// Revision annotation (description)
        /// </summary>
        string Annotation { get; set; }
        /// <summary>
        /// Kept as a plain name rather than a user object, so it can still be shown after the
        /// revision is gone.
        /// </summary>
        string UserName { get; set; }
    }
}
