using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Represents the way the time should be displayed
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum TimeZoneMode
    {
        /// <summary>
        /// Display time according to default settings
        /// </summary>
        [EnumMember]
        Default = 0,

        /// <summary>
        /// Display time according to workstation settings
        /// </summary>
        [EnumMember]
        Workstation = 1,             

        /// <summary>
        /// Display time according to site recorder settings
        /// </summary>
        [EnumMember]
        Site = 2,                        

        /// <summary>
        /// Display time in UTC
        /// </summary>
        [EnumMember]
        UTC = 3,

        /// <summary>
        /// Display time in the local time of the client
        /// </summary>
        [EnumMember]
        Local = 4,

        /// <summary>
        /// The recorded module's name for the site recorder's time
        /// </summary>
        Server = Site,
    }
}
