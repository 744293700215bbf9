using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Review site information abstraction
    /// </summary>
    public interface IReviewSiteInformation : IReviewObject, IExtensibleObject
    {
        /// <summary>
        /// Address of the server
        /// </summary>
        IReviewAddress Address { get; }
        /// <summary>
        /// Custom info - additional information about this site
        /// </summary>
        string CustomInfo { get; }
        /// <summary>
        /// GPS Position of the server
        /// </summary>
        IReviewGpsPosition GpsPosition { get; }
        /// <summary>
        /// Site group the server belongs to
        /// </summary>
        IReviewSiteGroup SiteGroup { get; }
        /// <summary>
        /// Time zone associated with the server
        /// </summary>
        IReviewTimeZoneInformation MasterTimeZone { get; }
        /// <summary>
        /// Virtual Matrix server id (if this is Virtaul Matrix server then empty<see cref="String.Empty"/>) 
        /// </summary>
        string VirtualMatrixSiteID { get; }
        /// <summary>
        /// Server version
        /// </summary>
        Version Version { get; }
        /// <summary>
        /// Whether client is compatible with the server
        /// </summary>
        bool IsVersionCompatible { get; }
        /// <summary>
        /// Login endpoint connection string.
        /// </summary>
        string LoginEndpoint { get; set; }
    }
}
