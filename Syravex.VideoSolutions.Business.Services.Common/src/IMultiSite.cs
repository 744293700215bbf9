using System;


namespace Syravex.VideoSolutions.Business.Services.Common
{
    #region Interfaces

    /// <summary>
    /// Operation for MSS data published through the next event.
    /// </summary>
    public enum MssDataOperation
    {
        /// <summary>
        /// Data has been created or updated.
        /// </summary>
        CreatedOrUpdated,

        /// <summary>
        /// Data has been deleted.
        /// </summary>
        Deleted
    };

    /// <summary>
    /// Error code for multisite errors.
    /// </summary>
    public enum MultiSiteError
    {
        /// <summary>
        /// No error occurred, this must be the first error.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The connection failed.
        /// </summary>
        ConnectionFailed = 1,

        /// <summary>
        /// The passkey is wrong (or site is already MSS member).
        /// </summary>
        WrongPasskey = 2,

        /// <summary>
        /// The versions of the two sites are incompatible.
        /// </summary>
        IncompatibleVersions = 3,

        /// <summary>
        /// This server cannot update the database.
        /// </summary>
        CannotUpdateDatabase = 4,

        /// <summary>
        /// Some parameters are invalid.
        /// </summary>
        InvalidParameters = 5,

        /// <summary>
        /// This site is not a MSS member.
        /// </summary>
        NotMssMember = 6,

        /// <summary>
        /// The specified MSS site id was not found.
        /// </summary>
        MssNotFound = 7,

        /// <summary>
        /// The opertation is refused for the specified site.
        /// </summary>
        RefusedOperation = 8,

        /// <summary>
        /// The specified site was deleted from the system.
        /// </summary>
        SiteDeleted = 9,

        /// <summary>
        /// The specified site id is invalid.
        /// </summary>
        InvalidSiteId = 10,

        /// <summary>
        /// Monitor id is above base site id.
        /// </summary>
        MonitorIdAboveBaseSiteId = 11,

        /// <summary>
        /// Specified site id already used.
        /// </summary>
        SiteIdAlreadyInUse = 12,

        /// <summary>
        /// The specified site has a version above the MSS version.
        /// </summary>
        SiteVersionAboveMSSVersion = 13,

        /// <summary>
        /// The multi-site service cannot be reached.
        /// </summary>
        ServiceNotAvailable = 14,

        /// <summary>
        /// No error (the name the control center uses for <see cref="Success"/>).
        /// </summary>
        None = Success,

        /// <summary>
        /// The connection failed (the name the control center uses for <see cref="ConnectionFailed"/>).
        /// </summary>
        CommunicationError = ConnectionFailed,

        /// <summary>
        /// This site is not a member (the name the control center uses for <see cref="NotMssMember"/>).
        /// </summary>
        NotAMember = NotMssMember,

        /// <summary>
        /// The server has no entry for this site (the name the control center uses for <see cref="MssNotFound"/>).
        /// </summary>
        MasterSiteEntryNotFound = MssNotFound,

        /// <summary>The multi-site server's configuration file could not be read.</summary>
        XmlConfigurationError = 15,

        /// <summary>A synchronization is still going on.</summary>
        SynchronizationStillInProgress = 16,

        /// <summary>The virtual matrix is still busy with the previous operation.</summary>
        VxcErrorPreviousOperationInProgress = 17,

        /// <summary>Another error.</summary>
        GenericError = 18,

        /// <summary>The multi-site server's answer could not be understood.</summary>
        InvalidResponseFromMultiSiteServer = 19,

        /// <summary>Some sites of the cluster could not be reached.</summary>
        CannotConnectSomeSlaveSitesInCluster = 20,

        // The names the control center's pages use for the same errors.
        NoError = Success,
        SUCCESS = Success,
        CONNECTIONFAILED = ConnectionFailed,
        WRONGPASSKEY = WrongPasskey,
        INCOMPATIBLEVERSIONS = IncompatibleVersions,
        IncompatibleVersion = IncompatibleVersions,
        CANNOTUPDATEDATABASE = CannotUpdateDatabase,
        UpdateFailed = CannotUpdateDatabase,
        INVALIDPARAMETERS = InvalidParameters,
        NOTMSSMEMBER = NotMssMember,
        NotAnMssMember = NotMssMember,
        NOTFOUND = MssNotFound,
        OPERATIONREFUSED = RefusedOperation,
        RELOADED = SiteDeleted,
        INVALIDSITEID = InvalidSiteId,
        MONITORIDCLASH = MonitorIdAboveBaseSiteId,
        MonitorIdGreaterBaseId = MonitorIdAboveBaseSiteId,
        SITEIDINUSE = SiteIdAlreadyInUse,
        DuplicateSiteId = SiteIdAlreadyInUse,
        DuplicateSiteNameOrID = SiteIdAlreadyInUse,
        SITEVERSIONTOOHIGH = SiteVersionAboveMSSVersion,
    };

    /// <summary>
    /// Interface to be used for event when MSS site changed (data physically changed in DB).
    /// </summary>
    [Syravex.VideoSolutions.Services.Common.EventInterface]
    public interface IMssDataChangedEvents
    {
        /// <summary>
        /// This is triggered when the multisite site data changed (as an update from this site or coming from MSS during synchronization).
        /// </summary>
        /// <param name="baseSiteId">The new MSS base site id.</param>
        /// <param name="inUse">The base site id can be ignored (not effective) when 'inUse' is false.</param>
        [Syravex.VideoSolutions.Services.Common.Topic(DisplayName = "MSS Data Changed", 
                                                 Description = "This is published when the multisite site data changed (as an update from this site or coming from MSS during synchronization).",
                                                 Path="/Syravex/VideoSolutions/Business/Services/OnMssDataChanged",
                                                 WorkflowEnabled = false)]
        void OnMssBaseSiteIdChanged(
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "BaseSiteId", 
                                                          Description = "The new MSS base site id.")] 
                int baseSiteId,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "InUse", 
                                                          Description = "The base site id can be ignored (not effective) when 'inUse' is false.")] 
                bool inUse);

        /// <summary>
        /// This is triggered when the information of a site changed.
        /// </summary>
        /// <param name="siteGuid">Unique identifier of the site.</param>
        /// <param name="siteVmId">Unique identifier of the site for the Vitrual Matrix.</param>
        /// <param name="operation">The type of operation: created/updated or deleted.</param>
        /// <param name="siteName">Name of the site.</param>
        void OnMssSiteChanged(
           [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "SiteGuid",
                                                         Description = "Unique identifier of the site.")]
                Guid siteGuid,
           [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "SiteName",
                                                         Description = "Name of the site.")]
                string siteName,
           [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "SiteVmId",
                                                         Description = "Unique identifier of the site for the Vitrual Matrix.")]
                int siteVmId,
           [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Operation",
                                                         Description = "What happened to the site (updated/created or deleted).")]
                MssDataOperation operation);

        /// <summary>
        /// This is triggered when the information of the site endpoints changed.
        /// </summary>
        /// <param name="siteGuid">The unique identifier of the site.</param>
        /// <param name="operation">The type of operation: created/updated or deleted.</param>
        void OnMssSiteEndpointsChanged(
           [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "SiteGuid",
                                                         Description = "Unique identifier of the site.")]
                Guid siteGuid,
           [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Operation",
                                                         Description = "What happened to the site endpoints (updated/created or deleted).")]
                MssDataOperation operation);
    }

    /// <summary>
    /// Interface to be used for event when MSS synchronized either automatically or manually.
    /// </summary>
    [Syravex.VideoSolutions.Services.Common.EventInterface]
    public interface IMssDataSynchronizedEvents
    {
        /// <summary>
        /// This is triggered when the multisite site synchro (auto or manual) is performed.
        /// </summary>
        /// <param name="when">Date and time (UTC) when synchro occurred.</param>
        /// <param name="changesApplied">Tells if more recent changes was synchronized or not.</param>
        /// <param name="error">Indicates the error that occurred while synchronizing.</param>
        [Syravex.VideoSolutions.Services.Common.Topic(DisplayName = "MSS Data Synchronized", 
                                                 Description = "This is published when the multisite site synchro (auto or manual) is performed.",
                                                 Path="/Syravex/VideoSolutions/Business/Services/OnMssDataSynchronized",
                                                 WorkflowEnabled = false)]
        void OnMssDataSynchronized(
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "When", 
                                                          Description = "Date and time (UTC) when synchro occurred.")] 
                DateTime when,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "changesApplied", 
                                                          Description = "Tells if more recent changes was synchronized or not.")] 
                bool changesApplied,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "error", 
                                                          Description = "Indicates the error that occurred while synchronizing.")] 
                MultiSiteError error);
    }

  
    #endregion
}
