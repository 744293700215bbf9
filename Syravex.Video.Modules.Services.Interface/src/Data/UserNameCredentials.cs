/*
 * Credentials subtype carrying a user name and a password as plain string data members;
 * Credentials declares it as a known type.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using Syravex.Video.Modules.Services.Interface;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]

    public class UserNameCredentials : Credentials
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
