/*
 * Declares a media download job for one camera of one site: its status, the recorded StartTime to
 * EndTime range it covers, and when the download happened.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public enum ReviewMediaDownloadStatus
    {
        /// <summary>
        /// Pending is 0, so a status that has never been assigned reads as Pending.
        /// </summary>
        Pending,
        Failed,
        Finished,
        Cancelled,
    }

    public interface IReviewMediaDownload : IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewSite Site { get; }
        IReviewCamera Camera { get; }
        ReviewMediaDownloadStatus Status { get; set; }
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
        DateTime DownloadTime { get; set; }
    }
}
