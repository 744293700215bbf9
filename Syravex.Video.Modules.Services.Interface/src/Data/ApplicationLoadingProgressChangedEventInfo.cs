/*
 * Serializable payload for a loading-progress event, carrying two integer values, Precentage and
 * Total, plus a free-text Description; no value is checked here.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ApplicationLoadingProgressChangedEventInfo
    {
        [DataMember]
        public int Precentage { get; set; }

        [DataMember]
        public int Total { get; set; }

         [DataMember]
        public string Description { get; set; }
    }
}
