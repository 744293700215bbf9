/*
 * Root data contract for displayable content: an ID inherited from BasicObjectID plus the
 * referenced content item and a display name.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// Every content subtype that may arrive where a ContentInfo is declared must appear in this
    /// list, or DataContractSerializer rejects it when deserializing.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(LiveMediaContentInfo))]
    [KnownType(typeof(TourMediaContentInfo))]
    [KnownType(typeof(BookmarkMediaContentInfo))]
    [KnownType(typeof(MapContentInfo))]
    [KnownType(typeof(FileMediaContentInfo))]
    [KnownType(typeof(RecordedMediaContentInfo))]
    [KnownType(typeof(MediaContentInfo))]

    public class ContentInfo : BasicObjectID
    {
        [DataMember]
        public ObjectID ContentItem { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
    

  
}
