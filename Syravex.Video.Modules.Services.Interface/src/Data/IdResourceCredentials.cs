/*
 * Credentials subtype carrying two serialized token strings, IdToken and ResourceToken;
 * Credentials declares it as a known type.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using Syravex.Video.Modules.Services.Interface;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class IdResourceCredentials : Credentials
    {
        [DataMember]
        public string IdToken { get; set; }

        [DataMember]
        public string ResourceToken { get; set; }
    }
}
