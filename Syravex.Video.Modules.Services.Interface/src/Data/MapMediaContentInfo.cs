/*
 * Content entry carrying a map's basic info; it derives from ContentInfo directly rather than from
 * MediaContentInfo.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MapMediaContentInfo : ContentInfo
    {
        [DataMember]
        public MapBasicInfo Map { get; set; }
    }
}
