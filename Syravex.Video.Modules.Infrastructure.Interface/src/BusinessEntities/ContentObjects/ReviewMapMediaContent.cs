/*
 * Wraps a map as display content, built either from a map object or from just its item and site
 * ids, and gives it an integer resource id derived from those inputs. The SerializedContent getter
 * refreshes the snapshot object held by ReviewContent from the map on every read and fills in the
 * site's login endpoint through the sites manager service until one is found. ContentInfo builds a
 * fresh MapContentInfo each time. Both rely on state set up by ReviewContent: ContentItem,
 * m_SerializedContent and ResourceId.
 */
using System;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using DS = Syravex.Video.Modules.Services.Interface.Data;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects;
using Syravex.Video.Modules.Services.Interface.Data;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects
{
    [Serializable]
    public class ReviewMapMediaContent : ReviewContent, IReviewMapContent
    {
        #region Constructors

        /// <summary>
        /// The base is always given ContentType.Map; the contentType argument only feeds into the
        /// resource id. Example: a map with UniquID 100 and a content type whose numeric value is 3
        /// gives 103, which the enum cast and GetHashCode leave unchanged for an int-backed enum.
        /// The addition wraps silently on overflow in C#'s default unchecked context.
        /// </summary>
        public ReviewMapMediaContent(IReviewMap map, ContentType contentType)
            : base(map, ContentType.Map)
        {
            m_ResourceId = ((ContentType)(map.UniquID + (int)contentType)).GetHashCode();
        }

        public ReviewMapMediaContent(string contentItemID, string siteID, ContentType contentType)
            : base(contentItemID, siteID, contentType)
        {
            // Used when only ids are known. Example: ids "42" and "7" hash the text "427Map", and
            // the content type's value is then added as in the other constructor. A null id or
            // site id concatenates as empty text rather than throwing.
            int i = (contentItemID + siteID + "Map").GetHashCode();
            m_ResourceId = ((ContentType)(i + (int)contentType)).GetHashCode();
        }
        #endregion

        #region Overrides from ReviewContent
        /// <summary>
        /// Returns the same m_SerializedContent instance on every read, updated in place, so
        /// callers holding an earlier result also see later changes.
        /// </summary>
        public override SerializedContent SerializedContent
        {
            get
            {
                // Without a ContentItem, as after construction from ids, the display fields keep
                // whatever they already hold. When one is present it must also implement
                // IDisplayable, or the cast throws.
                if (ContentItem != null)
                {
                    m_SerializedContent.DisplayEventName = ((IDisplayable)ContentItem).DisplayEventName;
                    m_SerializedContent.ResourceID = ContentItem.ResourceID;
                    m_SerializedContent.Name = ContentItem.Name;
                    m_SerializedContent.SiteID = ContentItem.SiteID;
                }

                // The lookup runs only while SiteEndpoint is null or empty, so it happens once
                // after it succeeds. It uses the snapshot's SiteID, which may have just been
                // copied from ContentItem.
                if (string.IsNullOrEmpty(m_SerializedContent.SiteEndpoint))
                {
                    try
                    {
                        ISitesManagerService siteManager = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
                        IReviewSiteInformation site = siteManager.GetSiteInformationByResourceID(m_SerializedContent.SiteID);
                        // A site that is not found leaves the endpoint empty, so the next read
                        // tries again.
                        if (site != null)
                        {
                            m_SerializedContent.SiteEndpoint = site.LoginEndpoint;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a missing service, is logged and swallowed; the
                        // endpoint stays empty and is retried on the next read.
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                    }

                }

                return m_SerializedContent;
            }
        }
        public override ContentInfo ContentInfo
        {
            get
            {
                MapContentInfo info = new MapContentInfo();
                info.ResourceID = this.ResourceId.ToString();
                // ResourceID is the computed integer id as text, not the map's own ResourceID.
                // Name falls back to empty when no map object is attached.
                info.Name = ContentItem != null ? ContentItem.Name : string.Empty; 
                return info;
            }
        }
        #endregion
    }
}
