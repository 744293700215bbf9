namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.Rtp.Util
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A session description (SDP) as a device gives it at DESCRIBE: its media, each with its type
    /// (video, audio...), its payload types with their encoding and clock rate, its control URI
    /// and its format parameters.
    /// </summary>
    public class ParserSDP
    {
        /// <summary>One medium (m= line) of the description.</summary>
        public class Media
        {
            /// <summary>A medium of that type.</summary>
            public Media(string type)
            {
                Type = type;
                PayloadTypes = new List<int>();
                RtpMaps = new Dictionary<int, string>();
                FormatParameters = new Dictionary<int, string>();
            }

            /// <summary>The medium's type ("video", "audio"...).</summary>
            public string Type { get; private set; }

            /// <summary>The payload types, in order.</summary>
            public List<int> PayloadTypes { get; private set; }

            /// <summary>The encoding of each payload type ("H264/90000").</summary>
            public Dictionary<int, string> RtpMaps { get; private set; }

            /// <summary>The format parameters (a=fmtp) of each payload type.</summary>
            public Dictionary<int, string> FormatParameters { get; private set; }

            /// <summary>The control attribute (a URI or a path relative to the session's), or null.</summary>
            public string Control { get; set; }

            /// <summary>The clock rate of that payload type; 0 when not given.</summary>
            public int ClockRate(int payloadType)
            {
                string map;
                if (!RtpMaps.TryGetValue(payloadType, out map)) return 0;
                string[] parts = map.Split('/');
                int rate;
                return parts.Length > 1 && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out rate) ? rate : 0;
            }

            /// <summary>The value of a format parameter of that payload type ("sprop-parameter-sets"), or null.</summary>
            public string FormatParameter(int payloadType, string name)
            {
                string fmtp;
                if (!FormatParameters.TryGetValue(payloadType, out fmtp)) return null;
                foreach (string part in fmtp.Split(';'))
                {
                    int equals = part.IndexOf('=');
                    if (equals > 0 && part.Substring(0, equals).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                        return part.Substring(equals + 1).Trim();
                }
                return null;
            }
        }

        private ParserSDP()
        {
            MediaList = new List<Media>();
        }

        /// <summary>The session's control attribute, or null.</summary>
        public string Control { get; private set; }

        /// <summary>The media, in order.</summary>
        public List<Media> MediaList { get; private set; }

        /// <summary>The first medium of that type, or null.</summary>
        public Media FindMedia(string type)
        {
            return MediaList.Find(m => string.Equals(m.Type, type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The description of that text; null when it has no medium (not an SDP).</summary>
        public static ParserSDP Parse(string sdp)
        {
            if (string.IsNullOrEmpty(sdp)) return null;
            var parser = new ParserSDP();
            Media media = null;
            foreach (string raw in sdp.Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("m=", StringComparison.Ordinal))
                {
                    string[] fields = line.Substring(2).Split(' ');
                    media = new Media(fields[0]);
                    for (int i = 3; i < fields.Length; i++)
                    {
                        int payloadType;
                        if (int.TryParse(fields[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out payloadType)) media.PayloadTypes.Add(payloadType);
                    }
                    parser.MediaList.Add(media);
                }
                else if (line.StartsWith("a=control:", StringComparison.Ordinal))
                {
                    string control = line.Substring("a=control:".Length);
                    if (media == null) parser.Control = control;
                    else media.Control = control;
                }
                else if (media != null && (line.StartsWith("a=rtpmap:", StringComparison.Ordinal) || line.StartsWith("a=fmtp:", StringComparison.Ordinal)))
                {
                    int colon = line.IndexOf(':');
                    int space = line.IndexOf(' ', colon);
                    int payloadType;
                    if (space < 0 || !int.TryParse(line.Substring(colon + 1, space - colon - 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out payloadType)) continue;
                    if (line.StartsWith("a=rtpmap:", StringComparison.Ordinal)) media.RtpMaps[payloadType] = line.Substring(space + 1).Trim();
                    else media.FormatParameters[payloadType] = line.Substring(space + 1).Trim();
                }
            }
            return parser.MediaList.Count == 0 ? null : parser;
        }
    }
}
