/*
 * Credentials subtype carrying one serialized Token string; Credentials lists it as a known type,
 * so it can travel where Credentials is declared.
 */
namespace Syravex.Video.Modules.Services.Interface
{
    using System.Runtime.Serialization;

    using Syravex.Video.Modules.Services.Interface.Data;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class CustomCredentials : Credentials
    {
        [DataMember]
        public string Token { get; set; }
    }
}
