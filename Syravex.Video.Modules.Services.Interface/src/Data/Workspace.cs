/*
 * Declares the workspace and tour contracts. Workspace IDs extend to basic info carrying a name,
 * and then to full info that adds no members. It also defines name and resource-ID filters for
 * workspaces and tours.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Syravex.Video.Modules.Services.Interface.Data
{
    [KnownType(typeof(ReviewWorkspaceInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewWorkspaceBasicInfo : ReviewWorkspaceID
    {
        [DataMember]
        public string Name { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewWorkspaceFilterInfo : FilterInfo
    {
        /// <summary>
        /// Maps each workspace name to a FilterStringSearchTypeInfo. Unique dictionary keys stop a
        /// name from appearing twice, and resource IDs go in the separate list.
        /// </summary>
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> WorkspaceNames { get; set; }
        [DataMember]
        public List<string> WorkspaceResourceIDs { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewWorkspaceInfo : ReviewWorkspaceBasicInfo
    {
    }


    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TourFilterInfo : FilterInfo
    {
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> TourNames { get; set; }
        [DataMember]
        public List<string> TourResourceIDs { get; set; }    
    }
}
