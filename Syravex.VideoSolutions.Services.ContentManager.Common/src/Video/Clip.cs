using System;
using System.Xml.Serialization;

namespace Syravex.Video.Services.Common
{
    /// <summary>
    /// One recorded clip file and the time it covers, in whole Unix seconds (UTC).
    /// </summary>
    [Serializable]
    public class Clip
    {
        private static readonly DateTime s_unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The path of the clip file, on the recorder's share.
        /// </summary>
        [XmlAttribute]
        public string FileName { get; set; }

        /// <summary>
        /// When the clip starts, in Unix seconds.
        /// </summary>
        [XmlAttribute]
        public long StartTime { get; set; }

        /// <summary>
        /// When the clip ends, in Unix seconds.
        /// </summary>
        [XmlAttribute]
        public long EndTime { get; set; }

        /// <summary>
        /// The credentials of the share the clip file is on; null when none are needed.
        /// </summary>
        [XmlAttribute]
        public string LocationCredentials { get; set; }

        /// <summary>
        /// Whole seconds from 1970-01-01 UTC to the given time; a local time is turned into UTC
        /// first, any other time is taken as UTC.
        /// </summary>
        public static long ToUnixTime(DateTime time)
        {
            if (time.Kind == DateTimeKind.Local)
                time = time.ToUniversalTime();
            return (time.Ticks - s_unixEpoch.Ticks) / TimeSpan.TicksPerSecond;
        }
    }
}
