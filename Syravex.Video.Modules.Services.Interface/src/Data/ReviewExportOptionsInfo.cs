using System;
using System.Runtime.Serialization;
namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Defines the options an export can use
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [Flags]
    public enum ReviewExportOptionsInfo
    {
        /// <summary>
        /// ExportCodec is 0, so it sets no bit and cannot be detected inside a combined value.
        /// </summary>
        [EnumMember]
        ExportCodec = 0,

        [EnumMember]
        AutoRun = 1,

        [EnumMember]
        IncludeSiteName = 2,

        /// <summary>
        /// A bit of its own, apart from AutoRun and IncludeSiteName.
        /// </summary>
        [EnumMember]
        StandardAvi = 4,
    }
}
