/*
 * Recorded video content for a camera or a digital preset over a time span, with a seek point,
 * playback flags and serialization support. Apart from the serialization constructor, every
 * constructor ends in one of two base constructors: one built from a camera object, the other from
 * content and site ids only. The shorter constructors default the seek time to DateTime.MinValue
 * and the images to null. For digital presets, GetResourceID derives the resource id from the
 * preset id and the site. SerializedContent and ContentInfo are rebuilt from the current fields on
 * every read, and GetObjectData and the serialization constructor write and read the same six
 * named values after the base class's values.
 */
using System;
using System.Text;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Services.Interface.Data;
using System.Runtime.Serialization;

using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [Serializable]
    public partial class ReviewRecordedMediaContent : ReviewContent, IReviewRecordedMediaContent, ISerializable
    {
        protected DateTime m_StartTime;
        protected DateTime m_EndTime;
        protected DateTime m_SeekTime;
        protected ReviewTimeZoneMode m_TimeZoneMode;
        protected string m_MediaTitle;

        
        public ReviewRecordedMediaContent(IReviewCamera camera, DateTime startTime, DateTime endTime, DateTime seekTime, string[] images, string[] overlayImages, bool continuousPlayback)
            : base(camera, ContentType.Recorded, images, overlayImages)
        {
            m_StartTime = startTime;
            m_EndTime = endTime;
            m_SeekTime = seekTime;
            this.ContinuousPlayback = continuousPlayback;
        }

        public ReviewRecordedMediaContent(IReviewCamera camera, DateTime startTime, DateTime endTime, DateTime seekTime, bool continuousPlayback)
            : this(camera, startTime, endTime, seekTime, null, null, continuousPlayback)
        {
        }

        public ReviewRecordedMediaContent(IReviewCamera camera, DateTime startTime, DateTime endTime, DateTime seekTime, ReviewTimeZoneMode timeZoneMode, bool continuousPlayback)
            : this(camera, startTime, endTime, seekTime, continuousPlayback)
        {
            // Only this path and the digital preset path set a time zone mode; every other
            // constructor leaves the enum at its default value.
            m_TimeZoneMode = timeZoneMode;
        }

        /// <summary>
        /// Content known only by ids (restored from a saved layout); ContentItem stays unset.
        /// </summary>
        public ReviewRecordedMediaContent(string contentItemID, string siteID, DateTime startTime, DateTime endTime, DateTime seekTime, bool continuousPlayback)
            : base(contentItemID, siteID, ContentType.Recorded)
        {
            m_StartTime = startTime;
            m_EndTime = endTime;
            m_SeekTime = seekTime;
            this.ContinuousPlayback = continuousPlayback;
        }

        public ReviewRecordedMediaContent(IReviewDigitalPreset digitalPreset, DateTime startTime, DateTime endTime, DateTime seekTime, ReviewTimeZoneMode timeZoneMode, bool continuousPlayback)
            : this(digitalPreset.Camera, startTime, endTime, seekTime, timeZoneMode, continuousPlayback)
        {
            // This runs after the camera chain. DigitalPresetID and SiteItemID are assigned before
            // GetResourceID because it reads both, and the content item id becomes the preset's
            // id.
            DigitalPreset = digitalPreset;

            DigitalPresetID = digitalPreset.ResourceID;
            // The caption is the preset name, a hyphen and the camera name, for example "Door -
            // Lobby Cam".
            Caption = DigitalPreset.Name + " - " + DigitalPreset.Camera.Name;
            m_ContentItemId = DigitalPresetID;
            SiteItemID = digitalPreset.SiteID;
            m_ResourceId = GetResourceID();
        }

        public ReviewRecordedMediaContent(IReviewCamera camera, DateTime startTime, DateTime endTime, bool continuousPlayback)
            : this(camera, startTime, endTime, DateTime.MinValue, continuousPlayback)
        {
        }

        public ReviewRecordedMediaContent(string contentItemID, string siteID, DateTime startTime, DateTime endTime, bool continuousPlayback)
            : this(contentItemID, siteID, startTime, endTime, DateTime.MinValue, continuousPlayback)
        {
        }

        public ReviewRecordedMediaContent(string contentItemID, string siteID, string digitalPresetID, DateTime startTime, DateTime endTime, bool continuousPlayback)
            : this(contentItemID, siteID, startTime, endTime, DateTime.MinValue, continuousPlayback)
        {
            // Only the preset id is known here. DigitalPreset stays null, so SerializedContent
            // still reports the camera display event.
            DigitalPresetID = digitalPresetID;
            ResourceId = GetResourceID(); 
        }

        protected override int GetResourceID()
        {
            // Without a preset id, the base class computes the id.
            if (String.IsNullOrEmpty(DigitalPresetID))
            {
                return base.GetResourceID();
            }
            // Hashes the preset id, the site id and the DigitalPreset type name joined into one
            // string. It then hashes code + 1 taken as a ContentType value; in an unchecked
            // context, adding 1 wraps to int.MinValue when code is int.MaxValue.
            int code = (DigitalPresetID + m_SiteItemID + ContentType.DigitalPreset.ToString()).GetHashCode();
            return ((ContentType)(code + 1)).GetHashCode();
        }

        #region IReviewRecordedMediaContent Members

        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        public DateTime SeekTime
        {
            get { return m_SeekTime; }
            set { m_SeekTime = value; }
        }

        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return m_TimeZoneMode; }
            set { m_TimeZoneMode = value; }
        }

        public string MediaTitle
        {
            get { return m_MediaTitle; }
            set { m_MediaTitle = value; }
        }

        /// <summary>
        /// Null or empty means the content is not tied to a preset. GetResourceID and serialization
        /// both read this value.
        /// </summary>
        public string DigitalPresetID
        {
            get;
            set;
        }

        /// <summary>
        /// Mutates and returns the single shared serialized object. The display event name depends
        /// on whether a DigitalPreset object is set, not on DigitalPresetID. ContentItem must be
        /// set before this property is read.
        /// </summary>
        public override SerializedContent SerializedContent
        {
            get
            {
                if (DigitalPreset != null)
                {
                    m_SerializedContent.DisplayEventName = "DisplayRecordedDigitalPreset";
                    m_SerializedContent.DigitalPresetResourceID = DigitalPresetID;
                }
                else
                {
                    m_SerializedContent.DisplayEventName = "DisplayRecordedCamera";
                }
                
                m_SerializedContent.ResourceID = ContentItem.ResourceID;
                m_SerializedContent.SiteID = ContentItem.SiteID;
                m_SerializedContent.Name = ContentItem.Name;
                m_SerializedContent.StartTime = m_StartTime;
                m_SerializedContent.EndTime = m_EndTime;
                m_SerializedContent.ContinuousPlayback = this.ContinuousPlayback;
                // The site endpoint is looked up only while it is empty, so a found value is
                // reused on later reads. An exception is logged, and a null result is ignored;
                // both leave the endpoint empty, so the next read tries again.
                if (String.IsNullOrEmpty(m_SerializedContent.SiteEndpoint))
                {
                    try
                    {
                        ISitesManagerService sitesManagerService = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
                        var siteInformation = sitesManagerService.GetSiteInformationByResourceID(this.ContentItem.SiteID);
                        if (siteInformation != null)
                        {
                            this.m_SerializedContent.SiteEndpoint = siteInformation.LoginEndpoint;
                        }
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                    }
                }
                return m_SerializedContent;
            }
        }

        #endregion

        #region ISerializable
        /// <summary>
        /// Reads back, by the same keys, the six values that GetObjectData writes; a key renamed on
        /// only one side makes loading throw. TimeZoneMode, MediaTitle and DigitalPreset are not
        /// stored, so they come back at their defaults.
        /// </summary>
        public ReviewRecordedMediaContent(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null) throw new System.ArgumentNullException("info");

            m_StartTime = info.GetDateTime("StartTime");
            m_EndTime = info.GetDateTime("EndTime");
            m_SeekTime = info.GetDateTime("SeekTime");
            this.PauseOnOpen = info.GetBoolean("PauseOnOpen");
            this.ContinuousPlayback = info.GetBoolean("ContinuousPlayback");
            DigitalPresetID = info.GetString("DigitalPresetID");
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base values are written first, matching the base(info, context) call in the
            // deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("StartTime", m_StartTime);
            info.AddValue("EndTime", m_EndTime);
            info.AddValue("SeekTime", m_SeekTime);
            info.AddValue("PauseOnOpen", this.PauseOnOpen);
            info.AddValue("ContinuousPlayback", this.ContinuousPlayback);
            info.AddValue("DigitalPresetID", DigitalPresetID);
        }
        #endregion
        #endregion

        #region IReviewContent Members

        public override Syravex.Video.Modules.Services.Interface.Data.ContentInfo ContentInfo
        {
            get
            {
                RecordedMediaContentInfo info = new RecordedMediaContentInfo();

                info.ResourceID = ResourceId.ToString();

                IEntityTranslatorService entityTranslatorService = ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();

                // The content item is translated as a camera, and the translated name becomes the
                // display name. Unlike the bookmark override, this one also carries over
                // ContinuousPlayback.
                NextivaWS.CameraBasicInfo cameraData = entityTranslatorService.Translate<NextivaWS.CameraBasicInfo>(this.ContentItem as IReviewCamera);
                info.ContentItem = cameraData;
                info.Camera = cameraData;
                info.StartTime = this.StartTime;
                info.EndTime = this.EndTime;
                info.SeekTime = this.SeekTime;
                info.ContinuousPlayback = this.ContinuousPlayback;

                info.Name = cameraData.Name;
                

                return info;
            }
        }

        #endregion

        #region IReviewPlayebleMediaContent Members

        public bool PauseOnOpen
        {
            get;
            set;
        }

        public bool ContinuousPlayback
        {
            get;
            set;
        }

        public IReviewDigitalPreset DigitalPreset
        {
            get;
            set;
        }
        #endregion
    }
}
