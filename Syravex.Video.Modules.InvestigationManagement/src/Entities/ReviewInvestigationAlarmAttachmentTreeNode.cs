/*
 * Builds a tree node for an alarm that was attached to an investigation, and fills it with one
 * child node per file, image or video attachment of that alarm. The constructor sets the node's
 * text, adds the children through AddAlarmResources, sets Key from the attachment's UniquID and
 * then picks the left icon from the alarm's priority band. The same priority bands drive
 * GetVideoImages and GetVideoOverlayImages, which give video children their image names. Data and
 * both explicit interface properties return the same attachment object.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Investigation.Entities;

namespace Syravex.Video.Modules.InvestigationManagement.Entities
{
    public class ReviewInvestigationAlarmAttachmentTreeNode : ReviewTreeNode, IReviewItem<IReviewInvestigationAlarmAttachment>, IReviewBaseItem, IReviewInvestigationAttachmentTreeNode
    {

        #region Member variables
        /// <summary>
        /// The attachment this node shows; Data and the two explicit interface properties all
        /// return this one object.
        /// </summary>
        IReviewInvestigationAlarmAttachment m_Data;
        #endregion
        #region Constructor
        public ReviewInvestigationAlarmAttachmentTreeNode(IReviewInvestigationAlarmAttachment att, InvestigationImageIndex index)
            : base(att.Name, new string[] { att.Name, att.CreatedBy.Name })
        {

            m_Data = att;
           
            // Newlines in the name become spaces so a multi-line name shows on one row, e.g.
            // "Door\nAlarm" becomes "Door Alarm"; a null or empty name is used unchanged because
            // Replace cannot be called on null.
            if (!string.IsNullOrEmpty(att.Name))
                Text = att.Name.Replace('\n',' ');
            else
                Text = att.Name;

            
            
            // Children are added before Key and the icon are set; a failure inside is only logged
            // there, so the constructor still goes on.
            AddAlarmResources(att.Alarm, index);
            // The band checks below map priority 1–5, 6–10, 11–15 and 16–20 to the critical, high,
            // medium and low alarm icon; priority 7, for example, fails the first test, passes the
            // second and gets HighAlarmAttachmentIndex, while 0 or 21 match no band and
            // LeftImageIndices is not assigned here.
            Key = att.UniquID.ToString();

            //CRITICAL PRIORITY: 1-5, HIGH PRIORITY: 6-10, MEDIUM PRIORITY: 11-15, LOW PRIORITY: 16-20
            if (att.Alarm.Priority > 0 && att.Alarm.Priority < 6)
                LeftImageIndices = new int[] { index.CriticalAlarmAttachmentIndex };
            else if (att.Alarm.Priority > 5 && att.Alarm.Priority < 11)
                LeftImageIndices = new int[] { index.HighAlarmAttachmentIndex };
            else if (att.Alarm.Priority > 10 && att.Alarm.Priority < 16)
                LeftImageIndices = new int[] { index.MediumAlarmAttachmentIndex };
            else if (att.Alarm.Priority > 15 && att.Alarm.Priority < 21)
                LeftImageIndices = new int[] { index.LowAlarmAttachmentIndex };

        }


        /// <summary>
        /// Adds one child per attachment of the alarm, in list order. A null Attachments list adds
        /// nothing; an exception ends the loop and is only logged, so children added before it stay
        /// in place.
        /// </summary>
        public void AddAlarmResources(IReviewAlarm alarm, InvestigationImageIndex index)
        {
            try
            {
                if (alarm.Attachments != null)
                {
                    foreach (IReviewAttachment att in alarm.Attachments)
                    {
                        // This plain empty node is kept, and still added below, when the
                        // attachment matches none of the three interfaces. The checks run in
                        // sequence, so if several match, file wins over image and image wins over
                        // video.
                        ReviewTreeNode attachmentNode = new ReviewTreeNode();
                        if (att is IReviewAlarmVideoAttachment)
                        {
                            IReviewAlarmVideoAttachment videoAttachment = (IReviewAlarmVideoAttachment)att;
                            // Video image names follow the alarm's priority; for a priority
                            // outside 1–20 both helpers return null.
                            videoAttachment.ImagesNames = GetVideoImages(alarm);
                            videoAttachment.OverlayImagesNames = GetVideoOverlayImages(alarm);
                            attachmentNode = new VideoAttachmentTreeNode(videoAttachment.UniquID.ToString(), videoAttachment, videoAttachment.Camera, index);


                        
                        }

                        if (att is IReviewAlarmImageAttachment)
                        {

                            IReviewAlarmImageAttachment imageAttachment = att as IReviewAlarmImageAttachment;
                            attachmentNode = new ImageAttachmentTreeNode(imageAttachment.UniquID.ToString(), imageAttachment, imageAttachment.Description, index);

                            // Image and file children get a fixed pair of names whatever the
                            // alarm's priority.
                            imageAttachment.ImagesNames = new string[] { "ImageTree.png", "InvestigationTile.png" };
                            imageAttachment.OverlayImagesNames = new string[] { "ImageTree.png", "InvestigationTileOverlay.png" };
                        }
                        if (att is IReviewFileAttachment)
                        {
                            IReviewFileAttachment fileAttachment = att as IReviewFileAttachment;
                            attachmentNode = new FileAttachmentTreeNode(fileAttachment.UniquID.ToString(), fileAttachment, fileAttachment.FileName, index);
                            fileAttachment.ImagesNames = new string[] { "ImageTree.png", "InvestigationTile.png" };
                            fileAttachment.OverlayImagesNames = new string[] { "ImageTree.png", "InvestigationTileOverlay.png" };
                        }

                        this.Nodes.Add(attachmentNode);

                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Returns a pair whose first name follows the same priority bands as the constructor and
        /// whose second is always the tile image; e.g. priority 12 fails the first two tests and
        /// returns the "Alarm.png" pair. Priority 0, a negative value or anything above 20 returns
        /// null.
        /// </summary>
        private string[] GetVideoImages(IReviewAlarm alarm)
        {
            //CRITICAL PRIORITY: 1-5, HIGH PRIORITY: 6-10, MEDIUM PRIORITY: 11-15, LOW PRIORITY: 16-20
            if (alarm.Priority > 0 && alarm.Priority < 6)
                return new string[] { "Alarm_High.png", "InvestigationTile.png" };
            if (alarm.Priority > 5 && alarm.Priority < 11)
                return new string[] { "Alarm_Nem_High.png", "InvestigationTile.png" };
            if (alarm.Priority > 10 && alarm.Priority < 16)
                return new string[] { "Alarm.png", "InvestigationTile.png" };
            if (alarm.Priority > 15 && alarm.Priority < 21)
                return new string[] { "Alarm_Low.png", "InvestigationTile.png" };
            return null;
        }
        /// <summary>
        /// Same bands as GetVideoImages, but the second name is the overlay tile.
        /// </summary>
        private string[] GetVideoOverlayImages(IReviewAlarm alarm)
        {
            //CRITICAL PRIORITY: 1-5, HIGH PRIORITY: 6-10, MEDIUM PRIORITY: 11-15, LOW PRIORITY: 16-20
            if (alarm.Priority > 0 && alarm.Priority < 6)
                return new string[] { "Alarm_High.png", "InvestigationTileOverlay.png" };
            if (alarm.Priority > 5 && alarm.Priority < 11)
                return new string[] { "Alarm_Nem_High.png", "InvestigationTileOverlay.png" };
            if (alarm.Priority > 10 && alarm.Priority < 16)
                return new string[] { "Alarm.png", "InvestigationTileOverlay.png" };
            if (alarm.Priority > 15 && alarm.Priority < 21)
                return new string[] { "Alarm_Low.png", "InvestigationTileOverlay.png" };
            return null;
        }




        
        #endregion

        #region Public Properties
        /// <summary>
        /// Replacing the attachment here does not rebuild Text, Key, the icon or the children,
        /// which all came from the constructor's attachment.
        /// </summary>
        public IReviewInvestigationAlarmAttachment Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        #endregion        
     
        #region IReviewInvestigationAttachmentTreeNode Members

        IReviewInvestigationAttachment IReviewInvestigationAttachmentTreeNode.Data
        {
            get { return m_Data; }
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
