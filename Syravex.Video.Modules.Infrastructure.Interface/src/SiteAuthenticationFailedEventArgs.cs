/*
 * Event data for a failed sign-in to a site. It holds the site's information and the LoginError
 * describing the failure, both set once in the constructor and exposed read-only.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class SiteAuthenticationFailedEventArgs : EventArgs
    {
        private IReviewSiteInformation m_Site;
        private LoginError m_LoginError;

        public SiteAuthenticationFailedEventArgs(IReviewSiteInformation site, LoginError loginError)
        {
            m_Site = site;
            m_LoginError= loginError;
        }

        public IReviewSiteInformation Site { get { return m_Site; } }

        public LoginError LoginFailure { get { return m_LoginError; } }
    }
}
