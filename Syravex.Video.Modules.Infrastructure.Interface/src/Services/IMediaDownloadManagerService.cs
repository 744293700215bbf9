/*
 * Declares media download management: listing all downloads, finding one by resource ID or name,
 * creating one for a camera, and adding or removing it. Unlike the camera and map interfaces, no
 * method here takes a site ID or an operation context.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives

    using System.Collections.Generic;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    #endregion Using Directives

    public interface IMediaDownloadManagerService
    {
        #region Methods

        IList<IReviewMediaDownload> GetAllMediaDownloads();
        IReviewMediaDownload GetMediaDownloadByResourceID(string _mediaDownloadID);
        IReviewMediaDownload GetMediaDownloadByName(string _mediaDownloadName);

        IReviewMediaDownload NewCameraMediaDownload(IReviewCamera _camera);

        void AddMediaDownload(IReviewMediaDownload _mediaDownload);
        void RemoveMediaDownload(IReviewMediaDownload _mediaDownload);

        #endregion Methods
    }
}
