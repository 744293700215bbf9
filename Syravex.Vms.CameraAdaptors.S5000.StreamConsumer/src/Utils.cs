using System;
using System.Collections.Generic;
using Syravex.Vms.ServiceSDK.Common.Loggers;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    /// <summary>
    /// The S5000 camera's HTTP parameter requests: parameters are set with setparam.cgi and read
    /// with getparam.cgi, whose reply lists one name='value' per line.
    /// </summary>
    public static class Utils
    {
        private const string SetParamRequest = "cgi-bin/admin/setparam.cgi?";
        private const string GetParamRequest = "cgi-bin/admin/getparam.cgi?";

        /// <summary>
        /// The setparam request of a camera property whose name carries the channel, stream and
        /// codec tokens (channel c0, stream s0-based index, the codec when given).
        /// </summary>
        public static string BuildCameraPropertyHttpSetRequest(IAdaptorLogger logger, string propertyName, string value, int streamIndex, string codec)
        {
            string request = SetParamRequest + PropertyName(propertyName, streamIndex, codec) + "=" + Uri.EscapeDataString(value ?? string.Empty);
            logger.LogDebug("S5000", () => "Set request: " + request);
            return request;
        }

        /// <summary>The getparam request of such a property.</summary>
        public static string BuildCameraPropertyHttpGetRequest(IAdaptorLogger logger, string propertyName, int streamIndex, string codec)
        {
            string request = GetParamRequest + PropertyName(propertyName, streamIndex, codec);
            logger.LogDebug("S5000", () => "Get request: " + request);
            return request;
        }

        /// <summary>The lines of a reply (trimmed, empty ones left out); null for a null reply.</summary>
        public static string[] ExtractStringArrayFromHtml(IAdaptorLogger logger, string html)
        {
            if (html == null) return null;
            var lines = new List<string>();
            foreach (string line in html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.Trim().Length > 0) lines.Add(line.Trim());
            }
            logger.LogDebug("S5000", () => "Reply lines: " + lines.Count);
            return lines.ToArray();
        }

        /// <summary>The value of a name='value' line of a getparam reply for that name; null when missing.</summary>
        public static string ExtractParameterValue(string[] lines, string name)
        {
            if (lines == null) return null;
            foreach (string line in lines)
            {
                if (!line.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) continue;
                return line.Substring(name.Length + 1).Trim('\'', '"');
            }
            return null;
        }

        private static string PropertyName(string propertyName, int streamIndex, string codec)
        {
            string name = propertyName.Replace(S5000Constants.CHANNEL_TOKEN, "c0").Replace(S5000Constants.STREAM_TOKEN, "s" + streamIndex);
            return codec == null ? name : name.Replace(S5000Constants.CODEC_TOKEN, codec);
        }
    }
}
