using System;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.Filters;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Defines the methods used to execute method calls against multi-site managers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("7D17942D-3E9F-4ceb-BEB2-E98414149AB4")]
    public interface IMultiSiteHelper : IDisposable
    {
        /// <summary>
        /// Allows callers of the <see cref="MultiSiteHelper"/> to modify authentication information
        /// if authentication has failed for a specific site.
        /// </summary>
        [ClientSDKEventAttribute("IMultiSiteHelper", "AuthenticationFailed", true)]
        event AuthenticationFailedEventHandler OnAuthenticationFailed;

        /// <summary>
        /// Sets the site that later multi-site calls are based on; LoginSiteID reports that site's
        /// ID. Call it before the other members. The second argument decides whether this helper
        /// takes ownership of the login site passed in. A site added through AddSite still needs
        /// PerformLogin(siteID) before multi-site operations; otherwise they return NotLoggedIn.
        /// With MultiSiteExecutionMode.SkipNotLoggedIn, dispatchers skip sites whose manager is not
        /// logged in. If credentials are rejected, OnAuthenticationFailed is raised with the site
        /// ID, so a handler can supply new ones. Without correct credentials, later helper calls
        /// throw.
        /// </summary>
        void Initialize(INextivaSite _loginSite, bool _takeLoginSiteOwnership);

        /// <summary>
        /// Gets a <see cref="NextivaSite"/> by its ID (e.g. "Site2")
        /// </summary>
        /// <param name="_siteID">The ID of the site whose details are to be obtained</param>
        /// <returns>The <see cref="NextivaSite"/> that represents the specified site.</returns>
        INextivaSite GetNextivaSite(string _siteID);
        /// <summary>
        /// Gets another site's end points by the other site ID (e.g. "Site2")
        /// </summary>
        /// <param name="_siteID">The ID of the site whose details are to be obtained</param>
        /// <returns>The end point URIs used to connect to the specified site.</returns>
        ISiteEndPoints GetSiteEndPoints(string _siteID);
        /// <summary>
        /// Gets the site id of the specified site.
        /// </summary>
        /// <param name="_nextivaSite">The site whose site id is to be obtained.</param>
        /// <returns>The site ID of the specified <see cref="NextivaSite"/></returns>
        string GetSiteID(INextivaSite _nextivaSite);

        /// <summary>
        /// Gets the site id of the login site.
        /// </summary>
        string LoginSiteID { get; }

        /// <summary>
        /// The total number of sites accessible through <see cref="MultiSiteHelper"/>.
        /// </summary>
        int SiteCount { get; }
        /// <summary>
        /// Get a list of all site IDs accessed through MultiSiteHelper.
        /// </summary>
        /// <returns>All site IDs.</returns>
        string[] GetAllSiteIDs();

        /// <summary>
        /// Create a composite execution dispatcher that will execute a manager function against all connected sites.
        /// </summary>
        /// <param name="_managerID">ID of manager from the ManagerID constants class.</param>
        /// <param name="_executionMode">Dispatcher's execution mode.</param>
        /// <returns>A new execution dispatcher.</returns>
        IExecutionDispatcher CreateExecutionDispatcher(string _managerID, MultiSiteExecutionMode _executionMode);
        /// <summary>
        /// Create a composite execution dispatcher that will execute a manager function against a subset of connected sites.
        /// </summary>
        /// <param name="_managerID">ID of manager from the ManagerID constants class.</param>
        /// <param name="_executionMode">Dispatcher's execution mode.</param>
        /// <param name="_siteIDs">Subset of all site IDs.</param>
        /// <returns>A new execution dispatcher.</returns>
        IExecutionDispatcher CreateExecutionDispatcher(string _managerID, string[] _siteIDs, MultiSiteExecutionMode _executionMode);

        /// <summary>
        /// Dispose this helper.
        /// </summary>
        void Dispose();
        
        /// <summary>
        /// Session login to the video solutions system at the site level.
        /// </summary>
        /// <param name="_siteID">The ID of the site where login will occur.</param>
        void PerformLogin(string _siteID);

        /// <summary>
        /// Session logout from the video solutions system at the site level.
        /// </summary>
        /// <param name="_siteID">The ID of the site where logout will occur.</param>
        void PerformLogout(string _siteID);

        /// <summary>
        /// Add a new site to the list of sites to connect to for multi-site operations.
        /// For any multi-site operation, NextivaException.Error.NotLoggedIn will be 
        /// returned if PerformLogin(_siteID) has not been previously called.
        /// <para></para>
        /// Example: In .NET, call this method using: 
        /// <para></para>
        /// IMultiSiteHelper multiSiteHelper = NextivaSystem.LoginSite.MultiSiteHelper;
        /// <para></para>
        /// string siteID = multiSiteHelper.AddSite("http://server.example:8080/", userName, password);
        /// </summary>
        /// <param name="_siteEndpoint">Uri of the new server to connect.  Use http or https only to specify the access point.
        /// Use only the subset of the URI that specifies the server level access point.  DO NOT specify file or 
        /// resource level Uris as they will NOT work correctly in the linked sites.</param>
        /// <param name="_userName">Login user name to be used when determining user access rights for the specified site.
        /// If the user name and password are not specified, the user will be prompted to enter them via a dialog-based interface.
        /// </param>
        /// <param name="_password">Login password associated with the login user name.
        /// If the user name and password are not specified, the user will be prompted to enter them via a dialog-based interface.
        /// </param>
        /// <returns>The ID of the added site.</returns>
        string AddSite(string _siteEndpoint, string _userName, string _password);

        /// <summary>
        /// Removes a previously added site from the list of available sites.
        /// </summary>
        /// <param name="_siteID">ID of the site to remove.</param>
        void RemoveSite(string _siteID);

        /// <summary>
        /// Determines if this multi-site helper contains the specified site.
        /// </summary>
        /// <param name="_siteID">ID of the site to check if available.</param>
        /// <returns>True if the helper already contains the specified site.</returns>
        bool ContainsSite(string _siteID);

        /// <summary>
        /// Gets or sets a value that specifies whether this MultiSiteHalper will connect to earlier version (previous to 7.1) of the servers. 
        /// </summary>
        bool ConnectToEarlierServerVersion { get; set; }
    }
}
