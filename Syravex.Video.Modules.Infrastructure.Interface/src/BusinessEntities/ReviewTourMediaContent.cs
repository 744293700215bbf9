/*
 * Represents a tour as display content, built either from a tour object or from its item and site
 * ids, with an integer resource id taken from the tour or hashed from the ids. SerializedContent
 * updates the snapshot held by ReviewContent from the tour on each read and resolves the site
 * login endpoint through the sites manager service. ContentInfo builds a new TourMediaContentInfo
 * whose tour details are copied from ContentItem.
 */
using System;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using DS = Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Data;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [Serializable]
    public class ReviewTourMediaContent : ReviewContent, IReviewTourMediaContent
    {
        #region constructors

        public ReviewTourMediaContent(IReviewTour tour)
            : base(tour, ContentType.Tour)
        {
            // The tour's UniquID is used as is, with no content type added, unlike in the id-based
            // constructor.
            m_ResourceId = tour.UniquID;
        }

        public ReviewTourMediaContent(string contentItemID, string siteID)
            : base(contentItemID, siteID, ContentType.Tour)
        {
            // Example: ids "42" and "7" hash "427Tour", and the value of ContentType.Tour is then
            // added, wrapping on overflow. The enum cast and GetHashCode leave an int-backed
            // result unchanged.
            int i = (contentItemID + siteID + "Tour").GetHashCode();
            m_ResourceId = ((ContentType)(i + (int)ContentType.Tour)).GetHashCode();
        }
        #endregion

        #region Overrides from ReviewContent

        public override SerializedContent SerializedContent
        {
            get
            {
                // ContentItem must be set and must implement IDisplayable; it is read without a
                // null check, so content built from ids alone with no item fails here.
                m_SerializedContent.DisplayEventName = ((IDisplayable)ContentItem).DisplayEventName;
                m_SerializedContent.ResourceID = ContentItem.ResourceID;
                m_SerializedContent.SiteID = ContentItem.SiteID;
                m_SerializedContent.Name = ContentItem.Name;

                // Runs only while the endpoint is empty. A site that is not found, or any
                // exception (which is logged), leaves it empty so the next read retries.
                if (string.IsNullOrEmpty(m_SerializedContent.SiteEndpoint))
                {
                    try
                    {
                        ISitesManagerService siteManager = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
                        IReviewSiteInformation site = siteManager.GetSiteInformationByResourceID(ContentItem.SiteID);
                        if (site != null)
                        {
                            m_SerializedContent.SiteEndpoint = site.LoginEndpoint;
                        }
                    }
                    catch (Exception ex)
                    {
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
                TourMediaContentInfo info = new TourMediaContentInfo();
                info.ResourceID = this.ResourceId.ToString();

                // A new TourBasicInfo is filled from ContentItem on each read and shared by
                // ContentItem and Tour. info.ResourceID is the computed integer id, while the
                // inner ResourceID is the tour's own.
                TourBasicInfo t = new TourBasicInfo();
                t.ResourceID = ContentItem.ResourceID;
                t.SiteResourceID = ContentItem.SiteID;
                t.Name = ContentItem.Name;

                info.ContentItem = t;
                info.Tour = t;
                info.Name = ContentItem.Name;

                return info;
            }
        }

        #endregion

    }
}
