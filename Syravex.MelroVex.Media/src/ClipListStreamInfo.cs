/*
 * Presents a fixed set of clip files as a media stream and renders them as MediaData XML. The
 * static GetClipList writes the media type, an optional time window, and one Clip element for each
 * file that falls in the window, giving timed clips their Unix start and end seconds and their
 * size on disk. The instance members are the stream interface: a per-instance resource id, a
 * constant name, and open and URL members that return nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Media.Common;

namespace Syravex.MelroVex.Media
{
    [Serializable()]
    public class ClipListStreamInfo : IMediaStreamInfo
    {
        public List<MediaContentClipInfo> Clips { get; private set; }

        public DateTime StartTime;
        public DateTime EndTime;

        /// <summary>
        /// The StartTime and EndTime fields are not used here; the range comes from the arguments.
        /// </summary>
        public string GetClipList(DateTime _StartTime, DateTime _EndTime)
        {
            // The list covers the given range and is always typed as Video.
            return GetClipList(true, Clips, _StartTime, _EndTime);
        }

        internal static string GetClipList(bool bVideo, List<MediaContentClipInfo> _Clips, DateTime _startTime, DateTime _endTime)
        {
            // For example, an end of 3500-01-01 becomes 2500-01-01 before it is used for output
            // and filtering.
            if (_endTime.Year > 3000)
                _endTime = _endTime.AddYears(-1000); // Safety check for timestamps up to +1000 years from now.

            StringBuilder sb = new StringBuilder();
            sb.Append("<MediaData xmlns=\"http://www.syravex.example/video/1.0\">");
            sb.AppendFormat("<Type>{0}</Type>", bVideo ? "Video" : "Audio");
            // With a MinValue start, no time window is written, and the overlap test below reduces
            // to the clip starting no later than the end.
            if (_startTime != DateTime.MinValue)
            {
                // The value is formatted as is, followed by a literal Z; no conversion to UTC is
                // done here.
                sb.AppendFormat("<BeginTime>{0}</BeginTime>", _startTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ"));
                sb.AppendFormat("<EndTime>{0}</EndTime>", _endTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ"));
            }
            sb.Append("<Clips>");

            int nCount = 0;
            foreach (MediaContentClipInfo item in _Clips)
            {
                // Clips with no start time are always included and carry only their file name.
                if (item.StartTime != DateTime.MinValue)
                { 
                    // The overlap test is inclusive: a clip from 10:00 to 10:05 matches a window
                    // from 10:05 to 10:10.
                    if (item.EndTime >= _startTime && item.StartTime <= _endTime)
                    {
                        nCount++;
                        sb.AppendFormat("<Clip FileName='{0}' ", System.Security.SecurityElement.Escape(item.FileName));
                        // The size is read from disk, so every timed clip that matches must exist
                        // as a file.
                        System.IO.FileInfo fi = new System.IO.FileInfo(item.FileName);
                        // ToFileTimeUtc counts 100-nanosecond ticks from 1601; dividing by
                        // 10,000,000 gives seconds, and subtracting 11644473600 moves the origin
                        // to 1970, so 1970-01-01T00:00:00Z becomes 0.
                        sb.AppendFormat("StartTime='{0}' EndTime='{1}' FileSize='{2}'", item.StartTime.ToFileTimeUtc() / 10000000 - 11644473600, item.EndTime.ToFileTimeUtc() / 10000000 - 11644473600, fi.Length);
                        sb.Append("/>");
                    }
                }
                else
                { 
                    nCount++;
                    sb.AppendFormat("<Clip FileName='{0}' />", System.Security.SecurityElement.Escape(item.FileName));
                }
            }
            // If no clip matched, an empty string is returned rather than a MediaData document
            // with empty Clips.
            if (nCount == 0)
            {
                return string.Empty;
            }
            sb.Append("</Clips>");
            sb.Append("</MediaData>");
            return sb.ToString();
        }

        /// <summary>
        /// Each instance gets its own random resource id when it is created.
        /// </summary>
        private string m_resourceId = System.Guid.NewGuid().ToString();
        public ClipListStreamInfo(MediaContentClipInfo[] _files, DateTime startTime, DateTime endTime)
        {
            // The array is copied into a new list, so later changes to the caller's array are not
            // seen here.
            Clips = new List<MediaContentClipInfo>(_files);
            StartTime = startTime;
            EndTime = endTime;
        }

        public ClipListStreamInfo(string[] _files, DateTime startTime, DateTime endTime)
        {
            Clips = new List<MediaContentClipInfo>();
            foreach (string filename in _files)
            {
                Clips.Add(new MediaContentClipInfo(filename));
            }
            StartTime = startTime;
            EndTime = endTime;
        }


        #region IMediaStreamInfo Members

        public string Name
        {
            get { return "aa"; }
        }

        public string ResourceId
        {
            get { return m_resourceId; }
        }

        #endregion

        #region IMediaStreamInfo Members


        /// <summary>
        /// Returns null, and EndOpen does nothing, so callers have no result to wait on.
        /// </summary>
        public IAsyncResult BeginOpen(AsyncCallback callback, object obj)
        {
            return null;
        }

        public void EndOpen(IAsyncResult ar)
        {
        }

        public Uri[] Urls
        {
            get { return null; }
        }

        #endregion
    }

}
