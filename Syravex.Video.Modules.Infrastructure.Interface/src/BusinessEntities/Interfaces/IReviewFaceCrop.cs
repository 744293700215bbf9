using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface providing a thumbnail(s) and a representation of a full image of a face
    /// </summary>
    public interface IReviewFaceCrop
    {
        /// <summary>
        /// Members are read-only here; the temporary image file and the video attachment are
        /// produced only when requested.
        /// </summary>
        string SiteID { get; }
        Guid FaceId { get; }
        IReviewCamera Camera { get; }
        IReviewImage FaceCrop { get; }
        string CreateTempImageFile();
        IReviewFaceCropVideoAttachment RetreiveVideoAttachment();
    }
}
