/*
 * Immutable event data reporting a site's status: the site ID, its ReviewSiteStatus and the
 * ReviewSiteStatusReason given with it. All three are fixed at construction and exposed through
 * read-only properties.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class SiteStatusEventArgs : EventArgs
    {
        private string m_SiteID;
        private ReviewSiteStatusReason m_Reason;
        private ReviewSiteStatus m_Status;

        public SiteStatusEventArgs(string siteID, ReviewSiteStatus status, ReviewSiteStatusReason reason)
        {
            m_SiteID = siteID;
            m_Status = status;
            m_Reason = reason;
        }

        public string SiteID
        {
            get { return m_SiteID; }
        }

        public ReviewSiteStatus SiteStatus
        {
            get { return m_Status; }
        }

        public ReviewSiteStatusReason Reason
        {
            get { return m_Reason; }
        }
    }  
}
