using System.Runtime.Serialization;
namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Mode of operation of Application (login/logout)
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum ApplicationStatus
    {
        /// <summary>
        /// Unknown application status
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Application is initializing
        /// </summary>
        [EnumMember]
        Initialize,

        /// <summary>
        /// Application is now for use in login state
        /// </summary>
        [EnumMember]
        Login,

        /// <summary>
        /// Application is now for use in logout state
        /// </summary>
        [EnumMember]
        Logout,

        /// <summary>
        /// Application is exiting
        /// </summary>
        [EnumMember]
        Exit,
    }
}
