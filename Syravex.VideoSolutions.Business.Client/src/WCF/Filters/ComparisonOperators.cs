/*
 * Lists the comparison operators for filter conditions as a CSDK_WCF data contract, with implicit
 * values 0 through 9 in declaration order and each EnumMember string spelled like its member name.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Filters
{
    [DataContract(Namespace = "CSDK_WCF", Name = "ComparisonOperators")]
    internal enum ComparisonOperators
    {
        /// <summary>
        /// Serialization sends the EnumMember string rather than the member name or number, so that
        /// string must stay unchanged for the other side to read it.
        /// </summary>
        [EnumMember(Value = "Equals")]
        Equals,
        [EnumMember(Value = "NotEquals")]
        NotEquals,
        [EnumMember(Value = "GreaterThan")]
        GreaterThan,
        [EnumMember(Value = "LessThan")]
        LessThan,
        [EnumMember(Value = "GreaterThanOrEquals")]
        GreaterThanOrEquals,
        [EnumMember(Value = "LessThanOrEquals")]
        LessThanOrEquals,
        [EnumMember(Value = "Like")]
        Like,
        [EnumMember(Value = "NotLike")]
        NotLike,
        [EnumMember(Value = "IsNull")]
        IsNull,
        [EnumMember(Value = "IsNotNull")]
        IsNotNull
    }

}
