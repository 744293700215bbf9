using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Workspace info - actual tab workspace in application
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum TabWorkspaceInfo
    {
        /// <summary>
        /// Normal tab workspace
        /// </summary>
        [EnumMember]
        MainWorkspace,

        /// <summary>
        /// Designation tab workspace
        /// </summary>
        [EnumMember]
        DesignationWorkspace,

        /// <summary>
        /// Incidents tab workspace
        /// </summary>
        [EnumMember]
        IncidentsWorkspace
    };
}
