/*
 * Shows a receipt attachment as a parent node with one child per receipt video attachment. The
 * constructor sets the name as text, the UniquID as key and the receipt icon, then
 * AddReceiptResources adds a generic ReviewTreeNode<IReviewReceiptVideoAttachment> for each entry,
 * labelled with its name. The same stored attachment is returned through Data, the tree-node
 * attachment interface and the review-item base data.
 */
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Interfaces = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.UIEntities
{
    class ReviewInvestigationReceiptAttachmentTreeNode : ReviewTreeNode, IReviewItem<Interfaces.IReviewInvestigationReceiptAttachment>, Interfaces.IReviewInvestigationAttachmentTreeNode
    {
        #region Constructor
        public ReviewInvestigationReceiptAttachmentTreeNode(Interfaces.IReviewInvestigationReceiptAttachment att, InvestigationImageIndex index)
            : base(att.Name, att.Name, ((IReviewObject)att.CreatedBy).Name)
        {
            m_Data = att;
            Text = att.Name;
            Key = att.UniquID.ToString();
            LeftImageIndices = new int[] { index.ReceiptAttachmentIndex };

            AddReceiptResources(att, index);
        }
        private void AddReceiptResources(Interfaces.IReviewInvestigationReceiptAttachment att, InvestigationImageIndex index)
        {
            foreach (IReviewReceiptVideoAttachment vAtt in att.ReceiptVideoAttachments)
            {
                ReviewTreeNode receiptTreeNode = new ReviewTreeNode<IReviewReceiptVideoAttachment>(vAtt, vAtt.Name);
                // Each receipt child takes the icon of its own camera. Unlike the face-crop node,
                // there is no separate branch for a child without a camera.
                receiptTreeNode.LeftImageIndices = new int[] { index.CameraIndex.GetImageIndexByCamera(vAtt.Camera) };

                // Children follow the enumeration order of ReceiptVideoAttachments; an empty
                // collection adds none.
                this.Nodes.Add(receiptTreeNode);
            }
        }
        #endregion

        #region Selection

        Interfaces.IReviewInvestigationReceiptAttachment m_Data;

        public Interfaces.IReviewInvestigationReceiptAttachment Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        #region IReviewItem<IReviewInvestigationAttachment> Members

        Interfaces.IReviewInvestigationAttachment Interfaces.IReviewInvestigationAttachmentTreeNode.Data
        {
            get { return m_Data; }
        }

        IReviewObject BaseData
        {
            get { return Data; }
        }

        /// <summary>
        /// Reads the field directly, while the private BaseData above reads through Data; both give
        /// the same attachment.
        /// </summary>
        IReviewObject IReviewBaseItem.BaseData
        {
            get { return m_Data; }
        }

        #endregion
        #endregion // Selection
    }
}
