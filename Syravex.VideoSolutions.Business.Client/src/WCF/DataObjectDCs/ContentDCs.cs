using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// The recorded clips of a span, as the content service sends them.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ClipContentDC")]
    internal class ClipContentDC
    {
        /// <summary>Where the video clips are; empty when there are none.</summary>
        [DataMember]
        public string Video { get; set; }

        /// <summary>Where the audio clips are; empty when there are none.</summary>
        [DataMember]
        public string Audio { get; set; }
    }

    /// <summary>
    /// The span a camera has recordings for, as the content service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "RecordingsRangeDC")]
    internal class RecordingsRangeDC
    {
        /// <summary>Start of the oldest clip.</summary>
        [DataMember]
        public DateTime OldestClipStartTime { get; set; }

        /// <summary>End of the most recent clip.</summary>
        [DataMember]
        public DateTime RecentClipEndTime { get; set; }
    }
}
