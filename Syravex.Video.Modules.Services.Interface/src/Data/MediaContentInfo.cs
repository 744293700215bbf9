/*
 * Empty intermediate contract between ContentInfo and the media subtypes; its KnownType list lets
 * file, bookmark, live, tour and recorded content travel where MediaContentInfo is declared.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(FileMediaContentInfo))]
    [KnownType(typeof(BookmarkMediaContentInfo))]
    [KnownType(typeof(LiveMediaContentInfo))]
    [KnownType(typeof(TourMediaContentInfo))]
    [KnownType(typeof(RecordedMediaContentInfo))]
    public class MediaContentInfo : ContentInfo
    {

    }

    
}
