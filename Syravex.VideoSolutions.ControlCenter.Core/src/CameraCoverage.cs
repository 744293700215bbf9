/*
 * A view model for one schedule's recording settings on a camera. It edits the RecordingInfo
 * stored under Id in the shared Data dictionary, reaching it through Model. Each nullable setting
 * raises change notification, then copies a non-null value into that record and logs when Coverage
 * is non-empty. Choosing a Behaviour creates or removes the record. None removes it and hides
 * configuration. Any other behaviour seeds a record if missing, fills defaults, picks an archiving
 * behaviour and shows configuration. Data and Id must be set before settings are changed, or
 * nothing reaches a record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using System.Windows;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class CameraCoverage : ObservableObject
    {
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetLogger("Syravex.VideoSolutions.ControlCenter.Workspaces.SystemComponents.VideoQuality");

        public int Id { get; set; } // Schedule Id

        public string Coverage { get; set; } // Schedule name

        /// <summary>
        /// Shared map of schedule Id to record; Model reads and writes the entry at Id, so clearing
        /// or replacing this map changes what every setter writes into.
        /// </summary>
        public Dictionary<int, RecordingInfo> Data { get; set; } // Schedule Id, Recording

        public bool SimultaneousMotionAndAnalyticsSupport { get; set; }

        /// <summary>
        /// Set only by the Behaviour setter. It also gates ESMArchivingBehaviour, which reads as
        /// null while this is false.
        /// </summary>
        private bool m_isBehaviourConfigurationVisible = false;
        public bool IsBehaviourConfigurationVisible
        {
            get
            {
                return m_isBehaviourConfigurationVisible;
            }
            private set
            {
                SetProperty(ref m_isBehaviourConfigurationVisible, value, "IsBehaviourConfigurationVisible");
            }
        }

        /// <summary>
        /// True when turning analytics on must switch motion detection off: no simultaneous support
        /// and motion is on. Example: support false, MotionDetection true gives true; with support
        /// true it is always false.
        /// </summary>
        public bool EnablingAnalyticsDisablesMotionDetection
        {
            get
            {
                return !SimultaneousMotionAndAnalyticsSupport && MotionDetection == true;
            }
        }

        public bool EnablingMotionDetectionDisablesAnalytics
        {
            get
            {
                return !SimultaneousMotionAndAnalyticsSupport && Analytics == true;
            }
        }

        private int? m_pre = null;
        public int? Pre
        {
            get
            {
                return m_pre;
            }
            set
            {
                // The SetProperty result is not checked, so the record is written even when the
                // value is unchanged. A null value updates only the local field and leaves the
                // record as it was.
                SetProperty(ref m_pre, value, "Pre");
                RecordingInfo rec = Model;
                if (value.HasValue && rec != null)
                {
                    rec.Pre = value.Value;
                    if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                    {
                        m_logger.Info(String.Format("++ UI Interaction : Changing Pre for schedule {0} ID({1}) to {2}", Coverage, Id, value.Value));
                    }
                }
            }
        }

        private int? m_post = null;
        public int? Post
        {
            get
            {
                return m_post;
            }
            set
            {
                SetProperty(ref m_post, value, "Post");
                RecordingInfo rec = Model;
                if (value.HasValue && rec != null)
                {
                    rec.Post = value.Value;
                    if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                    {
                        m_logger.Info(String.Format("++ UI Interaction : Changing Post for schedule {0} ID({1}) to {2}", Coverage, Id, value.Value));
                    }
                }
            }
        }

        private bool? m_audio = null;
        public bool? Audio
        {
            get
            {
                return m_audio;
            }
            set
            {
                SetProperty(ref m_audio, value, "Audio");
                RecordingInfo rec = Model;
                if (value.HasValue && rec != null)
                {
                    rec.IsAudio = value.Value;
                    if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                    {
                        m_logger.Info(String.Format("++ UI Interaction : Changing Audio for schedule {0} ID({1}) to {2}", Coverage, Id, value.Value));
                    }
                }
            }
        }

        private bool? m_motionDetection = null;
        public bool? MotionDetection
        {
            get
            {
                return m_motionDetection;
            }
            set
            {
                // The exclusion runs only on a real change. Trace with support false and Analytics
                // true: setting true here sets Analytics to false, which writes FlagAnalytics
                // false; then FlagEvent true is written. The cascade only ever sets false, so the
                // two setters cannot loop.
                if (SetProperty(ref m_motionDetection, value, "MotionDetection"))
                {
                    if (value == true && EnablingMotionDetectionDisablesAnalytics)
                    {
                        Analytics = false;
                    }
                }
                RecordingInfo rec = Model;
                if (value.HasValue && rec != null)
                {
                    rec.FlagEvent = value.Value;
                    if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                    {
                        m_logger.Info(String.Format("++ UI Interaction : Changing MotionDetection for schedule {0} ID({1}) to {2}", Coverage, Id, value.Value));
                    }
                }
            }
        }

        private bool? m_analytics = null;
        public bool? Analytics
        {
            get
            {
                return m_analytics;
            }
            set
            {
                // Mirror of the MotionDetection rule: a real change to true with motion on and no
                // simultaneous support forces MotionDetection to false before FlagAnalytics is
                // written.
                if (SetProperty(ref m_analytics, value, "Analytics"))
                {
                    if (value == true && EnablingAnalyticsDisablesMotionDetection)
                    {
                        MotionDetection = false;
                    }
                }
                RecordingInfo rec = Model;
                if (value.HasValue && rec != null)
                {
                    rec.FlagAnalytics = value.Value;
                    if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                    {
                        m_logger.Info(String.Format("++ UI Interaction : Changing Analytics for schedule {0} ID({1}) to {2}", Coverage, Id, value.Value));
                    }
                }
            }
        }

        private bool? m_useAlternateQualityForMotion = null;
        public bool? UseAlternateQualityForMotion
        {
            get
            {
                return m_useAlternateQualityForMotion;
            }
            set
            {
                SetProperty(ref m_useAlternateQualityForMotion, value, "UseAlternateQualityForMotion");
                RecordingInfo rec = Model;
                if (value.HasValue && rec != null)
                {
                    rec.UseAlternateQualityForMotion = value.Value;
                    if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                    {
                        m_logger.Info(String.Format("++ UI Interaction : Changing UseAlternateQualityForMotion for schedule {0} ID({1}) to {2}", Coverage, Id, value.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Filled once by the constructor with one entry per recording behaviour; BehavioursList
        /// builds a new list from these values on every read.
        /// </summary>
        private readonly Dictionary<RecordingBehaviour, BehaviourData> m_behaviours = new Dictionary<RecordingBehaviour, BehaviourData>();
        public Dictionary<RecordingBehaviour, BehaviourData> Behaviours
        {
            get
            {
                return m_behaviours;
            }
        }

        public List<BehaviourData> BehavioursList
        {
            get
            {
                return Behaviours.Values.ToList();
            }
        }

        private BehaviourData m_behaviour;
        public BehaviourData Behaviour
        {
            get
            {
                return m_behaviour;
            }
            set
            {
                // Ignores null, and returns early when SetProperty reports no change, so
                // re-selecting the current behaviour neither logs nor resets the archiving choice.
                if (value == null || !SetProperty(ref m_behaviour, value, "Behaviour"))
                    return;

                if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                {
                    m_logger.Info(String.Format("++ UI Interaction : Changing Behaviour for schedule {0} ID({1}) to {2}", Coverage, Id, value.Name));
                }

                // None drops this schedule's entry from Data. The local Pre, Post and flag fields
                // are kept, so switching back to another behaviour seeds the new record with them.
                if (m_behaviour.Id == RecordingBehaviour.None)
                {
                    Model = null;
                    IsBehaviourConfigurationVisible = false;
                }
                else
                {
                    RecordingInfo rec = Model;
                    // A new record starts from the current non-null local values. Its Schedule is
                    // built from Id with a fixed name.
                    if (rec == null)
                    {
                        // Create one
                        rec = new RecordingInfo() { Schedule = new Schedule(Id, "Test") };
                        if (Pre != null)
                            rec.Pre = Pre.Value;
                        if (Post != null)
                            rec.Post = Post.Value;
                        if (Audio != null)
                            rec.IsAudio = Audio.Value;
                        if (MotionDetection != null)
                            rec.FlagEvent = MotionDetection.Value;
                        if (Analytics != null)
                            rec.FlagAnalytics = Analytics.Value;
                        if (UseAlternateQualityForMotion != null)
                            rec.UseAlternateQualityForMotion = UseAlternateQualityForMotion.Value;
                        Model = rec;
                    }
                    // Applied to both new and existing records.
                    rec.Behaviour = m_behaviour.Id;
                    {
                        // Default data
                        if (Pre == null)
                            Pre = 60;
                        if (Post == null)
                            Post = 60;
                        if (Audio == null)
                            Audio = true;
                        if (MotionDetection == null)
                            MotionDetection = false;
                        if (Analytics == null)
                            Analytics = false;
                        if (UseAlternateQualityForMotion == null)
                            UseAlternateQualityForMotion = false;
                        // Continuous maps to AllVideo and any other behaviour to EventVideoOnly.
                        // The entry is picked by the enum's integer value as a position in
                        // ESMBehavioursList. It is stored in the field directly, skipping the
                        // ESMArchivingBehaviour setter and its log, and replaces any earlier
                        // choice on every behaviour change.
                        m_esmBehaviour = (m_behaviour.Id == RecordingBehaviour.Continuous)
                            ? ESMBehavioursList[(int)ESMBehaviour.AllVideo]
                            : ESMBehavioursList[(int)ESMBehaviour.EventVideoOnly];
                        rec.ESM = m_esmBehaviour.Id;
                        IsBehaviourConfigurationVisible = true;
                    }
                }
                // The ESMArchivingBehaviour getter depends on visibility and m_esmBehaviour, both
                // changed above without notifying for that property.
                RaisePropertyChanged("ESMArchivingBehaviour");
            }
        }

        private readonly Dictionary<ESMBehaviour, ESMData> m_esmBehaviours = new Dictionary<ESMBehaviour, ESMData>();
        public Dictionary<ESMBehaviour, ESMData> ESMBehaviours
        {
            get
            {
                return m_esmBehaviours;
            }
        }

        public List<ESMData> ESMBehavioursList
        {
            get
            {
                return ESMBehaviours.Values.ToList();
            }
        }

        private ESMData m_esmBehaviour;
        public ESMData ESMArchivingBehaviour
        {
            get
            {
                return IsBehaviourConfigurationVisible ? m_esmBehaviour : null;
            }
            set
            {
                // No change notification is raised here. A choice made while no record exists,
                // e.g. with Behaviour None, is dropped and the field keeps its old value.
                RecordingInfo rec = Model;
                if (value == null || rec == null)
                    return;
                m_esmBehaviour = value;
                rec.ESM = value.Id;

                if (m_logger.IsInfoEnabled && !string.IsNullOrEmpty(Coverage))
                {
                    m_logger.Info(String.Format("++ UI Interaction : Changing ESMArchivingBehaviour for schedule {0} ID({1}) to {2}", Coverage, Id, value.Name));
                }
            }
        }

        /// <summary>
        /// The only link between this object and its record. The getter returns null when Data is
        /// null or has no entry for Id. The setter does nothing when Data is null, removes the
        /// entry for null, and otherwise adds or replaces it. Id is read on each access, so
        /// changing Id retargets every later write.
        /// </summary>
        private RecordingInfo Model
        {
            get
            {
                RecordingInfo rec;
                if (Data != null && Data.TryGetValue(Id, out rec))
                    return rec;
                return null;
            }
            set
            {
                if (Data == null)
                    return;
                if (value == null)
                {
                    Data.Remove(Id);
                }
                else
                {
                    Data[Id] = value;
                }
            }

        }


        /// <summary>
        /// Builds the fixed option sets, then selects None. Data is not yet set at this point, so
        /// the Model writes in those setters change nothing.
        /// </summary>
        public CameraCoverage()
        {
            m_behaviours.Add(RecordingBehaviour.Continuous, new BehaviourData(RecordingBehaviour.Continuous));
            m_behaviours.Add(RecordingBehaviour.Event, new BehaviourData(RecordingBehaviour.Event));
            m_behaviours.Add(RecordingBehaviour.None, new BehaviourData(RecordingBehaviour.None));

            m_esmBehaviours.Add(ESMBehaviour.None, new ESMData(ESMBehaviour.None));
            m_esmBehaviours.Add(ESMBehaviour.EventVideoOnly, new ESMData(ESMBehaviour.EventVideoOnly));
            m_esmBehaviours.Add(ESMBehaviour.AllVideo, new ESMData(ESMBehaviour.AllVideo));

            Behaviour = m_behaviours[RecordingBehaviour.None];
            ESMArchivingBehaviour = m_esmBehaviours[ESMBehaviour.None];
        }
    }

    /// <summary>
    /// Wraps a RecordingBehaviour value with a display name. Equality and hash code depend on Id
    /// alone, so two instances for the same behaviour compare equal; the hash is the enum's integer
    /// value.
    /// </summary>
    public class BehaviourData
    {
        public BehaviourData(RecordingBehaviour id)
        {
            Id = id;
        }

        public RecordingBehaviour Id { get; private set; }
        public string Name
        {
            get
            {
                switch (Id)
                {
                    case RecordingBehaviour.Continuous:
                        return AssemblyStrings.UserInterface.RecordingTypeContinuous;
                    case RecordingBehaviour.Event:
                        return AssemblyStrings.UserInterface.RecordingTypeEvent;
                    // Covers None and any other value, showing the same text as the no-video
                    // archiving option.
                    default:
                        return AssemblyStrings.UserInterface.NoVideoSentToESM;
                }
            }
        }

        public override bool Equals(object obj)
        {
            BehaviourData other = obj as BehaviourData;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return (int)Id;
        }
    }

    /// <summary>
    /// Wraps an ESMBehaviour value with a display name. It keeps default reference equality, so two
    /// instances for the same value are not equal; the shared instances come from ESMBehaviours.
    /// </summary>
    public class ESMData
    {
        private ESMBehaviour m_id;

        public ESMData(ESMBehaviour id)
        {
            m_id = id;
        }

        public string Name
        {
            get
            {
                switch (m_id)
                {
                    case ESMBehaviour.AllVideo:
                        return AssemblyStrings.UserInterface.AllVideo;
                    case ESMBehaviour.EventVideoOnly:
                        return AssemblyStrings.UserInterface.EventVideoOnly;
                    default:
                        return AssemblyStrings.UserInterface.NoVideoSentToESM;
                }
            }
        }

        public ESMBehaviour Id
        {
            get { return m_id; }
        }
    }
}
