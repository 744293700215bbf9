/*
 * Builds a tree node for a file attached to an investigation, with text and Key taken from the
 * attachment and a left icon chosen from the file's extension. When no icon is found for the
 * extension, or any step of the lookup throws, the node falls back to the generic file-attachment
 * image index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement.Entities
{
    class ReviewInvestigationFileAttachmentTreeNode : ReviewTreeNode, IReviewItem<IReviewInvestigationFileAttachment>, IReviewBaseItem, IReviewInvestigationAttachmentTreeNode
    {

        #region Member variables
        IReviewInvestigationFileAttachment m_Data;
        #endregion // Member variables

        #region Constructor
        public ReviewInvestigationFileAttachmentTreeNode(IReviewInvestigationFileAttachment att, InvestigationImageIndex index)
            : base(att.Name, new string[] {att.Name,att.CreatedBy.Name})
        {
            m_Data = att;

            Text = att.Name;
         
            Key = att.UniquID.ToString();
            try
            {

                // The extension is the text after the last dot: "scan.v2.pdf" splits to
                // {"scan","v2","pdf"} and yields "pdf"; a name with no dot is passed whole.
                string[] parts = att.FileName.Split('.');

                string extension = parts[parts.Length - 1];
                Icon icon = ReviewHelper.Instance.IconFromExtension(extension, false);

                if (icon != null)
                {
                    // A found icon is drawn as a bitmap instead of through an index into the image
                    // list.
                    LeftImage = icon.ToBitmap();

                }
                else
                    LeftImageIndices = new int[] { index.FileAttachmentIndex };
            }
            catch (Exception)
            {
                // Any failure, including a null FileName, logs an error and uses the generic file
                // index, so the node still gets an icon.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "");
                LeftImageIndices = new int[] { index.FileAttachmentIndex };
            }
          }
        #endregion // Constructor

         #region Public Properties
        /// <summary>
        /// Setting a new attachment does not refresh Text, Key or the icon.
        /// </summary>
        public IReviewInvestigationFileAttachment Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        #endregion // Public Properties

        #region IReviewInvestigationAttachmentTreeNode Members

        IReviewInvestigationAttachment IReviewInvestigationAttachmentTreeNode.Data
        {
            get { return m_Data; }
        }

        #endregion

        #region Private Properties
        
        IReviewObject BaseData
        {
            get { return Data; }
        }
       

        #endregion
        #region IReviewBaseItem Members

        IReviewObject IReviewBaseItem.BaseData
        {
            get { return m_Data; }
        }

        #endregion
    }
}
