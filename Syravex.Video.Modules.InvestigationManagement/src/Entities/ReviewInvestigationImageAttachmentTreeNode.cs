/*
 * Wraps one investigation image attachment as a tree node. The constructor passes the attachment
 * name twice and its creator's name to the base constructor. It shows the attachment name as text,
 * keys the node by the attachment's UniquID and always uses the shared image-attachment icon from
 * the index. The stored attachment is then returned through the typed Data property, the tree-node
 * attachment interface and the review-item base data.
 */
using Syncfusion.Windows.Forms.Tools;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Interfaces = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.Entities
{
    class ReviewInvestigationImageAttachmentTreeNode : ReviewTreeNode, IReviewItem<IReviewInvestigationImageAttachment>, Interfaces.IReviewInvestigationAttachmentTreeNode
    {
        #region Constructor
        public ReviewInvestigationImageAttachmentTreeNode(IReviewInvestigationImageAttachment att, InvestigationImageIndex index)
            : base(att.Name, att.Name, att.CreatedBy.Name)
        {
            m_Data = att;
            Text = att.Name;
            Key = att.UniquID.ToString();
            LeftImageIndices = new int[] { index.ImageAttachmentIndex };
        }
        #endregion

        #region Selection

        IReviewInvestigationImageAttachment m_Data;

        public IReviewInvestigationImageAttachment Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        #region IReviewItem<IReviewInvestigationAttachment> Members

        Interfaces.IReviewInvestigationAttachment Interfaces.IReviewInvestigationAttachmentTreeNode.Data
        {
            get { return m_Data; }
        }

        /// <summary>
        /// This private BaseData reads through Data rather than the field, so it also follows any
        /// later assignment to Data.
        /// </summary>
        IReviewObject BaseData
        {
            get { return Data; }
        }

        IReviewObject IReviewBaseItem.BaseData
        {
            get { return m_Data; }
        }

        #endregion
        #endregion // Selection
    }
}
