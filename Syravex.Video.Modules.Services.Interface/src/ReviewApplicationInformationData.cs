/*
 * Holds what the admin service's GetApplicationInformation returns: the endpoints of the
 * application, subscription and interoperable subscription services, the server addresses, the
 * culture and the log location. It derives from BasicObjectID, so it can also travel as an object
 * ID.
 */
using System.Runtime.Serialization;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewApplicationInformationData : BasicObjectID
    {
        [DataMember]    
        public string ReviewApplicationServiceEndpoint { get; set; }
        [DataMember]
        public string ReviewSubscriptionServiceEndpoint { get; set; }
        [DataMember]
        public string ReviewInteoperableSubscriptionServiceEndpoint { get; set; }
        [DataMember]
        public string[] NextivaServerAddresses { get; set; }
        [DataMember]
        public string Culture { get; set; }
        [DataMember]
        public string LogLocation { get; set; }
    }
}
