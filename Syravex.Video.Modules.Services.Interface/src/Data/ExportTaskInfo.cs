/*
 * Extends the task base with one serialized export request; the resource ID and status come from
 * the TaskInfo constructor.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    /// <summary>
    /// Task carrying the export request it runs.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ExportTaskInfo : TaskInfo
    {
        /// <summary>
        /// Defaults to null until a caller sets it.
        /// </summary>
        [DataMember]
        public ReviewExportInfo ExportInfo { get; set; }
    }
}
