using System.Runtime.Serialization;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// An output relay as the output relay service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "OutputRelayDC")]
    internal class OutputRelayDC
    {
        /// <summary>The relay's resource ID.</summary>
        [DataMember]
        public int OutputRelayID { get; set; }

        /// <summary>The relay's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The relay's state.</summary>
        [DataMember]
        public OutputRelayStates State { get; set; }
    }
}
