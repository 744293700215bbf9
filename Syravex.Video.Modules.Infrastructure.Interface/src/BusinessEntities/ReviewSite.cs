/*
 * Represents one site as a review object that holds its site information and connection settings.
 * Name is read from SiteInformation and cannot be set, and UniquID is a hash of the ResourceID
 * with "Site" appended.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewSite : ReviewObject, IReviewSite
    {
        #region Members

        private IReviewSiteInformation m_SiteInformation;
        private IReviewConnectionSettings m_ConnectionSettings;

        #endregion Members

        public ReviewSite()
        {
            // m_ExtensionData is not declared in this class; each new site starts with an empty
            // extension dictionary.
            m_ExtensionData = new Dictionary<String, Object>();
        }

        #region IReviewSite Members

        public IReviewSiteInformation SiteInformation
        {
            get { return m_SiteInformation; }
            set { m_SiteInformation = value; }
        }

        public IReviewConnectionSettings ConnectionSettings
        {
            get { return m_ConnectionSettings; }
            set { m_ConnectionSettings = value; }
        }
        /// <summary>
        /// The site's clock now, in UTC; the machine's local clock is not read as the site's
        /// master time zone.
        /// </summary>
        public DateTime SystemTime
        {
            get { return System.DateTime.UtcNow; }
        }

        #endregion IReviewSite Members

        public override string Name
        {
            get
            {
                // SiteInformation must be assigned before Name is read, because the value is taken
                // from it without a null check.
                return SiteInformation.Name;
            }
            set
            {
                // Name is read-only for a site, so any assignment throws NotSupportedException.
                throw new NotSupportedException();
            }
        }

        public override int UniquID
        {
            // A ResourceID of "7" is hashed as the string "7Site". As a hash code, two different
            // IDs can still produce the same value.
            get { return (ResourceID + "Site").GetHashCode(); }
        }
    }
}
