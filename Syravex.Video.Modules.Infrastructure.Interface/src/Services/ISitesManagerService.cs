/*
 * Declares the registry of sites: site groups and site information, endpoints for all sites or
 * one, the login site, connected sites, each site's system time, and credentials. Sites are added
 * by endpoint with a user name and password, either through AddSite, which returns a string, or
 * through AddSiteStartAsync alongside the AddSiteCompleted event. Connecting likewise has
 * ConnectToSite and ConnectToSiteSync, and ConnectToSiteFailed reports a LoginError.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface ISitesManagerService
    {
        // used by WorkspaceAreaService : workspace tree
        IList<IReviewSiteGroup> GetRootSiteGroups();
        IList<IReviewSiteInformation> GetAllSiteInformations();
        IReviewSiteInformation GetSiteInformationByResourceID(string siteID);
        IReviewSiteInformation GetSiteInformation();
        IReviewEndPoint[] GetAllSiteEndPoints();
        IReviewEndPoint[] GetSiteEndpoints(string siteID);
        IReviewSite GetLoginSite();
        //used by login form
        string ContainsSite(string siteAddress);
        // used by site state
        IList<IReviewSiteInformation> GetConnectedSites();
        DateTime GetSiteSystemTime(IReviewSite site);
        DateTime GetSiteSystemTime(string siteID);
        int SiteCount { get;}
        bool ContainsSiteID(string id);
        /// <summary>
        /// Credentials come back as a raw byte array rather than as strings.
        /// </summary>
        byte[] GetCredentials();
        bool IsMultiStoreSupported { get; }
        bool IsEnableAddSiteManually { get; }
        void AddSiteStartAsync(string siteEndpoint, string userName, string password);
        string AddSite(string siteEndpoint, string userName, string password);
        void RemoveSite(string siteEndpoint);
        void CancelSiteAdd(string siteid);
        void ConnectToSite(string siteId);
        void ConnectToSiteSync(string siteId);
        IReviewSite GetReviewSiteBySiteID(string siteID);
        /// <summary>
        /// This is one of two per-site limited-client checks that take a site ID; the other is
        /// IsLimitedClientBySite.
        /// </summary>
        bool IsLimitedClientAccordingToSiteID(string siteID);
        event GenericEventHandler<LoginError> ConnectToSiteFailed;
        event GenericEventHandler<string> AddSiteCompleted;
        bool IsLimitedClientBySite(string siteID);
        bool IsRemoteClientBySite(string siteID);
    }
}
