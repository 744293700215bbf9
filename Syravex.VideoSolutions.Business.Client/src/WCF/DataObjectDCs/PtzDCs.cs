using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// A preset or pattern stored on a PTZ camera, as the PTZ service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PtzItemDC")]
    internal class PtzItemDC
    {
        /// <summary>The item's number on the camera.</summary>
        [DataMember]
        public int Number { get; set; }

        /// <summary>The item's name.</summary>
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// A pan/tilt/zoom position, as the PTZ service sends and takes it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PtzPositionDC")]
    internal class PtzPositionDC
    {
        /// <summary>Pan.</summary>
        [DataMember]
        public double Pan { get; set; }

        /// <summary>Tilt.</summary>
        [DataMember]
        public double Tilt { get; set; }

        /// <summary>Zoom.</summary>
        [DataMember]
        public double Zoom { get; set; }
    }

    /// <summary>
    /// Who controls a PTZ camera, as the PTZ service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PtzStatusDC")]
    internal class PtzStatusDC
    {
        /// <summary>True when a user holds the camera's lock.</summary>
        [DataMember]
        public bool IsLocked { get; set; }

        /// <summary>Resource ID of the controlling user; null when none.</summary>
        [DataMember]
        public string MemberResourceID { get; set; }

        /// <summary>Login of the controlling user; null when none.</summary>
        [DataMember]
        public string MemberLogin { get; set; }

        /// <summary>PTZ priority of the controlling user.</summary>
        [DataMember]
        public int Priority { get; set; }
    }

    /// <summary>
    /// What a PTZ command returns; only the member the command names is set.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PtzResultDC")]
    internal class PtzResultDC
    {
        /// <summary>A count, or a capabilities value.</summary>
        [DataMember]
        public int Value { get; set; }

        /// <summary>The presets or patterns.</summary>
        [DataMember]
        public PtzItemDC[] Items { get; set; }

        /// <summary>The preset or pattern saved.</summary>
        [DataMember]
        public PtzItemDC Item { get; set; }

        /// <summary>The camera's position.</summary>
        [DataMember]
        public PtzPositionDC Position { get; set; }

        /// <summary>Who controls the camera.</summary>
        [DataMember]
        public PtzStatusDC Status { get; set; }
    }
}
