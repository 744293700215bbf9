/*
 * Builds a tree node for a file attachment whose icon comes from the system icon for the file's
 * extension. When no icon is found, or the lookup throws, the node falls back to the generic file
 * attachment index from the InvestigationImageIndex it is given.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Windows.Forms;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using System.Diagnostics;

namespace Syravex.Video.Modules.Investigation.Entities
{
    internal class FileAttachmentTreeNode : ReviewTreeNode<IReviewFileAttachment>
    {
        #region Constructor
        static FileAttachmentTreeNode()
        {

        }

        public FileAttachmentTreeNode()
        {

        }

        public FileAttachmentTreeNode(IReviewFileAttachment item)
            : base(item)
        {

        }

        public FileAttachmentTreeNode(IReviewFileAttachment item, string text)
            : base(item, text)
        {

        }

        public FileAttachmentTreeNode(string key, IReviewFileAttachment item, string text, InvestigationImageIndex index)
            : base(key, item, text)
        {
            try
            {
                // The extension is the text after the last dot: "clip.final.avi" gives "avi", and
                // a name with no dot gives the whole name.
                string[] sItems = item.FileName.Split('.');
                string fileExtension = sItems[sItems.Length - 1];
                Icon attachmentIcon = ReviewHelper.Instance.IconFromExtension(fileExtension, false);
                // A found icon is converted to a bitmap and set directly, and the image-list index
                // is used only as the fallback.
                if (attachmentIcon != null)
                    LeftImage = attachmentIcon.ToBitmap();
                else
                    LeftImageIndices = new int[] { index.FileAttachmentIndex };
            }
            catch (Exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "");
                LeftImageIndices = new int[] { index.FileAttachmentIndex };
            }
        }
        #endregion        

    }
}
