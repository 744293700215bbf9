using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// A logical category as the logical category service sends and takes it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "LogicalCategoryDC")]
    internal class LogicalCategoryDC
    {
        /// <summary>
        /// The category's identifier.
        /// </summary>
        [DataMember]
        public Guid CategoryID { get; set; }
    }
}
