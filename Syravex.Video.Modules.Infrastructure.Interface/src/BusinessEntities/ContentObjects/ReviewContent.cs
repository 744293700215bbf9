/*
 * Wraps a reviewable item together with its content type, image names and site and task
 * identifiers, and derives a numeric ResourceId from the item and the type. The constructors that
 * take an IReviewObject, and the ContentItem setter, compute ResourceId and ContentItemId only
 * when the item has a non-empty ResourceID. The constructors that take strings set ContentItemId
 * and SiteItemID directly and leave ResourceId at 0. Binary serialization keeps only ContentItemId
 * and ContentType, so every other field comes back at its default. Subclasses replace
 * SerializedContent and ContentInfo, which return null here.
 */
using System;
using System.Text;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Runtime.Serialization;
using System.Drawing;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects
{
    [Serializable]
    public class ReviewContent : IReviewContent, ISerializable
    {
        protected int m_ResourceId;
        protected IReviewObject m_ContentItem;
        protected string m_ContentItemId;
        protected ContentType m_ContentType;
        protected System.Drawing.Image m_Image;
        protected string[] m_ImagesNames;
        protected string[] m_OverlayImagesNames;
        protected string m_SiteItemID;
        protected string m_ContentTaskID;
        /// <summary>
        /// Nothing in this class reads this instance; the SerializedContent property returns null.
        /// </summary>
        protected SerializedContent m_SerializedContent = new SerializedContent();

        public ReviewContent()
        {
        }
        public ReviewContent(IReviewObject content, ContentType contentType)
        {
            m_ContentItem = content;
            // The content type must be stored before GetResourceID runs, because the hash depends
            // on it.
            m_ContentType = contentType;
            // With a null item or an empty ResourceID, ResourceId stays 0 and ContentItemId stays
            // null.
            if (m_ContentItem != null && !string.IsNullOrEmpty(m_ContentItem.ResourceID))
            {
                m_ResourceId = GetResourceID();
                m_ContentItemId = m_ContentItem.ResourceID;
            }
        }
        public ReviewContent(IReviewObject content, ContentType contentType, string[] images, string[] overlayImages)
            :this(content,contentType)
        {
            m_ImagesNames = images;
            m_OverlayImagesNames = overlayImages;
        }
        /// <summary>
        /// ResourceId is never computed here, because no IReviewObject is supplied, so it stays 0.
        /// </summary>
        public ReviewContent(string contentItemID, string siteItemID, ContentType contentType, string[] images, string[] overlayImages)
        {
            m_ContentType = contentType;
            m_ImagesNames = images;
            m_OverlayImagesNames = overlayImages;
                        
            m_ContentItemId = contentItemID;
            m_SiteItemID = siteItemID;
        }

        public ReviewContent(string contentItemID, string siteItemID, ContentType contentType)
        {
            m_ContentType = contentType;
            m_ContentItemId = contentItemID;
            m_SiteItemID = siteItemID;
        }
        #region IReviewContent Members

        public int ResourceId
        {
            get
            {
                return m_ResourceId;
            }
            protected set
            {
                m_ResourceId = value;
            }
        }

        public IReviewObject ContentItem
        {
            get
            {
                return m_ContentItem;
            }
            // When the new item is null or has an empty ResourceID, the previous ResourceId and
            // ContentItemId are kept rather than cleared.
            set
            {
                m_ContentItem = value;
                if (m_ContentItem != null && !string.IsNullOrEmpty(m_ContentItem.ResourceID))
                {
                    m_ResourceId = GetResourceID();
                    m_ContentItemId = m_ContentItem.ResourceID;
                }
            }
        }

        /// <summary>
        /// Adds the item's UniquID to the numeric content type and hashes the result, so the item
        /// and its type together decide the id. The method assumes m_ContentItem is not null; both
        /// callers check that first.
        /// </summary>
        protected virtual int GetResourceID()
        {
            return (m_ContentItem.UniquID + (int)m_ContentType).GetHashCode();
        }

        protected ContentType ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        public string ContentItemId
        {
            get
            {
                return m_ContentItemId;
            }
            protected set
            {
                m_ContentItemId = value;
            }
        }

        public string SiteItemID
        {
            get
            {
                return m_SiteItemID;
            }
            protected set
            {
                m_SiteItemID = value;
            }
        }

        public string[] OverlayImagesNames
        {
            get { return m_OverlayImagesNames; }
            set { m_OverlayImagesNames = value; }
        }

        public string[] ImagesNames
        {
            get { return m_ImagesNames; }
            set { m_ImagesNames = value; }
        }

        public System.Drawing.Image[] OverlayImages { get; set; }

        public Image[] Images { get; set; }

        public string Caption { get; set; }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Deserialization restores only the two values written by GetObjectData. The item, images,
        /// site and task fields are left null, and ResourceId is left 0.
        /// </summary>
        public ReviewContent(SerializationInfo info, StreamingContext context)
        {
            m_ContentItemId = info.GetString("ContentItemId");
            m_ContentType = (ContentType)info.GetValue("ContentType", typeof(ContentType));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ContentItemId", m_ContentItemId);
            info.AddValue("ContentType", m_ContentType);
        }

        #endregion

        #region IReviewContent Members

        /// <summary>
        /// Returns null in this class; a subclass that has serialized content overrides it.
        /// </summary>
        public virtual SerializedContent SerializedContent
        {
            get { return null; }
        }

        #endregion

        #region IReviewContent Members

        public string ContentTaskID
        {
            get
            {
                return m_ContentTaskID;
            }
            set
            {
                m_ContentTaskID = value;
            }
        }

        /// <summary>
        /// Returns null in this class; derived content types supply their own ContentInfo.
        /// </summary>
        public virtual ContentInfo ContentInfo
        {
            get { return null; }
        }

        #endregion
    }
}
