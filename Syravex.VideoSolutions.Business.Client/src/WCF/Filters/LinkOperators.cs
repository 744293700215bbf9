/*
 * Lists the two operators OR and AND that link filter terms, serialized by their EnumMember
 * strings in the CSDK_WCF contract.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Filters
{
    [DataContract(Namespace = "CSDK_WCF", Name = "LinkOperators")]
    internal enum LinkOperators
    {
        [EnumMember(Value = "OR")]
        OR,
        [EnumMember(Value = "AND")]
        AND,
    }


}
