/*
 * Typed tree node for a generic video attachment that hands most of its construction to
 * ReviewTreeNode<IReviewVideoAttachment>. Only the four-argument constructor adds anything: it
 * passes the camera's name to the base and picks that camera's icon from the index.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.InvestigationManagement;
using Syravex.Video.Modules.InvestigationManagement.Entities;

namespace Syravex.Video.Modules.Investigation.Entities
{
    class VideoAttachmentTreeNode : ReviewTreeNode<IReviewVideoAttachment>
    {
        #region Constructor
        static VideoAttachmentTreeNode()
        {
        }
        public VideoAttachmentTreeNode()
            : base()
        {
        }
        public VideoAttachmentTreeNode(IReviewVideoAttachment item)
            : base(item)
        {
        }
        public VideoAttachmentTreeNode(IReviewVideoAttachment item, string text)
            : base(item, text)
        {
        }
        /// <summary>
        /// The camera must be non-null because its Name is read in the base call.
        /// </summary>
        public VideoAttachmentTreeNode(string key, IReviewVideoAttachment item, IReviewCamera camera, InvestigationImageIndex index)
            : base(key, item, camera.Name)
        {
            LeftImageIndices = new int[] { index.CameraIndex.GetImageIndexByCamera(camera) };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the base update hook with an empty body, so this node adds no reaction when its
        /// item changes.
        /// </summary>
        protected override void OnItemUpdated()
        {
        }
        #endregion
    }
}
