/*
 * Represents a review file as media content built on the base content class with type File,
 * optionally with image and overlay name arrays and a site ID. Each read of SerializedContent
 * stamps that site ID onto the base class's serialized object. ContentInfo builds a fresh
 * file-media info object that holds only the resource id. The File property reads through the base
 * ContentItem and writes the base field directly.
 */
using System;
using System.Xml.Serialization;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Services.Interface.Data;

using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewFileMediaContent : ReviewContent, IReviewFileMediaContent
    {
        #region Members
        /// <summary>
        /// Set only by the four-argument constructor; otherwise it stays null, and
        /// SerializedContent then writes null as the site ID.
        /// </summary>
        private string m_SiteID;
        #endregion

        #region Ctor
        public ReviewFileMediaContent()
            : base()
        {
        }

        public ReviewFileMediaContent(IReviewFile file, string[] images, string[] overlayImages, string siteID)
            : base(file, ContentType.File, images, overlayImages)
        {
            m_SiteID = siteID;
        }

        public ReviewFileMediaContent(IReviewFile file)
            : base(file, ContentType.File)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Copies the site ID into the serialized content on every read; a failure is logged and
        /// the stored content is returned anyway.
        /// </summary>
        public override SerializedContent SerializedContent
        {
            get
            {
                try
                {
                    // If the serialized object is null this throws, the exception is caught and
                    // logged, and the getter returns null.
                    this.m_SerializedContent.SiteID = m_SiteID;
                }
                catch (Exception _e)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, _e.ToString());
                }
                return m_SerializedContent;
            }            
        }

        public IReviewFile File
        {
            // Null when the content item is not an IReviewFile.
            get { return this.ContentItem as IReviewFile; }
            set { this.m_ContentItem = value; }
        }

        public override Syravex.Video.Modules.Services.Interface.Data.ContentInfo ContentInfo
        {
            get
            {
                Syravex.Video.Modules.Services.Interface.Data.FileMediaContentInfo data =
                    new Syravex.Video.Modules.Services.Interface.Data.FileMediaContentInfo();
                // A new info object is built on every read and carries only the resource id as
                // text, with its content item explicitly set to null.
                data.ResourceID = this.ResourceId.ToString();
                data.ContentItem = null;
                return data;
            }
        }
        #endregion
    }
}
