using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs
{
    /// <summary>
    /// A camera as the camera services send it: the same data contract as the client SDK's
    /// CameraDC ("CSDK_WCF"), so what the server's managers return is what the client reads.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "CameraDC")]
    internal class CameraDC
    {
        /// <summary>The camera's resource ID.</summary>
        [DataMember(Name = "CameraID")]
        public int? ObjectID { get; set; }

        /// <summary>The camera's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The camera's IntelliStream (keyboard) number.</summary>
        [DataMember]
        public int IntelliStreamNumber { get; set; }

        /// <summary>Whether the camera has PTZ.</summary>
        [DataMember]
        public bool IsPtz { get; set; }

        /// <summary>Whether an audio source is associated with the camera.</summary>
        [DataMember]
        public bool HasAudio { get; set; }

        /// <summary>Whether the camera's recorder is connected to it.</summary>
        [DataMember]
        public bool IsConnected { get; set; }

        /// <summary>Whether the camera is being recorded.</summary>
        [DataMember]
        public bool IsRecording { get; set; }
    }

    /// <summary>
    /// A camera group as the camera group services send it: the same data contract as the client
    /// SDK's CameraGroupDC ("CSDK_WCF").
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
            ObjectID = _groupID;
            ParentObjectID = _parentGroupID;
            Name = _name;
            ChildCount = _childCount;
        }

        /// <summary>The group's resource ID.</summary>
        [DataMember(Name = "GroupID")]
        public int? ObjectID { get; set; }

        /// <summary>The parent group's ID; null for a root group.</summary>
        [DataMember(Name = "ParentGroupID")]
        public int? ParentObjectID { get; set; }

        /// <summary>The group's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The number of child groups and cameras.</summary>
        [DataMember]
        public int ChildCount { get; set; }
    }
}
