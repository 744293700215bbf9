using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Server.WCF.Filters
{
    /// <summary>
    /// Which bookmarks to return: those on the given cameras within the given times, at most
    /// <see cref="MaximumNumberOfReturnedObjects"/> of them.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "BookmarkFilter")]
    internal class BookmarkFilter
    {
        /// <summary>The resource IDs of the cameras; null or empty for every camera.</summary>
        [DataMember]
        public List<string> CameraResourceIDs { get; set; }

        /// <summary>The earliest bookmarked time; null for no bound.</summary>
        [DataMember]
        public DateTime? StartTime { get; set; }

        /// <summary>The latest bookmarked time; null for no bound.</summary>
        [DataMember]
        public DateTime? EndTime { get; set; }

        /// <summary>The most bookmarks to return; 0 for no limit.</summary>
        [DataMember]
        public int MaximumNumberOfReturnedObjects { get; set; }
    }
}
