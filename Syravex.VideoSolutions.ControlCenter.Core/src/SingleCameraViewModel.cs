using System.Windows;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// View model for one camera row; the Is/Has/Profiled getters read state cached by
    /// FindFirstRecordedValidStream, so Refresh must run after the recording data changes.
    /// </summary>
    public class SingleCameraViewModel : ObservableObject
    {
        /// <summary>
        /// The live camera data shown by the bindings; Backup holds a separate clone taken at
        /// construction or by ResetBackup.
        /// </summary>
        private CameraVideoInfo m_data;
        private CameraVideoInfo m_backup;
        private bool m_isCorrupted = false;
        private bool m_hasRecordingQualityToShow = false;
        private bool m_isContinuous = false;
        /// <summary>
        /// Key into m_data.RecordingInfo for the chosen recording; meaningful only while
        /// m_hasRecordingQualityToShow is true.
        /// </summary>
        private int m_scheduleId = 0;

        public SingleCameraViewModel(CameraVideoInfo data)
        {
            m_data = data;
            // The backup is a clone, so edits made through Data do not reach Backup until
            // ResetBackup is called.
            m_backup = data.Clone();
            // Runs the stream search and raises change events so the first binding pass sees the
            // recorded values.
            Refresh();
        }

        /// <summary>
        /// The data of the current camera item 
        /// </summary>
        public CameraVideoInfo Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// a flag to indicate whether the current camera item is corrupted
        /// </summary>
        public bool IsCorrupted
        {
            get { return m_isCorrupted; }
            set { m_isCorrupted = value; }
        }

        /// <summary>
        /// a clone of the of the current camera item 
        /// </summary>
        public CameraVideoInfo Backup
        {
            get { return m_backup; }
        }
        
        /// <summary>
        /// set the backup of the recorder item to be a new copy of itself.
        /// this function should be called so that the link in the recorder backup would break and 
        /// changes in the information wouldn't create will copy more than once
        /// </summary>
        public void ResetBackup()
        {
            // Replaces the backup with a fresh clone of the current data, so later edits to Data
            // leave this copy untouched.
            m_backup = m_data.Clone();
        }


        /// <summary>
        /// Camera Name.
        /// Accessor is named CameraName, so XAML binding will work.
        /// </summary>
        public string CameraName
        {
            get 
            {
                return m_data.Name; 
            }
        }

        /// <summary>
        /// Camera manufacturer name
        /// </summary>
        public string Manufacturer
        {
            get
            {
                return m_data.Manufacturer();
            }
        }

        /// <summary>
        /// Camera model name
        /// </summary>
        public string Model
        {
            get
            {
                return m_data.Model();
            }
        }

        /// <summary>
        /// Camera IP address
        /// </summary>
        public string IpAddress
        {
            get
            {
                return m_data.IpAddress;
            }
        }

        /// <summary>
        /// Name of the camera's profile
        /// </summary>
        public string CameraProfile
        {
            get
            {
                // Id -1 marks no profile; the profile name is looked up only for a real Id,
                // otherwise the cell is blank.
                if ((m_data != null) && (m_data.CameraProfile != null) && (m_data.CameraProfile.Id != -1))
                {
                    // Throws if the id is missing from the manager's CameraProfiles table.
                    return VideoQualityManager.GetInstance().CameraProfiles[m_data.CameraProfile.Id].Name;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// an indicator for this class to re-read the properties and raise events for the new values  
        /// </summary>
        public void Refresh()
        {
            // This must run before the events below, because the recorded getters read the flags
            // and schedule id it sets.
            FindFirstRecordedValidStream();

            RaisePropertyChanged("LiveCompression");
            RaisePropertyChanged("RecordedCompression");
            RaisePropertyChanged("IsDefaultLiveCompression");
            RaisePropertyChanged("IsDefaultRecordedCompression");
            RaisePropertyChanged("LiveCompressionIsProfiled");
            RaisePropertyChanged("RecordedCompressionIsProfiled");
            RaisePropertyChanged("HasLiveCompression");
            RaisePropertyChanged("HasRecordedCompression");

            RaisePropertyChanged("LiveResolution");
            RaisePropertyChanged("RecordedResolution");
            RaisePropertyChanged("IsDefaultLiveResolution");
            RaisePropertyChanged("IsDefaultRecordedResolution");
            RaisePropertyChanged("LiveResolutionIsProfiled");
            RaisePropertyChanged("RecordedResolutionIsProfiled");
            RaisePropertyChanged("HasLiveResolution");
            RaisePropertyChanged("HasRecordedResolution");

            RaisePropertyChanged("LiveFrameRate");
            RaisePropertyChanged("RecordedFrameRate");
            RaisePropertyChanged("IsDefaultLiveFrameRate");
            RaisePropertyChanged("IsDefaultRecordedFrameRate");
            RaisePropertyChanged("LiveFrameRateIsProfiled");
            RaisePropertyChanged("RecordedFrameRateIsProfiled");
            RaisePropertyChanged("HasLiveFrameRate");
            RaisePropertyChanged("HasRecordedFrameRate");

            // CameraProfile is raised too, so a profile change made before Refresh also updates
            // the name column.
            RaisePropertyChanged("CameraProfile");
        }

        /// <summary>
        /// Finds the first stream with valid values
        /// in case there is no recording with continuous or event configuration the recorded 
        /// resolution, compression and framerate would show an empty string
        /// </summary>
        private void FindFirstRecordedValidStream()
        {
            // Cleared first, so with an empty RecordingInfo or no configured settings every
            // recorded column shows blank or normal weight.
            m_hasRecordingQualityToShow = false;

            // Dictionary order decides which schedule is shown when several have settings; only
            // the first match is used.
            foreach (RecordingInfo info in m_data.RecordingInfo.Values)
            {
                // Within one schedule continuous settings win over event settings.
                if (info.ContinuousVideoSettings != null)
                {
                    m_hasRecordingQualityToShow = true;
                    m_isContinuous = true;
                    // The schedule's own Id is stored and later used as the RecordingInfo key, so
                    // the two must match.
                    m_scheduleId = info.Schedule.Id;
                    break;
                }
                else if (info.EventVideoSettings != null)
                {
                    m_hasRecordingQualityToShow = true;
                    m_isContinuous = false;
                    m_scheduleId = info.Schedule.Id;
                    break;
                }
            }
        }

        /// <summary>
        /// Live compression name
        /// </summary>
        public string LiveCompression
        {
            get
            {
                // When LiveSameAs is true the live column is blank rather than showing a duplicate
                // of another stream.
                if (m_data.LiveSameAs == false)
                {
                    // The arguments (true, true, 0) select the live stream; the schedule id 0 is
                    // not a RecordingInfo key here.
                    return m_data.CompressionName(true, true, 0);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// recorded compressions of all of the camera recordings
        /// </summary>
        public string RecordedCompression
        {
            get
            {
                if (m_hasRecordingQualityToShow == true)
                {
                    // The arguments are (live = false, continuous-or-event, schedule key) for the
                    // stream chosen by FindFirstRecordedValidStream.
                    return m_data.CompressionName(false, m_isContinuous, m_scheduleId);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// bold font weight for the compression if it overrides the camera's profile
        /// </summary>
        public FontWeight IsDefaultLiveCompression
        {
            get
            {
                // Bold marks a value that differs from the camera profile default; a hidden live
                // stream is never bold.
                if ((m_data.LiveSameAs == false) && (m_data.IsDefaultCompression(true, true, 0) == false))
                {
                    return System.Windows.FontWeights.Bold;
                }
                else
                {
                    return System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// a font weight bold indicator in case there is a recording stream which its compression overrides the camera's profile
        /// </summary>
        public FontWeight IsDefaultRecordedCompression
        {
            get
            {
                if ((m_hasRecordingQualityToShow == true) && (m_data.IsDefaultCompression(false, m_isContinuous, m_scheduleId) == false))
                {
                    return System.Windows.FontWeights.Bold;
                }
                else
                {
                    return System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// live configuration profile of the compression
        /// </summary>
        public bool LiveCompressionIsProfiled
        {
            get 
            {
                // Each level is checked for null in turn, so a partial profile gives false instead
                // of throwing.
                return 
                (m_data.LiveSameAs == false) && 
                (
                    (m_data.LiveStreamInfo != null) &&
                    (m_data.LiveStreamInfo.VideoProfile != null) &&
                    (m_data.LiveStreamInfo.VideoProfile.StreamConfiguration != null) && 
                    (m_data.LiveStreamInfo.VideoProfile.StreamConfiguration.CompressionMode != null)
                );
            }
        }

        /// <summary>
        /// recorded configuration profile of the compression
        /// </summary>
        public bool RecordedCompressionIsProfiled
        {
            get
            {
                if (m_hasRecordingQualityToShow == true)
                {
                    if (m_isContinuous == true)
                    {
                        // Indexing RecordingInfo throws if m_scheduleId was removed since the last
                        // search.
                        return 
                        (
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings != null) &&
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile != null) &&
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile.StreamConfiguration != null) &&
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile.StreamConfiguration.CompressionMode != null)
                        );
                    }
                    else
                    {
                        return 
                        (
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings != null) &&
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile != null) &&
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile.StreamConfiguration != null) &&
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile.StreamConfiguration.CompressionMode != null)
                        );
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// indicator whether the camera has live stream
        /// </summary>
        public bool HasLiveCompression
        {
            get
            {
                return (m_data.LiveSameAs == false);
            }
        }

        /// <summary>
        /// indicator whether the camera has recording stream
        /// </summary>
        public bool HasRecordedCompression
        {
            get
            {
                return m_hasRecordingQualityToShow;
            }
        }

        /// <summary>
        /// live resolution value 
        /// </summary>
        public string LiveResolution
        {
            get
            {
                if (m_data.LiveSameAs == false)
                {
                    return m_data.ResolutionCodeOrSize(true, true, 0);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// recording resolution values
        /// </summary>
        public string RecordedResolution
        {
            get
            {
                if (m_hasRecordingQualityToShow == true)
                {
                    return m_data.ResolutionCodeOrSize(false, m_isContinuous, m_scheduleId);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// bold formatting indicator if the resolution is overriding the camera profile
        /// </summary>
        public FontWeight IsDefaultLiveResolution
        {
            get
            {
                if ((m_data.LiveSameAs == false) && (m_data.IsDefaultResolution(true, true, 0) == false))
                {
                    return System.Windows.FontWeights.Bold;
                }
                else
                {
                    return System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// bold formatting indicator if the recorded stream resolution is overriding the camera profile
        /// </summary>
        public FontWeight IsDefaultRecordedResolution
        {
            get
            {
                if ((m_hasRecordingQualityToShow == true) && (m_data.IsDefaultResolution(false, m_isContinuous, m_scheduleId) == false))
                {
                    return System.Windows.FontWeights.Bold;
                }
                else
                {
                    return System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// live resolution profile configuration 
        /// </summary>
        public bool LiveResolutionIsProfiled
        {
            get
            {
                return
                (m_data.LiveSameAs == false) &&
                (
                    (m_data.LiveStreamInfo != null) &&
                    (m_data.LiveStreamInfo.VideoProfile != null) &&
                    (m_data.LiveStreamInfo.VideoProfile.StreamConfiguration != null) &&
                    (m_data.LiveStreamInfo.VideoProfile.StreamConfiguration.Resolution != null)
                );
            }
        }

        /// <summary>
        /// recording configuration profile for the resolution
        /// </summary>
        public bool RecordedResolutionIsProfiled
        {
            get
            {
                if (m_hasRecordingQualityToShow == true)
                {
                    if (m_isContinuous == true)
                    {
                        return
                        (
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings != null) &&
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile != null) &&
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile.StreamConfiguration != null) &&
                            (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile.StreamConfiguration.Resolution != null)
                        );
                    }
                    else
                    {
                        return
                        (
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings != null) &&
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile != null) &&
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile.StreamConfiguration != null) &&
                            (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile.StreamConfiguration.Resolution != null)
                        );
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// live resolution availability indicator
        /// </summary>
        public bool HasLiveResolution
        {
            get
            {
                return (m_data.LiveSameAs == false);
            }
        }

        /// <summary>
        /// recorded resolution availability indicator
        /// </summary>
        public bool HasRecordedResolution
        {
            get
            {
                return m_hasRecordingQualityToShow;
            }
        }

        /// <summary>
        /// live frame rate value
        /// </summary>
        public string LiveFrameRate
        {
            get
            {
                if ((m_data.LiveSameAs == false))
                {
                    // A missing FrameRate result gives an empty string, as on the recorded
                    // path. The "#.##" format drops trailing zeros: 25.0 shows "25", 12.5
                    // shows "12.5" and 7.125 shows "7.13". A rate of 0 gives an empty string.
                    FrameRateInfo liveFrameRateInfo = m_data.FrameRate(true, true, 0);
                    return (liveFrameRateInfo != null) ? liveFrameRateInfo.FrameRate.ToString("#.##") : string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// recorded frame rate value
        /// </summary>
        public string RecordedFrameRate
        {
            get
            {
                if (m_hasRecordingQualityToShow == true)
                {
                    FrameRateInfo frameRateInfo = m_data.FrameRate(false, m_isContinuous, m_scheduleId);
                    if (frameRateInfo != null)
                    {
                        return frameRateInfo.FrameRate.ToString("#.##");
                    }
                    else
                    {
                        // If the recording was cleared, refresh to find another schedule with configuration
                        FindFirstRecordedValidStream();
                        frameRateInfo = m_data.FrameRate(false, m_isContinuous, m_scheduleId);
                        if (frameRateInfo != null)
                        {
                            return frameRateInfo.FrameRate.ToString("#.##");
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// bold formatting indicator if the frame rate is overriding the camera's profile
        /// </summary>
        public FontWeight IsDefaultLiveFrameRate
        {
            get
            {
                if ((m_data.LiveSameAs == false) && (m_data.IsDefaultFrameRate(true, true, 0) == false))
                {
                    return System.Windows.FontWeights.Bold;
                }
                else
                {
                    return System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// bold formatting indicator if the frame rate is overriding the camera's profile
        /// </summary>
        public FontWeight IsDefaultRecordedFrameRate
        {
            get
            {
                if ((m_hasRecordingQualityToShow == true) && (m_data.IsDefaultFrameRate(false, m_isContinuous, m_scheduleId) == false))
                {
                    return System.Windows.FontWeights.Bold;
                }
                else
                {
                    return System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// live configuration profile of the frame rate
        /// </summary>
        public bool LiveFrameRateIsProfiled
        {
            get
            {
                if ((m_data.LiveSameAs == false))
                {
                    // LiveStreamInfo itself is null-checked here, as in
                    // LiveCompressionIsProfiled.
                    if ((m_data.LiveStreamInfo != null) && (m_data.LiveStreamInfo.VideoProfile != null) && (m_data.LiveStreamInfo.VideoProfile.StreamConfiguration != null))
                    {
                        return m_data.LiveStreamInfo.VideoProfile.StreamConfiguration.FrameRate != null;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// frame rate profile of the recordings
        /// </summary>
        public bool RecordedFrameRateIsProfiled
        {
            get
            {
                if (m_hasRecordingQualityToShow == true)
                {
                    if (m_isContinuous == true)
                    {
                        // All three links are checked before FrameRate is read, so missing
                        // settings count as not profiled.
                        if ((m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings != null) && (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile != null) && (m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile.StreamConfiguration != null))
                        {
                            return m_data.RecordingInfo[m_scheduleId].ContinuousVideoSettings.VideoProfile.StreamConfiguration.FrameRate != null;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if ((m_data.RecordingInfo[m_scheduleId].EventVideoSettings != null) && (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile != null) && (m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile.StreamConfiguration != null))
                        {
                            return m_data.RecordingInfo[m_scheduleId].EventVideoSettings.VideoProfile.StreamConfiguration.FrameRate != null;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// live frame rate availability indicator
        /// </summary>
        public bool HasLiveFrameRate
        {
            get
            {
                return (m_data.LiveSameAs == false);
            }
        }

        /// <summary>
        /// recorded frame rate availability indicator
        /// </summary>
        public bool HasRecordedFrameRate
        {
            get
            {
                return m_hasRecordingQualityToShow;
            }
        }
    }
}
