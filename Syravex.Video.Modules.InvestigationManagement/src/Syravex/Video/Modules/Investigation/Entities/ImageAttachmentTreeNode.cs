/*
 * Builds a tree node for an image attachment that always uses the image attachment icon from the
 * InvestigationImageIndex it is given. It overrides the item-updated hook with an empty body, so
 * no update work runs here when the attachment changes.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Windows.Forms;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.InvestigationManagement.Entities;

namespace Syravex.Video.Modules.Investigation.Entities
{
    internal class ImageAttachmentTreeNode : ReviewTreeNode<IReviewImageAttachment>
    {
        #region Constructor
        static ImageAttachmentTreeNode()
        {

        }

        public ImageAttachmentTreeNode()
        {

        }

        public ImageAttachmentTreeNode(IReviewImageAttachment item)
            : base(item)
        {

        }

        public ImageAttachmentTreeNode(IReviewImageAttachment item, string text)
            : base(item, text)
        {

        }

        public ImageAttachmentTreeNode(string key, IReviewImageAttachment item, string text, InvestigationImageIndex index)
            : base(key, item, text)
        {
            LeftImageIndices = new int[] { index.ImageAttachmentIndex };
        }
        #endregion    
    
        /// <summary>
        /// The override never calls the base method, so the base class's update handling is skipped
        /// for image nodes.
        /// </summary>
        protected override void OnItemUpdated()
        {
        }

    }
}
