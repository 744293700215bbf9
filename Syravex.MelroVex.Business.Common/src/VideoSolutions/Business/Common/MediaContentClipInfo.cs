using System;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// One recorded clip file, with the time range it covers when known. A clip with no known
    /// range keeps DateTime.MinValue as its StartTime and EndTime.
    /// </summary>
    [Serializable]
    public class MediaContentClipInfo
    {
        /// <summary>
        /// Empty clip, for XML serialization.
        /// </summary>
        public MediaContentClipInfo()
        {
        }

        /// <summary>
        /// A clip of the given file, with no known time range.
        /// </summary>
        public MediaContentClipInfo(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>Path of the clip file.</summary>
        public string FileName { get; set; }

        /// <summary>Start of the recorded range, DateTime.MinValue when unknown.</summary>
        public DateTime StartTime { get; set; }

        /// <summary>End of the recorded range.</summary>
        public DateTime EndTime { get; set; }
    }
}
