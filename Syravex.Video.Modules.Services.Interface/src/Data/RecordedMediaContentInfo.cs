/*
 * Recorded-video content made of a camera, a start and end time, a seek time and a
 * continuous-playback flag.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System;
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// The KnownType entry lets a BookmarkMediaContentInfo, which adds a bookmark, travel where
    /// this type is declared.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(BookmarkMediaContentInfo))]
    public class RecordedMediaContentInfo : MediaContentInfo
    {
        [DataMember]
        public CameraBasicInfo Camera { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public DateTime SeekTime { get; set; }

        /// <summary>
        /// Same flag as on DisplayRecordedInfo; it stays false when the member is absent from the
        /// incoming data.
        /// </summary>
        [DataMember]
        public bool ContinuousPlayback { get; set; }
    }

   
}
