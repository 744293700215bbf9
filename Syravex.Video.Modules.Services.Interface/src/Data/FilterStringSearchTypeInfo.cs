using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Specifies filter string search type
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum FilterStringSearchTypeInfo
    {
        /// <summary>
        /// Searched string should exactly match the supplied pattern
        /// </summary>
        [EnumMember]
        WholeStringMatch,

        /// <summary>
        /// Searched string should contain the supplied pattern in any part of the string
        /// </summary>
        [EnumMember]
        PartialStringMatch,
    }
}
