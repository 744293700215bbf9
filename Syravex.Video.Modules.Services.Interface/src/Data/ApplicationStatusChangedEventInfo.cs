/*
 * Serializable event payload holding only the new ApplicationStatus value reported by a status
 * change.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ApplicationStatusChangedEventInfo
    {
        [DataMember]
        public ApplicationStatus Status { get; set; }
    }
}
