using System.Runtime.Serialization;
namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Defines the options the runtime engine can use
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum RunOptions
    {
        /// <summary>
        /// Use a new instance of the application
        /// </summary>
        [EnumMember]
        New,
        /// <summary>
        /// Use an existing instance of the application. a new instance will be started if one is not available.
        /// </summary>
        [EnumMember]
        Connect        
    }
}
