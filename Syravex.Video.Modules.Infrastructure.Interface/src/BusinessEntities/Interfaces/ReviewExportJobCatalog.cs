namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The catalog of an exported job: the clips of one camera between Start and End.
    /// </summary>
    public interface IReviewExportJobCatalog : IDisplayable, IReviewObject, IExtensibleObject
    {
        string CameraName { get; }

        string CameraResourceID { get; }

        DateTime End { get; }

        IList<IReviewExportMediaClip> MediaClips { get; }

        /// <summary>
        /// Gets media clips folder
        /// </summary>
        string MediaClipsFolder { get; }

        /// <summary>
        /// Gets site name
        /// </summary>
        string SiteName { get; }

        /// <summary>
        /// Gets site ID
        /// </summary>
        string SiteID { get; }

        /// <summary>
        /// Gets start time
        /// </summary>
        DateTime Start { get; }

        /// <summary>
        /// The ID of the site's master time zone, used to read Start and End.
        /// </summary>
        string SiteMasterTimeZoneID { get; }
    }

    /// <summary>
    /// One exported clip file and its id.
    /// </summary>
    public interface IReviewExportMediaClip
    {
        string File { get; }

        int Id { get; }
    }
}
