/*
 * Declares a WCF contract for the sites known to the application: reading the login site, all
 * sites and a site's endpoint strings, and adding or removing a site.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface ISiteServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        NextivaWS.SiteInfo GetLoginSite();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        IList<NextivaWS.SiteInfo> GetAllSitesInformation();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        String[] GetSiteEndpoints(NextivaWS.SiteID siteID);

        /// <summary>
        /// AddSite returns a TaskInfo rather than site data, while RemoveSite returns nothing.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.TaskInfo AddSite(String siteEndPoint, Credentials credentials);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void RemoveSite(NextivaWS.SiteID site);
    }
}
