/*
 * Adds a dwell time and a workspace array to the basic guard tour info, both sent as data contract
 * members.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewGuardTourInfo : ReviewGuardTourBasicInfo
    {
        /// <summary>
        /// Dwell time between the tour's workspaces.
        /// </summary>
        [DataMember]
        public int DwellTime { get; set; }

        /// <summary>
        /// Defaults to null until set; the serializer keeps the order of the array as given.
        /// </summary>
        [DataMember]
        public WorkspaceID[] Workspaces { get; set; }
    }
}
