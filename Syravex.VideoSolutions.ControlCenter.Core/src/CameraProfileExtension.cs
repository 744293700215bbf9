/*
 * Extension methods that fill a camera profile's stream settings from a CameraVideoInfo and look
 * them up again. Live settings are one StreamInfo, while recorded settings are keyed by schedule
 * id, and each entry holds a continuous and an event StreamInfo. When TakeOnlyProfiledValues is
 * set, the two clone methods keep only streams whose video profile id matches one in the
 * VideoQualityManager singleton, and they take configured values from that matched profile. The
 * lookup methods pick a StreamInfo, or its configured values, by live or recorded, continuous or
 * event, and schedule id, returning null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using Syravex.Video.Data.DataAccessInterfaces;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Class that contains helper methods for working with CameraProfiles.
    /// </summary>
    public static class CameraProfileExtension
    {
        #region Methods

        /// <summary>
        /// Obtains the StreamConfiguration from this CameraProfile
        /// </summary>
        /// <param name="prof">this CameraProfile</param>
        /// <param name="isLive">whether it is a Live stream</param>
        /// <param name="isContinuous">whether it is a Continuous stream</param>
        /// <param name="scheduleId">used to determine the Recorded stream, whether it is Continuous or Event/Motion triggered</param>
        public static StreamConfiguration GetStreamConfiguration(this CameraProfile prof, bool isLive, bool isContinuous, int scheduleId)
        {
            // Stays null when the schedule id is not a key of RecordingInfo or the chosen recorded
            // setting is null.
            StreamConfiguration res = null;
            if (isLive)
            {
                res = prof.LiveStreamInfo.ConfiguredValues;
            }
            else
            {
                if (prof.RecordingInfo.ContainsKey(scheduleId))
                {
                    var re = prof.RecordingInfo[scheduleId];
                    // For example, scheduleId 3 with isContinuous false yields
                    // RecordingInfo[3].EventVideoSettings.ConfiguredValues.
                    var si = isContinuous ? re.ContinuousVideoSettings : re.EventVideoSettings;
                    if (si != null)
                    {
                        res = si.ConfiguredValues;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Copies the CameraVideoInfo over to this CameraProfile
        /// </summary>
        /// <param name="prof">this CameraProfile</param>
        /// <param name="cam">the CameraVideoInfo to copy</param>
        public static void CloneLiveConfig(this CameraProfile prof, CameraVideoInfo cam)
        {
            if (prof.TakeOnlyProfiledValues)
            {
                // Cleared first so the profile ends with no live stream when the camera has no
                // video profile or its id matches none held by the manager.
                prof.LiveStreamInfo = null;
                if (cam.LiveStreamInfo != null && cam.LiveStreamInfo.VideoProfile != null)
                {
                    // Matches by Id against the manager's profile list, and FirstOrDefault gives
                    // null when no profile has that id.
                    var vq = VideoQualityManager.GetInstance().VideoProfiles.FirstOrDefault(v => v.Id == cam.LiveStreamInfo.VideoProfile.Id);
                    if (vq != null)
                    {
                        prof.LiveStreamInfo = new StreamInfo();
                        prof.LiveStreamInfo.VideoProfile = vq;
                        // Configured values are a clone of the matched quality profile's
                        // configuration, not the camera's own values, so editing them later leaves
                        // the shared profile unchanged.
                        prof.LiveStreamInfo.ConfiguredValues = vq.StreamConfiguration.Clone();
                    }
                }
            }
            else
            {
                // Without the flag, the camera's whole live stream info is copied as it is.
                prof.LiveStreamInfo = cam.LiveStreamInfo.Clone();
            }
        }

        /// <summary>
        /// Copies the CameraVideoInfo over to this CameraProfile
        /// </summary>
        /// <param name="prof">this CameraProfile</param>
        /// <param name="cam">the CameraVideoInfo to copy</param>
        public static void CloneRecordingConfig(this CameraProfile prof, CameraVideoInfo cam)
        {
            if (prof.TakeOnlyProfiledValues)
            {
                // Cloning first gives the profile the same schedule keys as the camera, and each
                // entry's two settings are rebuilt below.
                prof.RecordingInfo = cam.RecordingInfo.Clone();

                // Keys to drop are gathered here and removed after the loop, so the collection is
                // not changed while the foreach enumerates it.
                List<int> removedScheds = new List<int>();
                foreach (var sch in prof.RecordingInfo)
                {
                    bool hasProfiled = false;
                    var recinfo = sch.Value;
                    // The source settings are read from the camera, because the profile's entry
                    // has its settings replaced on the next two lines.
                    var camInfo = cam.RecordingInfo[sch.Key];
                    // Both sides start as empty StreamInfo objects, so a side whose profile is not
                    // matched stays empty instead of keeping the camera's values.
                    prof.RecordingInfo[sch.Key].ContinuousVideoSettings = new StreamInfo();
                    prof.RecordingInfo[sch.Key].EventVideoSettings = new StreamInfo();
                    if (camInfo.ContinuousVideoSettings != null && camInfo.ContinuousVideoSettings.VideoProfile != null)
                    {
                        var vq = VideoQualityManager.GetInstance().VideoProfiles.FirstOrDefault(v => v.Id == camInfo.ContinuousVideoSettings.VideoProfile.Id);

                        if (vq != null)
                        {
                            hasProfiled = true;
                            prof.RecordingInfo[sch.Key].ContinuousVideoSettings.VideoProfile = vq;
                            prof.RecordingInfo[sch.Key].ContinuousVideoSettings.ConfiguredValues = vq.StreamConfiguration.Clone();
                        }
                    }
                    if (camInfo.EventVideoSettings != null && camInfo.EventVideoSettings.VideoProfile != null)
                    {
                        var vq = VideoQualityManager.GetInstance().VideoProfiles.FirstOrDefault(v => v.Id == camInfo.EventVideoSettings.VideoProfile.Id);

                        if (vq != null)
                        {
                            hasProfiled = true;
                            prof.RecordingInfo[sch.Key].EventVideoSettings.VideoProfile = vq;
                            prof.RecordingInfo[sch.Key].EventVideoSettings.ConfiguredValues = vq.StreamConfiguration.Clone();
                        }

                    }
                    // A schedule where neither side matched a known profile is dropped. For
                    // example, if schedule 2 has continuous profile id 7, which the manager lacks,
                    // and null event settings, key 2 is removed.
                    if (!hasProfiled)
                    {
                        removedScheds.Add(sch.Key);
                    }
                }
                foreach (var rs in removedScheds)
                {
                    prof.RecordingInfo.Remove(rs);
                }
            }
            else
            {
                // Without the flag, all schedules are copied with their settings unfiltered.
                prof.RecordingInfo = cam.RecordingInfo.Clone();
            }
        }

        /// <summary>
        /// Effectively figures out which is the StreamInfo of the Recording and returns it
        /// </summary>
        /// <param name="prof">This CameraProfile</param>
        /// <returns>first StreamInfo that is found on any of the schedules</returns>
        public static StreamInfo FindFirstRecordedStream(this CameraProfile prof)
        {
            if (prof.RecordingInfo != null && prof.RecordingInfo.Count > 0)
            {
                foreach (var r in prof.RecordingInfo.Values)
                {
                    // A continuous setting counts as present when any of ConfiguredValues, Encoder
                    // or VideoProfile is set.
                    if (r.ContinuousVideoSettings != null && (r.ContinuousVideoSettings.ConfiguredValues != null || r.ContinuousVideoSettings.Encoder != null || r.ContinuousVideoSettings.VideoProfile != null))
                    {
                        return r.ContinuousVideoSettings;
                    }
                    // The loop returns on its first pass, so only the first schedule in
                    // enumeration order is checked, and its event settings are returned even when
                    // they are null.
                    return r.EventVideoSettings;
                }
            }
            return null;
        }

        /// <summary>
        /// Effectively figures out which is the StreamInfo of the Live or Record stream 
        /// and returns it
        /// </summary>
        /// <param name="cam">This CameraProfile</param>
        /// <param name="isLive">whether Live</param>
        /// <param name="isContinuous">whether Continuous</param>
        /// <param name="scheduleId">the schedule to use if Recording</param>
        /// <returns>A not NULL StreamInfo if it has any information, otherwise NULL</returns>
        public static StreamInfo FindStream(this CameraProfile cam, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo res;
            if (isLive)
            {
                res = cam.LiveStreamInfo;
            }
            else
            {
                res = cam.FindRecordedStream(isContinuous, scheduleId);
            }
            if (res == null)
            {
                return null;
            }
            // A StreamInfo with all three fields null is treated as holding no information.
            if (res.ConfiguredValues == null && res.Encoder == null && res.VideoProfile == null)
            {
                return null;
            }
            return res;
        }


        /// <summary>
        /// Returns the live stream as a one-element list or every recorded stream. The list is
        /// empty when the live stream info is null.
        /// </summary>
        private static List<StreamInfo> FindStreams(this CameraProfile cam, bool isLive)
        {
            List<StreamInfo> res = new List<StreamInfo>();
            if (isLive)
            {
                if (cam.LiveStreamInfo != null)
                {
                    res = new List<StreamInfo>();
                    res.Add(cam.LiveStreamInfo);
                }
            }
            else
            {
                res = cam.FindRecordedStreams();
            }
            return res;
        }

        /// <summary>
        /// Returns the requested side of the given schedule. Null results when RecordingInfo is
        /// null or empty, the key is absent, or that side is null.
        /// </summary>
        private static StreamInfo FindRecordedStream(this CameraProfile cam, bool isContinuous, int scheduleId)
        {
            if (cam.RecordingInfo != null && cam.RecordingInfo.Count > 0)
            {
                if (cam.RecordingInfo.ContainsKey(scheduleId))
                {
                    if (isContinuous)
                    {
                        if (cam.RecordingInfo[scheduleId].ContinuousVideoSettings != null)
                        {
                            return cam.RecordingInfo[scheduleId].ContinuousVideoSettings;
                        }
                    }
                    else
                    {
                        if (cam.RecordingInfo[scheduleId].EventVideoSettings != null)
                        {
                            return cam.RecordingInfo[scheduleId].EventVideoSettings;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects both sides of every schedule, skipping null ones and putting each schedule's
        /// continuous stream before its event stream.
        /// </summary>
        private static List<StreamInfo> FindRecordedStreams(this CameraProfile cam)
        {
            List<StreamInfo> res = new List<StreamInfo>();
            foreach (var r in cam.RecordingInfo.Values)
            {
                if (r.ContinuousVideoSettings != null)
                {
                    res.Add(r.ContinuousVideoSettings);
                }
                if (r.EventVideoSettings != null)
                {
                    res.Add(r.EventVideoSettings);
                }
            }
            return res;
        }

        /// <summary>
        /// Searches for a recorded stream other than the given schedule and side. Entries are
        /// matched by their Schedule.Id rather than by their dictionary key.
        /// </summary>
        private static StreamInfo FindFirstOtherRecordedStream(this CameraProfile cam, bool isContinuous, int scheduleId)
        {
            if (cam.RecordingInfo.Count > 0)
            {
                foreach (var r in cam.RecordingInfo.Values)
                {

                    // At the first entry with a different schedule id, the search ends with its
                    // continuous setting, or else its event setting, which may be null.
                    if (r.Schedule.Id != scheduleId)
                    {
                        if (r.ContinuousVideoSettings != null)
                        {
                            return r.ContinuousVideoSettings;
                        }
                        return r.EventVideoSettings;

                    }
                    else
                    {
                        // For the same schedule, the opposite side is returned if present,
                        // otherwise the search moves on. For example, with scheduleId 5 and
                        // isContinuous true, an entry for schedule 5 with null event settings is
                        // skipped, and the next entry, for schedule 6, yields its continuous
                        // setting.
                        if (isContinuous && r.EventVideoSettings != null)
                        {
                            return r.EventVideoSettings;
                        }
                        if (!isContinuous && r.ContinuousVideoSettings != null)
                        {
                            return r.ContinuousVideoSettings;
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
