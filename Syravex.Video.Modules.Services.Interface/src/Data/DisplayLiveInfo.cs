namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    /// <summary>
    ///     Holds live object in location (camera, cell)
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayLiveInfo : DisplayInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayLiveInfo"/> class.
        /// </summary>
        /// <param name="camera">
        /// The camera.
        /// </param>
        public DisplayLiveInfo(CameraID camera)
            : base(camera)
        {
            // Assigned through the setter so that ObjectID is set again from the camera.
            this.Camera = camera;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayLiveInfo"/> class.
        /// </summary>
        /// <param name="cell">
        /// The cell.
        /// </param>
        /// <param name="camera">
        /// The camera.
        /// </param>
        public DisplayLiveInfo(CellInfo cell, CameraID camera)
            : this(camera)
        {
            // Runs after the camera chain, so Cell is set last.
            this.Cell = cell;
        }

        private CameraID m_CameraID;

        /// <summary>
        /// Deserialized after the base ObjectID member, so this setter overwrites ObjectID with the
        /// camera.
        /// </summary>
        [DataMember]
        public CameraID Camera
        {
            get { return m_CameraID; }
            set
            {
                m_CameraID = value;
                this.ObjectID = m_CameraID;
            }
        }

        /// <summary>
        /// Time zone used to display live video.
        /// </summary>
        [DataMember]
        public TimeZoneMode TimeZoneMode { get; set; }
    }
}
