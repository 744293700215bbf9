using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// A camera group as the camera group manager service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "CameraGroupDC")]
    internal class CameraGroupDC
    {
        /// <summary>
        /// A group from its ID, its parent's ID (null for a root group), its name and its number
        /// of children.
        /// </summary>
        public CameraGroupDC(int _groupID, int? _parentGroupID, string _name, int _childCount)
        {
            GroupID = _groupID;
            ParentGroupID = _parentGroupID;
            Name = _name;
            ChildCount = _childCount;
        }

        /// <summary>The group's resource ID.</summary>
        [DataMember]
        public int GroupID { get; set; }

        /// <summary>The parent group's ID; null for a root group.</summary>
        [DataMember]
        public int? ParentGroupID { get; set; }

        /// <summary>The group's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The number of child groups and cameras.</summary>
        [DataMember]
        public int ChildCount { get; set; }
    }
}
