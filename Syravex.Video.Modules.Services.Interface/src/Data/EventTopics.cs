using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Topic of events
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum EventTopics { 
        /// <summary>
        /// Tile closed topic
        /// </summary>
        [EnumMember]
        TileClosed, 
        
        /// <summary>
        /// Tile opened topic
        /// </summary>
        [EnumMember]
        TileOpened,

        /// <summary>
        /// Tile selection changed topic
        /// </summary>
        [EnumMember]
        TileSelectedChanged,

        /// <summary>
        /// Layout changed topic
        /// </summary>
        [EnumMember]
        LayoutChanged,

        /// <summary>
        /// Live content changed topic
        /// </summary>
        [EnumMember]
        LiveTaskChanged,

        /// <summary>
        /// Recorded content changed topic
        /// </summary>
        [EnumMember]
        RecordedTaskChanged,

        /// <summary>
        /// VideoDisplay (send video to other tiles) changed topic
        /// </summary>
        [EnumMember]
        VideoDisplayTaskChanged,

        /// <summary>
        /// Cameras list changed topic
        /// </summary>
        [EnumMember]
        CamerasTaskChanged,

        /// <summary>
        /// Mouse clicked in player topic
        /// </summary>
        [EnumMember]
        PlayerMouseClicked,
        
        /// <summary>
        /// Tour tree data changed topic
        /// </summary>
        [EnumMember]
        TourTaskChanged,
        
        /// <summary>
        /// Bookmark tree data changed topic
        /// </summary>
        [EnumMember]
        BookmarkTaskChanged,
        
        /// <summary>
        /// Map tree data changed topic
        /// </summary>
        [EnumMember]
        MapTaskChanged,
        
        /// <summary>
        /// Monitor list changed topic
        /// </summary>
        [EnumMember]
        MonitorTaskChanged,
        
        /// <summary>
        /// Export status changed topic
        /// </summary>
        [EnumMember]
        ExportTaskChanged,
        
        /// <summary>
        /// Application status changed topic
        /// </summary>
        [EnumMember]
        ApplicationStatusChanged,
        
        /// <summary>
        /// Tracking task changed topic
        /// </summary>
        [EnumMember]
        TrackingTaskChanged,
        
        /// <summary>
        /// Application loading progress changed topic
        /// </summary>
        [EnumMember]
        ApplicationLoadingProgressChanged,

        /// <summary>
        /// Player image attachment request topic
        /// </summary>
        [EnumMember]
        OnAttachPlayerImageRequested,
        
        /// <summary>
        /// Player video attachments request topic
        /// </summary>
        [EnumMember]
        OnAttachVideoRequested
    };
}
