using System.Runtime.Serialization;
using NextivaWS;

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
