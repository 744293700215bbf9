using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// What a site returns on a successful login: the session the other manager services resume,
    /// and the site's own identity.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "SessionDC")]
    internal class SessionDC
    {
        /// <summary>
        /// The session key the manager services are resumed with.
        /// </summary>
        [DataMember]
        public Guid SessionID { get; set; }

        /// <summary>
        /// The logged-in user's resource ID.
        /// </summary>
        [DataMember]
        public string UserResourceID { get; set; }

        /// <summary>
        /// The site's display name.
        /// </summary>
        [DataMember]
        public string SiteName { get; set; }
    }
}
