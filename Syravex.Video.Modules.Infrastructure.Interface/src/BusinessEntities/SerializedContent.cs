/*
 * Holds the plain, XML-serializable snapshot of one piece of display content: the display event
 * name, ids, name, site and its login endpoint, a time window, position values, two flags and an
 * optional digital preset id. The content classes update an instance in place and return it from
 * their SerializedContent getters. Clone gives a separate instance carrying the same values, so a
 * caller can keep one that later refreshes will not touch.
 */
using System;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Xml.Serialization;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Tells XmlSerializer to load pre-generated serializers from the named assembly instead of
    /// generating them at run time.
    /// </summary>
    [XmlSerializerAssembly(CodeBase = "Infrastructure.Interface.XmlSerializers.dll")]
    public class SerializedContent : DisplayableObject
    {
        #region Fields

        private string m_ResourceID;
        private string m_Name;
        private string m_SiteID;
        private int m_X;
        private int m_Y;
        private bool m_Pinned;
        private bool m_ContinuousPlayback;
        private string m_DigitalPresetResourceID;

        /// <summary>
        /// By default the time window is open at both ends, from DateTime.MinValue to
        /// DateTime.MaxValue.
        /// </summary>
        private DateTime m_StartTime = DateTime.MinValue;
        private DateTime m_EndTime = DateTime.MaxValue;
        /// <summary>
        /// Starts as empty rather than null. The content classes treat an empty endpoint as not yet
        /// looked up and query the sites manager while it stays empty.
        /// </summary>
        private string m_SiteEndpoint = string.Empty;

        #endregion
    

        #region Constructor

        /// <summary>
        /// XmlSerializer requires this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public SerializedContent()
        { 
        }

        /// <summary>
        /// Copies every field of this class plus the display event name. Strings are immutable, so
        /// the copy shares nothing that can change. The image name arrays from DisplayableObject
        /// are not copied, so the clone's ImagesNames and OverlayImagesNames are null.
        /// </summary>
        public SerializedContent Clone()
        {
            return new SerializedContent()
            {
                DisplayEventName = this.m_DisplayEventName,
                ResourceID = this.m_ResourceID,
                StartTime = this.m_StartTime,
                EndTime = this.m_EndTime,
                Name = this.m_Name,
                X = this.m_X,
                Y = this.m_Y,
                SiteID = this.m_SiteID,
                SiteEndpoint = this.m_SiteEndpoint,
                Pinned = this.m_Pinned,
                ContinuousPlayback = this.m_ContinuousPlayback,
                DigitalPresetResourceID = this.m_DigitalPresetResourceID 
            };
        }

        /// <summary>
        /// Sets only the event name, id, time window and name. Site, endpoint, position, flags and
        /// preset id keep their defaults: null, empty, zero and false.
        /// </summary>
        public SerializedContent(string displayEventName, string resourceID, DateTime start, DateTime end, string name)
        {
            m_DisplayEventName = displayEventName;
            m_ResourceID = resourceID;
            m_StartTime = start;
            m_EndTime = end;
            m_Name = name;
        }

        #endregion

        #region Public Accessors

        public string ResourceID
        {
            get
            {
                return m_ResourceID;
            }
            set
            {
                m_ResourceID = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return m_StartTime;
            }
            set
            {
                m_StartTime = value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return m_EndTime;
            }
            set
            {
                m_EndTime = value;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string SiteID
        {
            get
            { 
                return m_SiteID; 
            }
            set
            { 
                m_SiteID = value; 
            }
        }
        public string SiteEndpoint
        {
            get
            {
                return m_SiteEndpoint;
            }
            set
            {
                m_SiteEndpoint = value;
            }
        }

        public int X
        {
            get
            { 
                return m_X; 
            }
            set
            { 
                m_X = value; 
            }
        }

        public bool Pinned
        {
            get
            { 
                return m_Pinned; 
            }
            set
            { 
                m_Pinned = value; 
            }
        }

        public int Y
        {
            get
            { 
                return m_Y; 
            }
            set
            { 
                m_Y = value; 
            }
        }

        public bool ContinuousPlayback
        {
            get
            {
                return m_ContinuousPlayback;
            }
            set
            {
                m_ContinuousPlayback = value;
            }
        }

        public string DigitalPresetResourceID
        {
            get
            {
                return m_DigitalPresetResourceID;
            }
            set
            {
                m_DigitalPresetResourceID = value;
            }
        }
        #endregion
    }
}
