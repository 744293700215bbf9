/*
 * A review camera that combines identity, capability flags and playback settings. Equality and
 * UniquID depend only on ResourceID and SiteID, so two instances with different names or playback
 * ranges count as the same camera. Camera groups are filled lazily: the first read of CameraGroups
 * pulls the underlying ICamera out of ExtensionData and translates its groups through the entity
 * translator service. Only a Name change raises PropertyChanged, so bindings on other properties
 * are not refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using ICamera = Syravex.VideoSolutions.Business.Common.ICamera;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewCamera : DisplayableReviewObject, IReviewCamera, INotifyPropertyChanged, IEquatable<ReviewCamera>
    {
        private const string RECORDER_GROUP_NAME = "Camera Groups by Recorder";

        private bool m_HasAudioAssociated;
        private bool m_IsPtz;
        private IReviewPtzStatus m_ReviewPtzStatus;
        private RecordingStatus m_RecordingStatus;
        private ConnectionState m_ConnectionState;
        private DateTime m_Start;
        private DateTime m_End;
        private DateTime m_Seek;
        private bool m_ContinuousPlayback;
        private ReviewTimeZoneMode m_TimeZoneMode;
        private List<IReviewCameraGroup> m_CameraGroups;
        private bool m_IsPanomorph;
        /// <summary>
        /// This is read from settings in both constructors. The full constructor chains to this(),
        /// so the setting is read twice on that path.
        /// </summary>
        private bool m_ShowCameraGroupsByRecorded;
        
        //INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        #region public methods

        public ReviewCamera()
        {
            m_ShowCameraGroupsByRecorded = ReviewHelper.Instance.Settings.GetBoolean("ShowCAmeraGroupsByRecorder");
        }

        /// <summary>
        /// Start MinValue and End MaxValue give an open playback range, and Seek MinValue means no
        /// seek position has been chosen. Objects made through the parameterless constructor keep
        /// End at DateTime's default instead.
        /// </summary>
        public ReviewCamera(string resourceID, string name, bool hasAudio, bool isPtz, RecordingStatus recordingStatus, bool isPanomorph, int intelliStreamCameraNumber) : this()
        {
            m_ResourceID = resourceID;
            m_Name = name;
            m_HasAudioAssociated = hasAudio;
            m_RecordingStatus = recordingStatus;
            m_IsPtz = isPtz;
            m_Start = DateTime.MinValue;
            m_End = DateTime.MaxValue;
            m_Seek = DateTime.MinValue;
            IsPanomorph = isPanomorph;
            IntelliStreamCameraNumber = intelliStreamCameraNumber;
            m_ShowCameraGroupsByRecorded = ReviewHelper.Instance.Settings.GetBoolean("ShowCAmeraGroupsByRecorder");
        }

        #endregion

        #region Implementation of IReviewCamera

        public int IntelliStreamCameraNumber { get; set; }

        public bool IsPanomorph
        {
            get { return m_IsPanomorph; }
            set
            {
                m_IsPanomorph = value;
            }
        }

        public bool HasAudioAssociated
        {
            get { return m_HasAudioAssociated; }
            set { m_HasAudioAssociated = value; }
        }

        public bool IsPTZ
        {
            get { return m_IsPtz; }
            set { m_IsPtz = value; }
        }

        public override string Name
        {
            get { return m_Name; }
            // This is the only setter that raises PropertyChanged.
            set { m_Name = value; FirePropertyChanged("Name"); }
        }

        public RecordingStatus RecordingStatus
        {
            get { return m_RecordingStatus; }
            set { m_RecordingStatus = value; }
        }

        public ConnectionState ConnectionState
        {
            get { return m_ConnectionState; }
            set { m_ConnectionState = value; }
        }
        /// <summary>
        /// The null check makes loading happen once. After the first read, the same list comes back
        /// even when it is empty or translation failed, so groups added later to the underlying
        /// camera are not picked up.
        /// </summary>
        public IList<IReviewCameraGroup> CameraGroups
        {
            get
            {
                if (m_CameraGroups == null)
                {
                    m_CameraGroups = new List<IReviewCameraGroup>();
                    LoadCameraGroupsOnDemand();
                }
                return m_CameraGroups;
            }
        }

        /// <summary>
        /// This replaces the list with a fresh one and fills it from the ICamera stored in
        /// ExtensionData under the key shown. If that entry is missing, is not an ICamera, or has
        /// no groups, the list stays empty. A group that fails to translate is logged and skipped,
        /// so the result can be shorter than the source collection.
        /// </summary>
        private void LoadCameraGroupsOnDemand()
        {
            m_CameraGroups = new List<IReviewCameraGroup>();

            ICamera cam = this.ExtensionData["NextivaCameraExtenstion"] as ICamera;
            if (cam != null && cam.CameraGroups != null)
            {
                foreach (VideoSolutions.Business.Common.ICameraGroup item in cam.CameraGroups)
                {
                    IReviewCameraGroup reviewCameraGroup = null;
                    try
                    {
                        reviewCameraGroup = Translator.Translate<IReviewCameraGroup>(item);
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    }


                    if (reviewCameraGroup != null)
                    {
                        m_CameraGroups.Add(reviewCameraGroup);
                    }
                }
            }
        }

        public IReviewPtzStatus PtzStatus
        {
            get { return m_ReviewPtzStatus; }
            set
            {
                m_ReviewPtzStatus = value;
            }
        }

        #endregion

        #region Overriden Equals
        /// <summary>
        /// A null argument or an object of another type gives false. Otherwise the typed overload
        /// below decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            ReviewCamera other = obj as ReviewCamera;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Identity is the pair ResourceID and SiteID. Name, flags and playback state are ignored.
        /// </summary>
        public bool Equals(ReviewCamera other)
        {
            return other != null && (((ResourceID == other.ResourceID) && (SiteID == other.SiteID)));
        }
        #endregion

        /// <summary>
        /// This hashes the concatenated string. For example, ResourceID "12" with SiteID "3" hashes
        /// "123Camera", and the suffix keeps it apart from non-camera objects that use the same
        /// IDs.
        /// </summary>
        public override int UniquID
        {
            get { return (ResourceID + SiteID + "Camera").GetHashCode(); }
        }

        #region IPlaybackObject
        public DateTime Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public DateTime End
        {
            get { return m_End; }
            set { m_End = value;}
        }

        public bool ContinuousPlayback
        {
            get { return m_ContinuousPlayback; }
            set { m_ContinuousPlayback = value; }
        }

        public DateTime Seek
        {
            get { return m_Seek; }
            set { m_Seek = value; }
        }

        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return m_TimeZoneMode; }
            set { m_TimeZoneMode = value; }
        }
        #endregion

        /// <summary>
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
             {
                 PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                 PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// The service is looked up from the work item on every access and is not cached.
        /// </summary>
        private IEntityTranslatorService Translator
        {
            get
            {
                return ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();
            }
        }
    }
}
