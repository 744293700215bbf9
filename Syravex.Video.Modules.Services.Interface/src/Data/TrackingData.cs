/*
 * Data contracts for tracking requests. TrackingInfo holds a tile, video time, object type, click
 * height, screen position and comment. TrackingStateInfo reports a TrackingState, and its subtype
 * adds error text. TrackingTaskInfo pairs a TrackingInfo with both the base task status and a
 * separate tracking state. Every type uses the shared ReviewTypes namespace, so their wire names
 * match the other data contracts.
 */
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TrackingInfo
    {
        /// <summary>
        /// The DataContractSerializer does not run this constructor, so deserialized instances get
        /// their values from the data members alone.
        /// </summary>
        public TrackingInfo(WorkspaceTileInfo tile,CellInfo cell,DateTime videoTime,string objectType,double clickHeight,PointFInfo screenPosition,string comment)
        {
            Tile = tile;
            VideoTime = videoTime;
            ObjectType = objectType;
            ClickHeight = clickHeight;
            ScreenPosition = screenPosition;
            Comment = comment;
        }

        /// <summary>
        /// ObjectType and ScreenPosition must be non-null here, because both are dereferenced. Tile
        /// is left out of the text.
        /// </summary>
        public override string ToString()
        {
            // A null or empty Comment is printed as an empty string.
            return string.Format("TrackingInfo: VideoTime:{0}, ObjectType:{1}, ClickHeight:{2}, ScreenPosition:({3},{4}), Comment:{5}"
                , VideoTime.ToString(), ObjectType.ToString(), ClickHeight.ToString(), ScreenPosition.X.ToString(), ScreenPosition.Y.ToString()
                , string.IsNullOrEmpty(Comment)? String.Empty: Comment);
        }
        [DataMember]
        public WorkspaceTileInfo Tile { get; set; }
        [DataMember]
        public DateTime VideoTime { get; set; }
        [DataMember]
        public string ObjectType { get; set; }
        [DataMember]
        public double ClickHeight { get; set; }
        [DataMember]
        public PointFInfo ScreenPosition { get; set; }
        [DataMember]
        public string Comment { get; set; }
    }

    /// <summary>
    /// Lets a failed state carry its Error text where a TrackingStateInfo is declared.
    /// </summary>
    [KnownType(typeof(TrackingFailedStateInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TrackingStateInfo
    {
        [DataMember]
        public TrackingState State { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TrackingFailedStateInfo: TrackingStateInfo
    {
        [DataMember]
        public string Error { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TrackingTaskInfo : TaskInfo
    {
        /// <summary>
        /// The base keeps the resource ID and task status, and TrackingState holds the tracking
        /// state separately. This constructor is also skipped on deserialization.
        /// </summary>
        public TrackingTaskInfo(string resourceID, TaskStatus status, TrackingInfo info, TrackingState state) :base(resourceID, status)
        {
            TaskInfo = info;
            TrackingState = state;
        }
        [DataMember]
        public TrackingInfo TaskInfo { get; set; }
        [DataMember]
        public TrackingState TrackingState { get; set; }
    }

}
