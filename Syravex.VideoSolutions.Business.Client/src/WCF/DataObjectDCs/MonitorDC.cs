using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// A monitor (video wall output) as the monitor manager service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "MonitorDC")]
    internal class MonitorDC
    {
        /// <summary>The monitor's resource ID.</summary>
        [DataMember]
        public int MonitorID { get; set; }

        /// <summary>The monitor's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The monitor's IntelliStream number.</summary>
        [DataMember]
        public int IntelliStreamNumber { get; set; }

        /// <summary>Whether the monitor can show cameras of other sites.</summary>
        [DataMember]
        public bool SupportsMultisite { get; set; }
    }
}
