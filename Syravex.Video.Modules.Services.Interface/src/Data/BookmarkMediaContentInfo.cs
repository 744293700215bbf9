/*
 * Recorded media content that also carries a bookmark's basic info; ContentInfo, MediaContentInfo
 * and RecordedMediaContentInfo all list it as a known type.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class BookmarkMediaContentInfo : RecordedMediaContentInfo
    {
        [DataMember]
        public BookmarkBasicInfo Bookmark { get; set; }
    }

   
}
