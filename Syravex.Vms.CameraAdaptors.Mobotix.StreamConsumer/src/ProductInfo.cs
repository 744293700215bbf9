using System;
using System.Collections.Generic;

namespace Syravex.Vms.CameraAdaptors.Mobotix.StreamConsumer
{
    /// <summary>
    /// Reads the camera's facts out of its text replies: "key=value" lines (list and read
    /// replies, admin/showconfig).
    /// </summary>
    public static class ProductInfo
    {
        private const string DisplayModeKey = "display_mode";
        private const string NetMaskKey = "netmask";
        private const string DefaultRoute = "default:";

        /// <summary>
        /// The display modes the camera offers: the values listed on the display_mode line of the
        /// general section's list reply (separated by commas, spaces or '|'); empty when there is
        /// none.
        /// </summary>
        public static string[] GetPossibleDisplayMode(string listReply)
        {
            string value = ValueOf(listReply, DisplayModeKey, false);
            if (value == null)
            {
                return new string[0];
            }
            return value.Split(new[] { ',', ' ', '|', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The value of the first key naming the netmask in the configuration; "0.0.0.0" when none.
        /// </summary>
        public static string GetNetMask(string config)
        {
            return ValueOf(config, NetMaskKey, true) ?? "0.0.0.0";
        }

        /// <summary>
        /// The configuration line of the default route ("key=default:gateway"), which the caller
        /// splits on '=' and ':'; empty when there is none.
        /// </summary>
        public static string GetGateWay(string config)
        {
            foreach (string line in Lines(config))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && line.Substring(equals + 1).StartsWith(DefaultRoute, StringComparison.OrdinalIgnoreCase))
                {
                    return line;
                }
            }
            return string.Empty;
        }

        private static IEnumerable<string> Lines(string text)
        {
            return (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string ValueOf(string text, string key, bool keyContains)
        {
            foreach (string line in Lines(text))
            {
                int equals = line.IndexOf('=');
                if (equals <= 0) continue;
                string name = line.Substring(0, equals).Trim();
                bool match = keyContains
                    ? name.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0
                    : string.Equals(name, key, StringComparison.OrdinalIgnoreCase);
                if (match)
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return null;
        }
    }
}
