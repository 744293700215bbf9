/*
 * Data contract for tour media content: it extends MediaContentInfo with a Tour member, so the
 * serialized content also carries the tour's basic information.
 */
using System.Runtime.Serialization;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    #region Tour
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TourMediaContentInfo : MediaContentInfo
    {
        [DataMember]
        public TourBasicInfo Tour { get; set; }
    }
    #endregion
}
