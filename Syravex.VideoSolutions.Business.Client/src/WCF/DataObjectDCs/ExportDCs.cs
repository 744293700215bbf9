using System;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Business.Common;
using ExportOptions = Syravex.VideoSolutions.Business.Common.ExportOptions;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// An export job as the export service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExportJobDC")]
    internal class ExportJobDC
    {
        /// <summary>The job's resource ID.</summary>
        [DataMember]
        public int JobID { get; set; }

        /// <summary>The camera exported.</summary>
        [DataMember]
        public int CameraID { get; set; }

        /// <summary>Start of the exported range.</summary>
        [DataMember]
        public DateTime Start { get; set; }

        /// <summary>End of the exported range.</summary>
        [DataMember]
        public DateTime End { get; set; }

        /// <summary>Name of the exported file.</summary>
        [DataMember]
        public string FileName { get; set; }

        /// <summary>What the export adds besides the video.</summary>
        [DataMember]
        public ExportOptions Options { get; set; }
    }

    /// <summary>
    /// The status of an export job as the export service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExportJobStatusDC")]
    internal class ExportJobStatusDC
    {
        /// <summary>The job's resource ID.</summary>
        [DataMember]
        public int JobID { get; set; }

        /// <summary>The stage the job has reached.</summary>
        [DataMember]
        public ExportJobState State { get; set; }

        /// <summary>Percentage done of the current stage.</summary>
        [DataMember]
        public int Percentage { get; set; }

        /// <summary>Why the job failed; null unless it failed.</summary>
        [DataMember]
        public string FailureMessage { get; set; }
    }
}
