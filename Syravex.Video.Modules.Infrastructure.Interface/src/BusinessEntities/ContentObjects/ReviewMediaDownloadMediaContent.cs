/*
 * Represents a scheduled media download as recorded-camera content. It reuses the recorded-media
 * base with the download's camera and time window, then replaces the base's identity with the
 * download's own ids and the ScheduleRestore content type. Its SerializedContent getter always
 * asks for the recorded-camera display event and copies the time range alongside the item's name
 * and ids.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using DS = Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Data;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.Services;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects
{
    [Serializable]
    public class ReviewMediaDownloadMediaContent : ReviewRecordedMediaContent, IReviewMediaDownloadMediaContent
    {
        #region Fields
        private IReviewMediaDownload m_MediaDownload;
        #endregion

        #region Constructors

        /// <summary>
        /// mediaDownload must be non-null, because its Camera, StartTime and EndTime are read
        /// before this body runs. The fields set here overwrite any id or type the base constructor
        /// chose.
        /// </summary>
        public ReviewMediaDownloadMediaContent(IReviewMediaDownload mediaDownload)
            : base(mediaDownload.Camera, mediaDownload.StartTime, mediaDownload.EndTime, false)
        {
            m_ResourceId = mediaDownload.UniquID;
            m_MediaDownload = mediaDownload;
            m_ContentItemId = mediaDownload.ResourceID;
            m_ContentType = ContentType.ScheduleRestore;
            
        }
        #endregion

        #region Overrides from ReviewContent
        public override SerializedContent SerializedContent
        {
            get
            {
                // Unlike the other content types, this getter does no site endpoint lookup, so
                // SiteEndpoint keeps whatever value the snapshot already has. ContentItem must be
                // set, because it is read without a null check.
                m_SerializedContent.DisplayEventName = "DisplayRecordedCamera";
                m_SerializedContent.ResourceID = ContentItem.ResourceID;
                m_SerializedContent.Name = ContentItem.Name;
                m_SerializedContent.StartTime = m_StartTime;
                m_SerializedContent.EndTime = m_EndTime;
                m_SerializedContent.SiteID = ContentItem.SiteID;
                

                return m_SerializedContent;
            }
            
        }

        #endregion


        #region IReviewMediaDownloadMediaContent Members

        /// <summary>
        /// Replacing the download here leaves the resource id, content item id and the start and
        /// end times taken in the constructor unchanged.
        /// </summary>
        public IReviewMediaDownload MediaDownload
        {
            get
            {
                return m_MediaDownload;
            }
            set
            {
                m_MediaDownload = value;
            }
        }

        #endregion
    }
}
