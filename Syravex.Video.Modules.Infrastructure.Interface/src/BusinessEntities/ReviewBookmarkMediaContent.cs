/*
 * Turns a bookmark into playable recorded content. The clip runs from the bookmark time minus its
 * pre-buffer to the bookmark time plus its post-buffer, and seeks to the bookmark itself. The
 * constructor copies the bookmark's ids and marks the content as Bookmark. SerializedContent and
 * ContentInfo are rebuilt from the bookmark and the camera each time they are read.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [Serializable]
    public class ReviewBookmarkMediaContent : ReviewRecordedMediaContent, IReviewBookmarkMediaContent
    {
        private IReviewBookmark m_Bookmark;

        /// <summary>
        /// The buffers are in seconds. A bookmark at 10:00:00 with pre 30 and post 60 plays from
        /// 09:59:30 to 10:01:00 and seeks to 10:00:00.
        /// </summary>
        public ReviewBookmarkMediaContent(IReviewBookmark bookmark )
            : base(bookmark.Camera, bookmark.BookmarkDateTime.AddSeconds(-bookmark.PreBufferTime), bookmark.BookmarkDateTime.AddSeconds(bookmark.PostBufferTime), bookmark.BookmarkDateTime,false)
        {
            m_Bookmark = bookmark;
            this.m_ResourceId = bookmark.UniquID;
            this.ContentItemId = bookmark.ResourceID;
            this.ContentType = ContentType.Bookmark;
        }

        public IReviewBookmark Bookmark
        {
            get { return m_Bookmark; }
            set { m_Bookmark = value; }
        }

        /// <summary>
        /// Fills the shared serialized object with the bookmark's event name, id and name plus the
        /// content item's site. It does not call the base override, so start, end, continuous
        /// playback and site endpoint are not filled here.
        /// </summary>
        public override SerializedContent SerializedContent
        {
            get
            {
                m_SerializedContent.DisplayEventName = Bookmark.DisplayEventName;
                m_SerializedContent.ResourceID = Bookmark.ResourceID;
                m_SerializedContent.Name = Bookmark.Name;
                m_SerializedContent.SiteID = this.ContentItem.SiteID;
                return m_SerializedContent;
            }
        }

        #region IReviewContent Members

        public override Syravex.Video.Modules.Services.Interface.Data.ContentInfo ContentInfo
        {
            get
            {
                BookmarkMediaContentInfo info = new BookmarkMediaContentInfo();

                info.ResourceID = ResourceId.ToString();

                // The translator comes from the shared work item's services. The name reported is
                // the bookmark's Title, not the camera name.
                IEntityTranslatorService entityTranslatorService = ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();

                NextivaWS.CameraBasicInfo cameraData = entityTranslatorService.Translate<NextivaWS.CameraBasicInfo>(this.ContentItem as IReviewCamera);
                NextivaWS.BookmarkInfo bookmarkData = entityTranslatorService.Translate<NextivaWS.BookmarkInfo>(this.Bookmark);

                info.ContentItem = cameraData;
                info.Camera = cameraData;
                info.StartTime = this.StartTime;
                info.EndTime = this.EndTime;
                info.SeekTime = this.SeekTime;
                info.Name = Bookmark.Title;

                return info;
            }
        }
        #endregion
    }
}
