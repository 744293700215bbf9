/*
 * Wraps a message as a WCF fault with a string detail, passing the same text as both the fault
 * detail and the reason.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewFaultException : FaultException<string>
    {
        public ReviewFaultException(string details) : base(details, details) { }
    }
}
