/*
 * Builds clip lists for one resource over a UTC time range. GetClipList asks GetClipListInternal
 * for a window that runs past the requested end, and keeps widening it until it finds a clip
 * boundary past that end; it then drops the clips after that boundary. GetClipListInternal first
 * asks the recorder that answered the previous call directly, and falls back to the content
 * manager service when that fails or leaves gaps. m_lastRecorderUsed carries that choice between
 * calls.
 */
using System;
using System.IO;
using Syravex.Video.Services.Common;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.ContentManager.Common
{
    public class ClipListRetreivalHelper
    {
        /// <summary>
        /// Set only when the last content manager answer came from exactly one recorder; cleared
        /// after every fallback lookup.
        /// </summary>
        private Recorder m_lastRecorderUsed;
        private readonly IContentManagerInternal m_contentManager;
        private readonly int m_resourceId;

        public ClipListRetreivalHelper(int resourceId)
        {
            // Cast with 'as', so this is null if the registered service does not implement
            // IContentManagerInternal.
            m_contentManager = ServiceFactory.GetService(typeof(IContentManagerInternal), "ContentManagerService") as IContentManagerInternal;
            m_resourceId = resourceId;
            AllowRetrieveOfFilesBeingRecorded = false;
        }

        public void GetAvailableRecordingsRange(out DateTime utcStart, out DateTime utcEnd)
        {
            m_contentManager.GetAvailableRecordingsRange(m_resourceId, out utcStart, out utcEnd);
        }

        public Boolean AllowRetrieveOfFilesBeingRecorded { get; set; }

        static string GetSharePath(Clip clip)
        {
            return Path.GetPathRoot(clip.FileName);
        }

        /// <summary>
        /// Returns the first clip that ends at or after unixEnd and does not run into the next
        /// clip, or -1 if there is none. For example, with unixEnd 100 and clips [0..90],
        /// [80..120], [110..130], the second overlaps the third, so the result is 2.
        /// </summary>
        private int FindFirstNonOverlapAfter(ClipList clips, long unixEnd)
        {
            for (int i = 0; i < clips.Count; i++)
            {
                if (clips[i].EndTime >= unixEnd)
                {
                    if (i == clips.Count - 1)
                        return i;

                    if (clips[i].EndTime <= clips[i + 1].StartTime)
                        return i;
                }
            }

            return -1;
        }

        public MediaData GetClipList(DateTime utcStart, DateTime utcEnd)
        {
            // The first look-ahead past the requested end is 210. Each later look-ahead is the
            // overshoot of the last clip plus 180.
            const long sl = 3 * 60 + 30;
            long temp = sl;
            long unixEnd = Clip.ToUnixTime(utcEnd);

            MediaData result;

            while (true)
            {
                result = GetClipListInternal(utcStart, utcEnd + TimeSpan.FromSeconds(temp));

                if (result.Clips.Count == 0)
                    break;

                long lastFoundEndTime = result.Clips[result.Clips.Count - 1].EndTime;

                // Nothing reaches past the requested end, so widening the window cannot help.
                if (lastFoundEndTime < unixEnd)
                    break;

                if (result.Clips[0].StartTime > unixEnd || lastFoundEndTime < Clip.ToUnixTime(utcStart))
                    return null; // Clip is out of range

                int idxOfNonoverlap = FindFirstNonOverlapAfter(result.Clips, unixEnd);

                // Accepts the boundary only if it falls inside the current window. Otherwise, with
                // unixEnd 1000, temp 210 and the last clip ending at 1250, the next pass uses temp
                // 250 + 180 = 430.
                if (idxOfNonoverlap > -1 && result.Clips[idxOfNonoverlap].EndTime <= unixEnd + temp)
                {
                    for (int idx = result.Clips.Count - 1; idx > idxOfNonoverlap; idx--)
                    {
                        result.Clips.RemoveAt(idx);
                    }
                    break;
                }

                temp = (lastFoundEndTime - unixEnd) + (sl - 30);
            }

            result.Clips.Optimize();
            return result;
        }

        /// <summary>
        /// The cached recorder's answer is used only if it covers the whole range without gaps.
        /// Each of its clips gets the credentials stored for its file's path root, such as
        /// "\\server\share" for a UNC path.
        /// </summary>
        public MediaData GetClipListInternal(DateTime utcStart, DateTime utcEnd)
        {
            MediaData retVal = null;

            if (m_lastRecorderUsed != null)
            {
                try
                {
                    retVal = GetClipListFromRecorder(m_lastRecorderUsed.RecorderId, m_resourceId, utcStart, utcEnd);

                    if (retVal != null && retVal.Clips != null && retVal.Clips.ContainsRangeWithoutGaps(utcStart, utcEnd))
                    {
                        foreach (Clip clip in retVal.Clips)
                        {
                            String sharePath = GetSharePath(clip);

                            if (m_lastRecorderUsed.DrivesCredentials != null)
                            {
                                if (m_lastRecorderUsed.DrivesCredentials.ContainsKey(sharePath))
                                {
                                    clip.LocationCredentials = m_lastRecorderUsed.DrivesCredentials[sharePath];
                                }
                            }
                        }

                        return retVal;
                    }
                }
                catch (Exception)
                {
                }
            }

            retVal = m_contentManager.FindMedia(m_resourceId, utcStart, utcEnd, AllowRetrieveOfFilesBeingRecorded);

            m_lastRecorderUsed = null;

            if (retVal.Recorders.Count == 1)
                m_lastRecorderUsed = retVal.Recorders[0];

            return retVal;
        }

        /// <summary>
        /// Returns null if no adapter is registered for the recorder or its query fails. Times are
        /// queried in UTC but stored in the result in local time.
        /// </summary>
        private MediaData GetClipListFromRecorder(Int32 recorderId, Int32 cameraId, DateTime utcStart, DateTime utcEnd)
        {
            var recorderClient = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), string.Format("LvmRecorderAdapter_{0}", recorderId), true);

            if (recorderClient == null)
                return null;

            MediaData mediaData = new MediaData
            {
                GUID = Guid.NewGuid(),
                MediaId = cameraId,
                BeginTime = utcStart.ToLocalTime(),
                EndTime = utcEnd.ToLocalTime(),
                Recorders = new RecorderList()
            };

            object resultObj;
            if (recorderClient.GetClipList(cameraId, utcStart, utcEnd, AllowRetrieveOfFilesBeingRecorded, false, out resultObj))
            {
                mediaData.Clips = resultObj as ClipList;
                mediaData.Recorders.Add(new Recorder { RecorderId = recorderId });
                return mediaData;
            }

            return null;
        }
    }
}
