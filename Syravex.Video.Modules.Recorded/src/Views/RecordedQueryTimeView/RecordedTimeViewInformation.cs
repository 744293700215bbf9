/*
 * Plain data holder for a recorded time query. It stores start and stop times, whether stopping is
 * manual or by duration, whether playback is continuous, a duration with its unit text, and the
 * time-zone mode. No checks tie the fields together, so a stop time before the start time, or both
 * stop flags set, are stored as given.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;


namespace Syravex.Video.Modules.Recorded.Views.RecordedQueryTimeView
{
    public class RecordedTimeViewInformation
    {
        // Fields
        private DateTime m_StartDateTime;
        private DateTime m_StopDateTime;
        private bool m_ManualStop;
        /// <summary>
        /// Duration is only a number; its unit is the DurationType string. Neither value is
        /// converted or checked here.
        /// </summary>
        private int m_Duration;
        private string m_DurationType;
        private ReviewTimeZoneMode m_TimeZoneMode;

        // Properties
        public DateTime StartDateTime { 
            get { return m_StartDateTime; } 
            set { m_StartDateTime = value; } 
        }

        public DateTime StopDateTime
        {
            get { return m_StopDateTime; }
            set { m_StopDateTime = value; }
        }

        public bool ManualStop
        {
            get { return m_ManualStop; }
            set { m_ManualStop = value; }
        }

        /// <summary>
        /// Unlike the other properties, this one and ContinuousPlayback are auto-properties; both
        /// default to false.
        /// </summary>
        public bool DurationStop { get; set; }

        public bool ContinuousPlayback { get; set; }

        public int Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }
        
        public string DurationType
        {
            get { return m_DurationType; }
            set { m_DurationType = value; }
        }

        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return m_TimeZoneMode; }
            set { m_TimeZoneMode = value; }
        }
    }
}
