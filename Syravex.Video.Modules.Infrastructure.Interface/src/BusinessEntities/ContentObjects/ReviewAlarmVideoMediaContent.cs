/*
 * Wraps an alarm video attachment as recorded media content. The attachment's camera, start, end
 * and seek times go to the recorded-content base with continuous playback off. The content type is
 * then switched to Alarm, and the ids are taken from the attachment. One constructor takes image
 * names from the caller; the other picks a single icon from the linked alarm's priority.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects
{
    [Serializable]
    public class ReviewAlarmVideoMediaContent : ReviewRecordedMediaContent, IReviewAlarmVideoMediaContent
    {
        private IReviewAlarmVideoAttachment m_Attachment;

        public ReviewAlarmVideoMediaContent(IReviewAlarmVideoAttachment attachment, string[] images, string[] overlayImages)
            : base(attachment.Camera, attachment.Start, attachment.End, attachment.Seek, images, overlayImages, false)
        {
            m_Attachment = attachment;
            m_ResourceId = attachment.UniquID;
            // This is set after the base constructor, which marks the content as Recorded, so
            // Alarm replaces that type.
            m_ContentType = ContentType.Alarm;
            this.ContentItemId = attachment.ResourceID;
        }

        
        #region IReviewAlarmVideoMediaContent Members

        public IReviewAlarmVideoAttachment Attachment
        {
            get { return m_Attachment; }
        }

        #endregion

        public ReviewAlarmVideoMediaContent(IReviewAlarmVideoAttachment attachment)
            : base(attachment.Camera, attachment.Start, attachment.End, attachment.Seek,false)
        {
            m_Attachment = attachment;
            m_ResourceId = attachment.UniquID;
            m_ContentType = ContentType.Alarm;
            this.ContentItemId = attachment.ResourceID;

            IReviewAlarm alarm = m_Attachment.Alarm;
            
            // Both one-element arrays are created before the alarm check. With no alarm, or with a
            // priority outside 1 to 20, both entries stay null.
            ImagesNames = new string[1];
            OverlayImagesNames = new string[1];

            if ( alarm != null)
            {
                // The bands are 1–5, 6–10, 11–15 and 16–20. For example, priority 7 passes only
                // the second test and yields Alarm_Nem_High.png for both the image and the
                // overlay.
                if (alarm.Priority > 0 && alarm.Priority < 6)
                {
                    ImagesNames[0] = "Alarm_High.png";
                    OverlayImagesNames[0] = "Alarm_High.png";
                }

                if (alarm.Priority > 5 && alarm.Priority < 11)
                {
                    ImagesNames[0] = "Alarm_Nem_High.png";
                    OverlayImagesNames[0] = "Alarm_Nem_High.png";
                }

                if (alarm.Priority > 10 && alarm.Priority < 16)
                {
                    ImagesNames[0] = "Alarm.png";
                    OverlayImagesNames[0] = "Alarm.png";
                }

                if (alarm.Priority > 15 && alarm.Priority < 21)
                {
                    ImagesNames[0] = "Alarm_Low.png";
                    OverlayImagesNames[0] = "Alarm_Low.png";
                }
            }
        }
    }
}
