/*
 * Empty guard-tour ID type on top of BasicObjectID; its KnownType list lets basic or full
 * guard-tour info stand in for it.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(ReviewGuardTourBasicInfo))]
    [KnownType(typeof(ReviewGuardTourInfo))]

    public class ReviewGuardTourID : BasicObjectID
    {
    }
}
