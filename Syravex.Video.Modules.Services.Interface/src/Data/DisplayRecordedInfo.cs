namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System;
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    ///     Holds recorded video of a camera for a time range
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayRecordedInfo : DisplayInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayRecordedInfo"/> class.
        /// </summary>
        /// <param name="camera">
        /// The camera.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="endTime">
        /// The end time.
        /// </param>
        /// <param name="continuousPlayback">
        /// Whether playback continues past the end time.
        /// </param>
        public DisplayRecordedInfo(CameraID camera,  DateTime startTime, DateTime endTime, bool continuousPlayback)
            : base(camera)
        {
            // Assigned through the setter so that ObjectID matches the camera.
            this.Camera = camera;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.ContinuousPlayback = continuousPlayback;
        }

        /// <summary>
        /// The cell form always turns continuous playback off.
        /// </summary>
        public DisplayRecordedInfo(CellInfo cell, CameraID camera, DateTime startTime, DateTime endTime)
            : this(camera, startTime, endTime, false)
        {
            this.Cell = cell;
        }
        
        
        private CameraID m_CameraID;

        /// <summary>
        /// Setter keeps ObjectID equal to the camera, including during deserialization, because
        /// derived members are read after the base members.
        /// </summary>
        [DataMember]
        public CameraID Camera
        {
            get { return m_CameraID; }
            set
            {
                m_CameraID = value;
                // A null camera also clears ObjectID.
                this.ObjectID = m_CameraID;
            }
        }
        
        /// <summary>
        ///     Gets or sets StartTime.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }

        /// <summary>
        ///     Gets or sets StopTime.
        /// </summary>
        [DataMember]
        public DateTime EndTime { get; set; }

        /// <summary>
        ///     Gets or sets the seek time for when the playback starts
        /// </summary>
        [DataMember]
        public DateTime SeekTime { get; set; }

        /// <summary>
        /// Determines what will happen when recorded playabck reaches EndTime. False (default) - will prompt the user when playback ends,
        /// True - will rollover to continue playback in next available segment
        /// </summary>
        [DataMember]
        public bool ContinuousPlayback { get; set; }

        /// <summary>
        /// Time zone used to interpret and show the time values.
        /// </summary>
        [DataMember]
        public TimeZoneMode TimeZoneMode { get; set; }
    }
}
