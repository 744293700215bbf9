/*
 * Builds a tree node for an investigation video attachment, keyed by the attachment's UniquID and
 * showing its name. The icon depends on the attachment's position. A null position takes the icon
 * of the attachment's camera from the camera index. Any other position takes the digital preset
 * icon. The second constructor runs the first one completely and then replaces that icon with the
 * index the caller gives. Data, BaseData and the explicit attachment member all return the same
 * stored attachment.
 */
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Interfaces = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.Entities
{
    class ReviewInvestigationVideoAttachmentTreeNode : ReviewTreeNode, IReviewItem<IReviewInvestigationVideoAttachment>, Interfaces.IReviewInvestigationAttachmentTreeNode
    {
        #region Constructor
        public ReviewInvestigationVideoAttachmentTreeNode(IReviewInvestigationVideoAttachment att, InvestigationImageIndex index)
            : base(att.Name,att.Name, att.CreatedBy.Name)
        {
            m_Data = att;
            Text = att.Name;
            Key = att.UniquID.ToString();
            // Only the null-object position class disables the node. A position that is plain null
            // is not of that type, so such a node stays enabled and gets the camera icon below.
            Enabled = !(att.Position is NullReviewDigitalPtzPosition);
            int inx = (null == att.Position ? index.CameraIndex.GetImageIndexByCamera(att.Camera) : index.DigitalPresetIndex);
            LeftImageIndices = new int[] { inx };
        }
        public ReviewInvestigationVideoAttachmentTreeNode(IReviewInvestigationVideoAttachment att, InvestigationImageIndex index, int imgInx)
            : this(att, index)
        {
            LeftImageIndices = new int[] { imgInx };
        }

        #endregion

        #region Selection

        IReviewInvestigationVideoAttachment m_Data;

        public IReviewInvestigationVideoAttachment Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        #region IReviewItem<IReviewInvestigationAttachment> Members

        public IReviewObject BaseData
        {
            get { return m_Data; }
        }
        Interfaces.IReviewInvestigationAttachment Interfaces.IReviewInvestigationAttachmentTreeNode.Data
        {
            get { return m_Data; }
        }

        #endregion
        #endregion // Selection


    }
}
