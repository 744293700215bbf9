/*
 * Shows a face-crop attachment as a parent node with one child per video attachment it holds. The
 * constructor sets the name as text, the UniquID as key and the face-crop icon, and only then
 * builds the children. For each entry in VideoAttachments, AddFaceCropResources adds a generic
 * ReviewTreeNode<IReviewFaceCropVideoAttachment> labelled with that entry's name. The stored
 * attachment is returned through Data and both interface members.
 */
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Interfaces = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.UIEntities
{
    class ReviewInvestigationFaceCropAttachmentTreeNode : ReviewTreeNode, IReviewItem<IReviewInvestigationFaceCropAttachment>, Interfaces.IReviewInvestigationAttachmentTreeNode
    {
        #region Constructor
        public ReviewInvestigationFaceCropAttachmentTreeNode(IReviewInvestigationFaceCropAttachment att, InvestigationImageIndex index)
            : base(att.Name, att.Name, ((IReviewObject)att.CreatedBy).Name)
        {
            m_Data = att;
            Text = att.Name;
            Key = att.UniquID.ToString();
            LeftImageIndices = new int[] { index.FaceCropAttachmentIndex };

            AddFaceCropResources(att, index);
        }
        private void AddFaceCropResources(IReviewInvestigationFaceCropAttachment att, InvestigationImageIndex index)
        {
            foreach (IReviewFaceCropVideoAttachment vAtt in att.VideoAttachments)
            {
                ReviewTreeNode faceCropTreeNode = new ReviewTreeNode<IReviewFaceCropVideoAttachment>(vAtt, vAtt.Name);
                faceCropTreeNode.LeftImageIndices = new int[] { index.FaceCropAttachmentIndex };

                // A child with a camera takes that camera's icon from the camera index. A child
                // whose Camera is null takes FixedCameraIndex instead, so a missing camera never
                // reaches GetImageIndexByCamera.
                if (vAtt.Camera != null)
                {
                    faceCropTreeNode.LeftImageIndices = new int[] { index.CameraIndex.GetImageIndexByCamera(vAtt.Camera) };
                }
                else //fixed camera
                {
                    faceCropTreeNode.LeftImageIndices = new int[] { index.CameraIndex.FixedCameraIndex };
                }

                // Children are appended in the order VideoAttachments enumerates them. An empty
                // collection leaves the node with no children.
                this.Nodes.Add(faceCropTreeNode);
            }
        }
        #endregion

        #region Selection

        IReviewInvestigationFaceCropAttachment m_Data;

        public IReviewInvestigationFaceCropAttachment Data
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
        /// This private BaseData reads through the Data property, while the explicit interface
        /// member reads the field; both return the same object.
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
