using System.Runtime.Serialization;
namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Referes to the window state
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum WindowStateInfo
    {
        /// <summary>
        /// Window is minimized
        /// </summary>
        [EnumMember]
        Minimized,
        /// <summary>
        /// Window is maximized
        /// </summary>
        [EnumMember]
        Maximized,     
    }
}
