/*
 * Carries the login input for the review application: a server address, a username and password, a
 * Credentials object, a locale, a screen location as a PointInfo, and a token file path. Every
 * property is a DataMember.
 */
using System.Runtime.Serialization;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class LoginData
    {
        [DataMember]
        public string NextivaServerAddress { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public Credentials Credentials { get; set; }
        [DataMember]
        public string Locale { get; set; }
        [DataMember]
        public PointInfo Location { get; set; }
        [DataMember]
        public string CompassTokenFile { get; set; }
    }
}
