/*
 * Wraps an alarm image attachment as file media content. Both constructors copy the attachment's
 * two ids into the base content fields and mark the content type as Alarm. The first constructor
 * takes the image and overlay name arrays from the caller. The second builds one-element arrays
 * and fills them with an icon chosen from the alarm priority. The attachment and a loading-task
 * object are kept in fields and exposed through read-write properties that add no other logic.
 */
using System.Xml.Serialization;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects;

using Syravex.Video.Modules.Services.Interface.Data;

using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects
{
    /// <summary>
    /// File media content for an alarm attachment, with ContentType set to Alarm and ids taken from
    /// the attachment.
    /// </summary>
    public class ReviewAlarmFileMediaContent : ReviewFileMediaContent, IReviewAlarmFileMediaContent
    {
        /// <summary>
        /// Both constructors read their ids from this attachment only once, so replacing it later
        /// through Attachment does not update ResourceId or ContentItemId.
        /// </summary>
        private IReviewAlarmImageAttachment m_Attachment;
        /// <summary>
        /// Kept only for callers through LoadingTask; nothing in this class reads it.
        /// </summary>
        private object m_LoadingTask;
        /// <summary>
        /// The caller's arrays are stored as given, so null or empty arrays pass through unchanged.
        /// </summary>
        public ReviewAlarmFileMediaContent(IReviewAlarmImageAttachment attachment, string[] images, string[] overlayImages) 
            : base()
        {
            this.m_Attachment = attachment;
            this.m_ResourceId = attachment.UniquID;
            this.ContentItemId = attachment.ResourceID;
            base.ContentType = ContentType.Alarm;
            this.ImagesNames = images;
            this.OverlayImagesNames = overlayImages;
        }

        /// <summary>
        /// Picks one icon by alarm priority: 1-5 Alarm_High, 6-10 Alarm_Nem_High, 11-15 Alarm,
        /// 16-20 Alarm_Low. Outside 1-20 or with no alarm, both image names stay null. A null
        /// attachment throws.
        /// </summary>
        public ReviewAlarmFileMediaContent(IReviewAlarmImageAttachment attachment)
            : base()
        {
            this.m_Attachment = attachment;
            this.m_ResourceId = attachment.UniquID;
            this.ContentItemId = attachment.ResourceID;
            base.ContentType = ContentType.Alarm;
            IReviewAlarm alarm = this.m_Attachment.Alarm;
            // The arrays are created before the alarm check, so both properties are always
            // one-element arrays here and hold null when no range matches.
            this.ImagesNames = new string[1];
            this.OverlayImagesNames = new string[1];
            if (alarm != null)
            {
                // The ranges do not overlap, so at most one branch writes. For example, priority 7
                // fails the first test and passes the second, giving Alarm_Nem_High.png, while 0
                // or 21 matches no range.
                if (alarm.Priority > 0 && alarm.Priority < 6)
                {
                    this.ImagesNames[0] = "Alarm_High.png";
                    this.OverlayImagesNames[0] = "Alarm_High.png";
                }
                if (alarm.Priority > 5 && alarm.Priority < 11)
                {
                    this.ImagesNames[0] = "Alarm_Nem_High.png";
                    this.OverlayImagesNames[0] = "Alarm_Nem_High.png";
                }
                if (alarm.Priority > 10 && alarm.Priority < 16)
                {
                    this.ImagesNames[0] = "Alarm.png";
                    this.OverlayImagesNames[0] = "Alarm.png";
                }
                if (alarm.Priority > 15 && alarm.Priority < 21)
                {
                    this.ImagesNames[0] = "Alarm_Low.png";
                    this.OverlayImagesNames[0] = "Alarm_Low.png";
                }
            }
        }

        public IReviewAlarmImageAttachment Attachment 
        { 
            get { return this.m_Attachment; }
            set { this.m_Attachment = value; }
        }

        public object LoadingTask
        {
            get { return this.m_LoadingTask; }
            set { this.m_LoadingTask = value; }
        }
    }
}
